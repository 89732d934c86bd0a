/*
 * Drives a role's Animator by parameter name: each public method sets one or two triggers, a float
 * or a bool on RoleAnimator. Jump_Action and Exit_Action also fire the same trigger on RoleChair
 * when one is assigned. The private string fields hold the parameter names, so they must match the
 * Animator controller's parameters exactly. Callers pick the mood variant of sitting, walking or
 * running away by calling the matching method.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 角色動作資料控制 - 2019.05.10
/// </summary>
public class RoleActionData : RoleSpriteData
{
    /// <summary>起身</summary>
    private string StandUp = "StandUp";
    /// <summary>坐下</summary>
    private string SitDown = "SitDown";

    /// <summary>壞</summary>
    private string Bad = "Bad";
    /// <summary>好</summary>
    private string Good = "Good";
    /// <summary>好</summary>
    private string Nice = "Nice";
    /// <summary>很棒</summary>
    private string Great = "Great";

    /// <summary>閒置</summary>
    private string Idle = "Idle";
    /// <summary>行走</summary>
    private string Walk = "Walk";
    /// <summary>跳越</summary>
    private string Jump = "Jump";
    
    /// <summary>吃東西</summary>
    private string Eat = "Eat";
    /// <summary>離開</summary>
    private string Exit = "Exit";

    /// <summary>時間作用</summary>
    private string Time = "Time";

    /// <summary>逃離</summary>
    private string Away = "Away";

    /// <summary>無人想回收</summary>
    private string Residue = "Residue";

    /// <summary>摔盤子</summary>
    private string ThrowPlate = "ThrowPlate";

    /// <summary>重置角色圖片</summary>
    [ContextMenu("Reset Common Sprite")]
    public void ResetCommonSprite()
    {
        // Replaces the sprite settings with a fresh SetRoleSprite instance, dropping any earlier
        // values; the ContextMenu attribute lets this run from the component's menu in the Unity
        // Inspector.
        setRoleSprite = new SetRoleSprite();
    }
    /// <summary>Idle_Action 站 - 行李台</summary>
    public void Idle_Action()
    {
        // Unity triggers stay set until a transition consumes them, so StandUp and Idle both
        // remain pending and the controller's transitions decide which one acts first.
        RoleAnimator.SetTrigger(StandUp);
        RoleAnimator.SetTrigger(Idle);
    }
    /// <summary>Wait_Action 吃東西時間</summary>
    public void Wait_Action(float vaule)
    {
        // Inside this class Time names the string field, not UnityEngine.Time, so the value goes
        // to the Animator float parameter "Time".
        RoleAnimator.SetFloat(Time, vaule);
    }
    /// <summary>Jump_Action 躍起動作</summary>
    public void Jump_Action()
    {
        RoleAnimator.SetTrigger(Jump);

        // The chair animator is optional; when RoleChair is null only the role jumps, while
        // Jump_Only_Action never touches the chair.
        if (RoleChair != null) {
            RoleChair.SetTrigger(Jump);
        }
    }
    /// <summary>Jump_Only_Action 躍起動作，免坐椅子</summary>
    public void Jump_Only_Action()
    {
        RoleAnimator.SetTrigger(Jump);
    }
    /// <summary>Eat_Action 吃東西動作</summary>
    public void Eat_Action()
    {
        RoleAnimator.SetTrigger(Eat);
    }
    /// <summary>SitDown_Idle_Action 坐下 - 有點任性</summary>
    public void SitDown_Idle_Action()
    {
        RoleAnimator.SetTrigger(SitDown);
        RoleAnimator.SetTrigger(Idle);
    }
    /// <summary>SitDown_Nice_Action 坐下 - 非常滿意</summary>
    public void SitDown_Nice_Action()
    {
        // The mood trigger is set before SitDown here, whereas SitDown_Idle_Action sets SitDown
        // first; both triggers stay pending until consumed.
        RoleAnimator.SetTrigger(Nice);
        RoleAnimator.SetTrigger(SitDown);
    }
    /// <summary>SitDown_Great_Action 坐下 - 很喜歡</summary>
    public void SitDown_Great_Action()
    {
        RoleAnimator.SetTrigger(Great);
        RoleAnimator.SetTrigger(SitDown);
    }
    /// <summary>SitDown_Un_Fire_Action 坐下 - 不太滿意</summary>
    public void SitDown_Un_Fire_Action()
    {
        RoleAnimator.SetTrigger(Bad);
        RoleAnimator.SetTrigger(SitDown);
    }
    /// <summary>Exit_Action 離開</summary>
    public void Exit_Action()
    {
        RoleAnimator.SetTrigger(Exit);

        if (RoleChair != null) {
            RoleChair.SetTrigger(Exit);
        }
    }
    /// <summary>Walk_Action 普通行走</summary>
    public void Walk_Action()
    {
        RoleAnimator.SetTrigger(Walk);
    }
    /// <summary>Walk_UnH_Fire_Action 不太滿意的行走</summary>
    public void Walk_UnH_Fire_Action()
    {
        RoleAnimator.SetTrigger(Bad);
        RoleAnimator.SetTrigger(Walk);
    }
    /// <summary>Walk_Happy_Action 滿意的行走</summary>
    public void Walk_Happy_Action()
    {
        RoleAnimator.SetTrigger(Good);
    }

    /// <summary>Kuso_Shock_Action 狗哥特殊表情 - 震驚</summary>
    public void Kuso_Shock_Action(bool temp)
    {
        // Unlike a trigger, a bool parameter stays on until it is set again with false, so callers
        // must clear Shock themselves.
        RoleAnimator.SetBool("Shock", temp);
    }


    /// <summary>Kuso_Black_Action 狗哥特殊表情 - 誒嘿</summary>
    public void Kuso_Black_Action(bool temp)
    {
        RoleAnimator.SetBool("Black", temp);
    }






    /// <summary>RunAway_Action 逃離 - 胖胖狗</summary>
    public void RunAway_Action()
    {
        RoleAnimator.SetTrigger(Away);
    }
        /// <summary>RunAway_Idle_Action 逃離 - 吃東西</summary>
        public void RunAway_Idle_Action()
        {
            RoleAnimator.SetTrigger(Away);
            RoleAnimator.SetTrigger(Idle);
        }
        /// <summary>RunAway_Residue 逃離 - 無人想收殘渣盤</summary>
        public void RunAway_Residue()
        {
            // This uses the same Away trigger as RunAway_Action, paired with Residue instead of
            // Idle; the controller's conditions choose between the branches.
            RoleAnimator.SetTrigger(Away);
            RoleAnimator.SetTrigger(Residue);
        }


    /// <summary>ThrowPlate_Action 摔盤子</summary>
    public void ThrowPlate_Action()
    {
        RoleAnimator.SetTrigger(ThrowPlate);
    }
}
