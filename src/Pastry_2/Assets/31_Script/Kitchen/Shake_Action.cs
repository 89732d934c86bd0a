/*
 * Counts phone shakes toward MaxAction. Each fixed step compares the accelerometer with its
 * previous sample, and a jump above 0.5 on x or y, or holding W, counts as a shake while Num
 * matches CookingManager.KitchenNum. A shake starts the "Shake" animation and sound when the
 * animator is in "Freeze", and it vibrates the device. CurrentAction rises by one only when the
 * animator is not in "Shake". The counter display follows, and reaching MaxAction sets
 * IsFoodChangeNextStep.
 */
using UnityEngine;

public class Shake_Action : Food_Action {
    //懸浮容器
    Vector3 lowPassValue = Vector3.zero;
    //搖晃動畫
    private Animator anim;
    private AudioSource ShakeAudio;
    public GameObject DenoScrObj;
    public GameObject SumScrObj;
    NumberCtrl denoScr;
    NumberCtrl sumScr;
    private void Start()
    {
        ActionType_ForTutorial = ActionType_Tutorial.ActionType_Shake;
        anim = GetComponent<Animator>();
        denoScr = DenoScrObj.GetComponent<NumberCtrl>();
        denoScr.UpdateNumber(0, false);
        sumScr = SumScrObj.GetComponent<NumberCtrl>();
        // The total display is fixed at MaxAction cast to int, e.g. 10, while denoScr climbs from
        // 0 toward it.
        sumScr.Number = (int)MaxAction;
        sumScr.UpdateNumber((int)MaxAction, false);
        // Seeding with the current reading keeps the first FixedUpdate from treating the resting
        // gravity vector as a jump.
        lowPassValue = Input.acceleration;
        anim.speed = 1;
    }
    private void FixedUpdate()
    {
        // lowPassValue holds only the previous sample, so this is the change since the last step;
        // e.g. x going from 0.1 to 0.7 gives 0.6, which counts as a shake.
        Vector3 acceleration = Input.acceleration - lowPassValue;
        lowPassValue = Input.acceleration;
        if (Input.GetKey(KeyCode.W)
            || acceleration.x < -0.5f
            || acceleration.x > 0.5f
            || acceleration.y < -0.5f
            || acceleration.y > 0.5f)
        {
            if (Num == CookingManager.KitchenNum)
            {   
                //用來觸發隨著搖動時手機搖動的動作且確認還沒超過基礎動作上限
                AnimatorStateInfo animstat = anim.GetCurrentAnimatorStateInfo(0);
                if (animstat.IsName("Freeze") == true)
                {
                    anim.Play("Shake");
                    SoundPlayer.PlaySFX(SoundEffectClip);
                }
                //震動
                Handheld.Vibrate();
                //在沒有播放震動時才會檢查
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("Shake") == false)
                {
                    // The cap stops CurrentAction at MaxAction, so the equality check in
                    // CheckUserFinishShake fires once reached and further shakes change nothing.
                    if (CurrentAction < MaxAction)
                    {
                        CurrentAction++;
                        denoScr.UpdateNumber((int)CurrentAction , true);
                        CheckUserFinishShake();
                    }
                }
            }
        }
    }
    private void CheckUserFinishShake()
    {
        //如果達到預設的標準
        if (CurrentAction == MaxAction)
        {
            //執行一次後不能再有任何檢查
            SendActionFinish();
        }
    }
    private void SendActionProcess(float currentAction , float maxAction)
    {
        FoodActionChangeEventArgs args = new FoodActionChangeEventArgs();
        args.MaxAction = maxAction;
        args.CurrentAction = currentAction;
        updatestatus(args);
    }
    private void SendActionFinish()
    {
        IsFoodChangeNextStep = true;        
    }


    public override void SettingActionStatusType()
    {

    }
}
