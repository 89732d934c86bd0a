/*
 * Moves one animal along its line, from its starting side toward the opposite end point. On
 * arrival it stops and asks the manager to replace it. Any trigger contact lowers HP and shows a
 * hit effect, and then the Type decides the result. A GOOD animal runs FineFunction, which resets
 * the combo, costs score and slows later frisbees. A BOSS adds one combo and score, and is
 * replaced once HP reaches 0. The manager's miss broadcast plays its laugh animation.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Frisbee_Animales_Control : MonoBehaviour
{
    public bool CanMove;

    /// <summary>
    /// HP counts the remaining hits. Position is the starting side (0 left, 1 right), and LogLine
    /// is the line index into the manager's point arrays. Speed is the distance moved per frame.
    /// </summary>
    [Serializable]
    public struct Status
    {
        public int HP;
        public float Speed;
        public int Position;
        public int LogLine;
    }

    public Status SelfStatus;

    public Frisbee_Animal_Type Type;

    Animator Action;

    Image Animal_Sprite;
    public Sprite Normal;
    public Sprite FaceStatic_1;
    public Sprite FaceStatic_2;
    public Sprite FaceStatic_3;

    public float MinSpeed;
    public float MaxSpeed;

    public event EventHandler<ComboData> ComboHandler;

    /// <summary>
    /// Invoked on hits to GOOD animals; Random_FineFunction subscribes both penalties.
    /// </summary>
    public Action FineFunction;

    public void Start()
    {
        Action = GetComponent<Animator>();
        // Requires a child named BossFace that holds an Image.
        Animal_Sprite = transform.FindChild("BossFace").GetComponent<Image>();

        SelfStatus.Speed = UnityEngine.Random.Range(MinSpeed, MaxSpeed);

        CanMove = true;

        Change_Image(Normal, Animal_Sprite);


        ComboHandler += FrisbeeManager.instance.Get_Combo_Event;

        Random_FineFunction();
    }

    public void Random_FineFunction()
    {
        FineFunction += Fine_ComboLost;
        FineFunction += Fine_ShootSpeedDown;
    }

    void Update()
    {
        if (CanMove)
        {
            if (FrisbeeManager.GameOver)
                return;

            // Side 0 heads to RightPoint and side 1 to LeftPoint on the same line. MoveTowards
            // treats Speed as the maximum step per call, not scaled by deltaTime.
            switch (SelfStatus.Position)
            {
                case 0:
                    transform.localPosition = Vector3.MoveTowards(
                       transform.localPosition, FrisbeeManager.instance.RightPoint[SelfStatus.LogLine].transform.localPosition,
                      SelfStatus.Speed);

                    ChackPos(FrisbeeManager.instance.RightPoint[SelfStatus.LogLine].transform.localPosition);

                    break;
                case 1:
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition,
                     FrisbeeManager.instance.LeftPoint[SelfStatus.LogLine].transform.localPosition,
                      SelfStatus.Speed);

                    ChackPos(FrisbeeManager.instance.LeftPoint[SelfStatus.LogLine].transform.localPosition);
                    break;
            }
        }
    }

    /// <summary>
    /// Exact comparison works because MoveTowards returns the target itself once it is within one
    /// step.
    /// </summary>
    void ChackPos(Vector3 pos)
    {
        if (transform.localPosition == pos)
        {
            CanMove = false;
            FrisbeeManager.instance.Animal_Creat(SelfStatus.LogLine, this);
        }
    }

    /// <summary>
    /// Flips the side, then waits one frame if more than one animal is stopped, or three seconds
    /// otherwise. It then re-randomizes the speed and resumes moving.
    /// </summary>
    IEnumerator Delay_Change_Target()
    {
        if (SelfStatus.Position.Equals(1))
        {
            SelfStatus.Position = 0;
        }
        else
        {
            SelfStatus.Position = 1;
        }

        if (FrisbeeManager.Check_Line_Animals > 1)
        {
            yield return null;
        }
        else
        {
            yield return new WaitForSeconds(3);
        }

        SelfStatus.Speed = UnityEngine.Random.Range(MinSpeed, MaxSpeed);

        CanMove = true;
    }

    /// <summary>
    /// Shows the hit sprite at 300×300 with its aspect kept, 120 units above the animal, for 0.2
    /// seconds.
    /// </summary>
    void Hit_FX()
    {
        GameObject Temp = new GameObject();
        Temp.transform.SetParent((FrisbeeManager.instance.TargetCanves));

        Image Temp_Ctrl = Temp.AddComponent<Image>();
        Temp_Ctrl.sprite = FrisbeeManager.instance.FrisbeeHitFx;
        Temp_Ctrl.preserveAspect = true;
        Temp_Ctrl.rectTransform.sizeDelta = new Vector2(300, 300);
        Temp.transform.localPosition = this.transform.localPosition;
        Temp.transform.localPosition += new Vector3(0, 120, 0);

        Destroy(Temp, 0.2f);
    }

    /// <summary>
    /// Any trigger lowers HP by 1 without going below 0, then applies the hit.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (SelfStatus.HP > 0)
        {
            SelfStatus.HP -= 1;
        }

        Get_Hurt();
    }

    public void Get_Hurt()
    {
        Hit_FX();

        // Types other than GOOD and BOSS get only the visual effect.
        switch (Type)
        {
            case Frisbee_Animal_Type.GOOD:
                // Runs Fine_ComboLost and then Fine_ShootSpeedDown, in subscription order.
                FineFunction();
                break;
            case Frisbee_Animal_Type.BOSS:
                ComboData getCombo = new ComboData();
                getCombo.Num = 1;
                ComboHandler(this, getCombo);

                HP(1);
                break;

        }
    }

    /// <summary>
    /// type 0 is a penalty and 1 a reward, judged on the HP left after the decrement. HP 2 or 1
    /// adds −20 or +20 and plays Hurt; HP 0 adds −40 or +60 and replaces the animal; any other HP
    /// adds nothing. Example: a boss with HP 3 hit three times scores 20, 20 and 60, for a total of
    /// 100.
    /// </summary>
    public void HP(int type)
    {
        switch (SelfStatus.HP)
        {
            case 2:

                if (type.Equals(0))
                {
                    FrisbeeManager.instance.levelsetting.Score = -20;
                }
                else
                {
                    FrisbeeManager.instance.levelsetting.Score = 20;
                }

                Action.SetTrigger("Hurt");
                break;

            case 1:

                if (type.Equals(0))
                {
                    FrisbeeManager.instance.levelsetting.Score = -20;
                }
                else
                {
                    FrisbeeManager.instance.levelsetting.Score = 20;
                }

                Action.SetTrigger("Hurt");
                break;

            case 0:

                if (type.Equals(0))
                {
                    FrisbeeManager.instance.levelsetting.Score = -40;
                }
                else
                {
                    FrisbeeManager.instance.levelsetting.Score = 60;
                }

                FrisbeeManager.instance.Animal_Creat(SelfStatus.LogLine, this);
                break;
        }
    }

    public void Fine_ComboLost()
    {
        ComboData getCombo = new ComboData();
        // Sends the negated combo so the manager's addition yields 0, then applies the penalty.
        getCombo.Num = -FrisbeeManager.instance.ComboNum;
        ComboHandler(this, getCombo);

        HP(0);
    }

    public void Fine_ShootSpeedDown()
    {
        // Applies only when the speed is exactly 1, so repeated hits during a slowdown do not
        // stack. The speed drops to 0.25 and returns to 1 after five seconds, and only frisbees
        // set up in that window pick up the lower value.
        if (FrisbeeManager.instance.FrisbeeSpeed.Equals(1))
        {
            float temp = FrisbeeManager.instance.FrisbeeSpeed;
            temp *= 0.25f;

            FrisbeeManager.instance.FrisbeeSpeed = temp;
            StartCoroutine(RestoreSpeed());
        }
    }

    public IEnumerator RestoreSpeed()
    {
        yield return new WaitForSeconds(5);
        FrisbeeManager.instance.FrisbeeSpeed = 1;
    }

    /// <summary>
    /// A null sprite leaves the target unchanged and logs a warning.
    /// </summary>
    public static void Change_Image(Sprite temp, Image target)
    {
        if (temp == null)
        {
            Debug.LogWarning(">>> 替換圖片未設置");
        }
        else
        {
            target.sprite = temp;
        }
    }

    /// <summary>
    /// 0, 1, 2 and 3 map to FaceStatic_1, FaceStatic_3, FaceStatic_2 and Normal; other values do
    /// nothing.
    /// </summary>
    public void ChangeFace(int FaceNum)
    {
        switch (FaceNum)
        {
            case 0:
                Animal_Sprite.sprite = FaceStatic_1;
                break;

            case 3:
                Animal_Sprite.sprite = Normal;
                break;

            case 2:
                Animal_Sprite.sprite = FaceStatic_2;
                break;

            case 1:
                Animal_Sprite.sprite = FaceStatic_3;
                break;
        }
    }

    /// <summary>
    /// HP 3, 2 and 1 select Normal, FaceStatic_2 and FaceStatic_3; other HP values keep the current
    /// face.
    /// </summary>
    public void ResetFace()
    {
        switch (SelfStatus.HP)
        {
            case 3:
                Animal_Sprite.sprite = Normal;
                break;

            case 2:
                Animal_Sprite.sprite = FaceStatic_2;
                break;

            case 1:
                Animal_Sprite.sprite = FaceStatic_3;
                break;

        }
    }

    public void Get_Laugh_Event(object sender, System.EventArgs e)
    {
        Action.SetTrigger("Laugh");
    }
}
