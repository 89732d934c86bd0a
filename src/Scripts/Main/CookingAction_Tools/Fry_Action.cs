/*
 * Counts shakes of the phone, or W key presses, as frying actions. Each FixedUpdate compares the
 * accelerometer with the previous sample. A large change on z, while this kitchen is the current
 * one, plays the Trigger state on the food and pan animators and vibrates the phone. It may also
 * raise CurrentAction, which moves the ingredient sprites through their stages and updates the
 * count. Reaching MaxAction sets IsFoodChangeNextStep.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using System;

public class Fry_Action : Food_Action
{
    [Serializable]
    public class IngredientItem_Fry
    {
        [HideInInspector]
        public float Offset;
        [HideInInspector]
        public int CurrentState;

        public Sprite[] IngredientStates;
        public GameObject[] IngredientSpriteObj;

        public void RefreshSprite(float currentAction)
        {
            // Ingredients with no sprites or no targets never change.
            if (IngredientStates.Length <= 0 || IngredientSpriteObj.Length <= 0)
            {
                return;
            }

            // Stops at the last sprite so the index stays in range.
            if (CurrentState >= IngredientStates.Length - 1)
            {
                return;
            }

            // Moves up at most one stage per call. With Offset 3, stage 0 becomes 1 at action 3
            // and stage 1 becomes 2 at action 6.
            if (currentAction >= Offset * (CurrentState + 1))
            {
                CurrentState++;
                foreach (GameObject item in IngredientSpriteObj)
                {
                    item.GetComponent<SpriteRenderer>().sprite = IngredientStates[CurrentState];
                }
            }
        }
    }

    [Tooltip("每一次動作的速度")]
    public float everyTimeSpeed;

    public List<IngredientItem_Fry> IngredientStateList = new List<IngredientItem_Fry>();

    [Tooltip("食物的動畫機")]
    public Animator mainFoodAnimator;
    [Tooltip("煎鍋的動畫機\n(步驟中的煎鍋物件請從Common/Prefan/Tool內拉取)")]
    public Animator PanAnimator;

    NumberCtrl denoScr;
    NumberCtrl sumScr;
    public GameObject DenoScrObj;
    public GameObject SumScrObj;

    AudioSource audioSource;
    private Vector3 lowPassValue;

    void Start()
    {
        ActionType_ForTutorial = ActionType_Tutorial.ActionType_Fry;
        audioSource = GetComponent<AudioSource>();

        denoScr = DenoScrObj.GetComponent<NumberCtrl>();
        denoScr.UpdateNumber(0, false);

        sumScr = SumScrObj.GetComponent<NumberCtrl>();
        // The total shown comes from MaxAction, which must already be set when Start runs.
        sumScr.Number = (int)MaxAction;
        sumScr.UpdateNumber((int)MaxAction, false);

        InitIngredientSprite();

        // Seeds the previous sample so the first change measured is near zero.
        lowPassValue = Input.acceleration;

        // everyTimeSpeed scales the playback of both the food and pan animations.
        mainFoodAnimator.speed = everyTimeSpeed;

        if (PanAnimator != null)
        {
            PanAnimator.speed = everyTimeSpeed;
        }
    }

    // 手機甩動判斷機制
    private void FixedUpdate()
    {
        // Change since the last fixed step, not a filtered value, since lowPassValue is simply
        // replaced by each new sample.
        Vector3 _deltaAcceleration = Input.acceleration - lowPassValue;
        lowPassValue = Input.acceleration;

        // A change of more than 0.5 in either direction on z counts as a shake.
        if (Input.GetKeyDown(KeyCode.W) || _deltaAcceleration.z < -0.5 || _deltaAcceleration.z > 0.5)
        {
            // Only the component whose Num matches the current kitchen responds, so several
            // kitchens can share input.
            if (Num == CookingManager.KitchenNum)
            {

                AnimatorStateInfo animatorStateInfo;
                animatorStateInfo = mainFoodAnimator.GetCurrentAnimatorStateInfo(0);

                // The animation restarts only from Normal, so shaking during playback does not
                // restart it.
                if (animatorStateInfo.IsName("Normal"))
                {
                    mainFoodAnimator.Play("Trigger");
                    SoundPlayer.PlaySFX(SoundEffectClip);
                }

                if (PanAnimator != null)
                {
                    animatorStateInfo = PanAnimator.GetCurrentAnimatorStateInfo(0);
                    if (animatorStateInfo.IsName("Normal"))
                    {
                        PanAnimator.Play("Trigger");
                    }
                }

                Handheld.Vibrate();

                // A shake counts only when the food animator does not report Trigger as its
                // current state and the goal is not yet met.
                if (!mainFoodAnimator.GetCurrentAnimatorStateInfo(0).IsName("Trigger") && CurrentAction < MaxAction)
                {
                    CurrentAction++;
                    ChangeIngredientSprite();
                    denoScr.UpdateNumber((int)CurrentAction, true);
                    CheckUserFinishShake();
                }
            }
        }
    }

    /// <summary>
    /// 檢查用戶是否有完成動作
    /// </summary>
    private void CheckUserFinishShake()
    {
        if (CurrentAction == MaxAction)
        {
            //生成回傳訊號
            SendActionFinish();
        }
    }

    private void SendActionFinish()
    {
        IsFoodChangeNextStep = true;
    }

    private void InitIngredientSprite()
    {
        foreach (IngredientItem_Fry item in IngredientStateList)
        {
            if (item.IngredientSpriteObj.Length <= 0 || item.IngredientStates.Length <= 0)
            {
                // Incomplete ingredient entries are skipped and keep their default Offset.
                continue;
            }

            item.CurrentState = 0;
            foreach (GameObject go in item.IngredientSpriteObj)
            {
                go.GetComponent<SpriteRenderer>().sprite = item.IngredientStates[item.CurrentState];
            }
            // Spreads the stages evenly, so MaxAction 9 with 3 sprites gives an Offset of 3.
            item.Offset = MaxAction / item.IngredientStates.Length;
        }
    }

    private void ChangeIngredientSprite()
    {
        foreach (IngredientItem_Fry item in IngredientStateList)
        {
            item.RefreshSprite(CurrentAction);
        }
    }

    public override void SettingActionStatusType()
    {

    }
}
