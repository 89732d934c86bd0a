/*
 * Drives how one assistant character looks on screen, in two ways: by swapping the sprite on a
 * SpriteRenderer frame by frame, and by setting named parameters on an Animator. Frames are
 * assigned in the Inspector into one nested serializable struct, with one inner struct per action
 * whose fields end in 00, 01 and so on. Each public frame method maps an integer index onto those
 * fields and writes the chosen sprite into the renderer. The animation methods pass triggers,
 * bools and integers to the Animator through a property that logs when no Animator is assigned.
 * Awake only reports missing references, so both the renderer and the Animator must be assigned
 * before the other methods are called.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Neither reference is looked up with GetComponent anywhere in this class, so the renderer and the
/// Animator come only from Inspector assignment or from other code writing these public members.
/// </summary>
public class AssistantSpriteData : MonoBehaviour
{
    /// <summary>
    /// Every frame method and SetAssistantSprite write into this renderer's sprite property, so the
    /// most recent call decides what is shown. All of them assume the renderer is already assigned.
    /// </summary>
    public SpriteRenderer assistantSprite;
    /// <summary>
    /// Holds every frame sprite by value. AssistantSpriteCollection and its members are structs, so
    /// copying spriteCollection or one of its groups into a local and editing that copy leaves the
    /// component's frames unchanged.
    /// </summary>
    public AssistantSpriteCollection spriteCollection;

    /// <summary>
    /// Serialized backing field for the Animator. Unity shows and saves this public field in the
    /// Inspector; the lower-case property below is not serialized.
    /// </summary>
    public Animator AssistantAnimator;
    /// <summary>
    /// Every ActionSet method reads the Animator through this property instead of the field, so an
    /// unassigned Animator is reported in the console on each such access.
    /// </summary>
    public Animator assistantAnimator
    {
        get
        {
            // Unity overloads equality for its objects, so an Animator that has been destroyed
            // also takes this branch, not only one that was never assigned.
            if (AssistantAnimator == null)
            {
                Debug.Log(">>> AssistantAnimator is null");
                // After logging, callers get null. Every ActionSet method calls straight into the
                // result, so the Animator must be assigned before any of them runs.
                return null;
            }
            else
                return AssistantAnimator;
        }
        // Writes the same field the Inspector uses, so a runtime assignment replaces the
        // serialized reference for this instance only.
        set { AssistantAnimator = value; }
    }
    #region 圖片集
    /// <summary>
    /// Marked serializable so Unity draws the nested frame groups in the Inspector and saves the
    /// assigned sprites with the scene or prefab. Without the attribute the collection would be
    /// hidden and every frame would stay null.
    /// </summary>
    [System.Serializable]
    public struct AssistantSpriteCollection
    {
        #region 向左走
        /// <summary>
        /// Three frames for WalkLeftNormal: index 0, 1 and 2 select the fields ending 00, 01 and
        /// 02. Adding a fourth field also needs a matching case in that method, because its switch
        /// lists each index by hand.
        /// </summary>
        [System.Serializable]
        public struct Walk_GoToLeft_Normal
        {
            public Sprite Walk_GoToLeft_Normal00;
            public Sprite Walk_GoToLeft_Normal01;
            public Sprite Walk_GoToLeft_Normal02;
        }
        /// <summary>
        /// Three frames read by WalkLeftTired. As in every group, each field needs both a case in
        /// its method and a sprite assigned in the Inspector to show anything.
        /// </summary>
        [System.Serializable]
        public struct Walk_GoToLeft_Tired
        {
            public Sprite Walk_GoToLeft_Tired00;
            public Sprite Walk_GoToLeft_Tired01;
            public Sprite Walk_GoToLeft_Tired02;
        }
        /// <summary>
        /// Three frames read by WalkLeftFrightened, indices 0 to 2.
        /// </summary>
        [System.Serializable]
        public struct Walk_GoToLeft_Frightened
        {
            public Sprite Walk_GoToLeft_Frightened00;
            public Sprite Walk_GoToLeft_Frightened01;
            public Sprite Walk_GoToLeft_Frightened02;
        }
        /// <summary>
        /// Six frames, the longest sideways walk, read by WalkLeftTakeWater with indices 0 to 5.
        /// For example, index 5 shows the field ending 05 and index 6 falls to the warning branch.
        /// </summary>
        [System.Serializable]
        public struct Walk_GoToLeft_TakeWater
        {
            public Sprite Walk_GoToLeft_TakeWater00;
            public Sprite Walk_GoToLeft_TakeWater01;
            public Sprite Walk_GoToLeft_TakeWater02;
            public Sprite Walk_GoToLeft_TakeWater03;
            public Sprite Walk_GoToLeft_TakeWater04;
            public Sprite Walk_GoToLeft_TakeWater05;
        }
        /// <summary>
        /// Six frames read by WalkLeftTakeVIP, indices 0 to 5, the same count as the water-carrying
        /// walk.
        /// </summary>
        [System.Serializable]
        public struct Walk_GoToLeft_TakeVIP
        {
            public Sprite Walk_GoToLeft_TakeVIP00;
            public Sprite Walk_GoToLeft_TakeVIP01;
            public Sprite Walk_GoToLeft_TakeVIP02;
            public Sprite Walk_GoToLeft_TakeVIP03;
            public Sprite Walk_GoToLeft_TakeVIP04;
            public Sprite Walk_GoToLeft_TakeVIP05;
        }
        /// <summary>
        /// Three frames read by WalkLeftTakeWorningBoard. Renaming a field of these serialized
        /// structs drops its Inspector assignment in existing scenes and prefabs unless the old
        /// name is mapped with FormerlySerializedAs.
        /// </summary>
        [System.Serializable]
        public struct Walk_GoToLeft_TakeWorningBoard
        {
            public Sprite Walk_GoToLeft_TakeWorningBoard00;
            public Sprite Walk_GoToLeft_TakeWorningBoard01;
            public Sprite Walk_GoToLeft_TakeWorningBoard02;
        }
        /// <summary>
        /// Three frames read by WalkLeftTakeMob, indices 0 to 2.
        /// </summary>
        [System.Serializable]
        public struct Walk_GoToLeft_TakeMob
        {
            public Sprite Walk_GoToLeft_TakeMob00;
            public Sprite Walk_GoToLeft_TakeMob01;
            public Sprite Walk_GoToLeft_TakeMob02;
        }
        #endregion
        #region 向右走
        /// <summary>
        /// The right-facing groups mirror the left ones one for one with the same frame counts (3,
        /// 3, 3, 6, 6, 3, 3), so each left and right method pair accepts the same index range. This
        /// group feeds WalkRightNormal with indices 0 to 2.
        /// </summary>
        [System.Serializable]
        public struct Walk_GoToRight_Normal
        {
            public Sprite Walk_GoToRight_Normal00;
            public Sprite Walk_GoToRight_Normal01;
            public Sprite Walk_GoToRight_Normal02;
        }
        /// <summary>
        /// Three frames for WalkRightTired, matching WalkLeftTired.
        /// </summary>
        [System.Serializable]
        public struct Walk_GoToRight_Tired
        {
            public Sprite Walk_GoToRight_Tired00;
            public Sprite Walk_GoToRight_Tired01;
            public Sprite Walk_GoToRight_Tired02;
        }
        /// <summary>
        /// Three frames for WalkRightFrightened, matching the left-facing frightened walk.
        /// </summary>
        [System.Serializable]
        public struct Walk_GoToRight_Frightened
        {
            public Sprite Walk_GoToRight_Frightened00;
            public Sprite Walk_GoToRight_Frightened01;
            public Sprite Walk_GoToRight_Frightened02;
        }
        /// <summary>
        /// Six frames for WalkRightTakeWater, indices 0 to 5.
        /// </summary>
        [System.Serializable]
        public struct Walk_GoToRight_TakeWater
        {
            public Sprite Walk_GoToRight_TakeWater00;
            public Sprite Walk_GoToRight_TakeWater01;
            public Sprite Walk_GoToRight_TakeWater02;
            public Sprite Walk_GoToRight_TakeWater03;
            public Sprite Walk_GoToRight_TakeWater04;
            public Sprite Walk_GoToRight_TakeWater05;
        }
        /// <summary>
        /// Six frames for WalkRightTakeVIP, indices 0 to 5.
        /// </summary>
        [System.Serializable]
        public struct Walk_GoToRight_TakeVIP
        {
            public Sprite Walk_GoToRight_TakeVIP00;
            public Sprite Walk_GoToRight_TakeVIP01;
            public Sprite Walk_GoToRight_TakeVIP02;
            public Sprite Walk_GoToRight_TakeVIP03;
            public Sprite Walk_GoToRight_TakeVIP04;
            public Sprite Walk_GoToRight_TakeVIP05;
        }
        /// <summary>
        /// Three frames for WalkRightTakeWorningBoard, spelled Worning in the type, field and
        /// method names alike.
        /// </summary>
        [System.Serializable]
        public struct Walk_GoToRight_TakeWorningBoard
        {
            public Sprite Walk_GoToRight_TakeWorningBoard00;
            public Sprite Walk_GoToRight_TakeWorningBoard01;
            public Sprite Walk_GoToRight_TakeWorningBoard02;
        }
        /// <summary>
        /// Three frames for WalkRightTakeMob, indices 0 to 2.
        /// </summary>
        [System.Serializable]
        public struct Walk_GoToRight_TakeMob
        {
            public Sprite Walk_GoToRight_TakeMob00;
            public Sprite Walk_GoToRight_TakeMob01;
            public Sprite Walk_GoToRight_TakeMob02;
        }
        #endregion
        
        #region 往前走
        /// <summary>
        /// Only two frames, fewer than the sideways walks. WalkUpNormal therefore accepts just 0
        /// and 1, so an index of 2, which is valid for walking left or right, logs a warning here.
        /// </summary>
        [System.Serializable]
        public struct Walk_GoToUp_Normal
        {
            public Sprite Walk_GoToUp_Normal00;
            public Sprite Walk_GoToUp_Normal01;
        }
        /// <summary>
        /// Two frames read by WalkUpTakeWater, indices 0 and 1.
        /// </summary>
        [System.Serializable]
        public struct Walk_GoToUp_TakeWater
        {
            public Sprite Walk_GoToUp_TakeWater00;
            public Sprite Walk_GoToUp_TakeWater01;
        }
        //沒有向上拿湧車
        #endregion
        #region 往下走
        [System.Serializable]
        public struct Walk_GoToDown_Normal
        {
            /// <summary>
            /// Four frames for WalkDownNormal, indices 0 to 3, one more than the sideways normal
            /// walk.
            /// </summary>
            public Sprite Walk_GoToDown_Normal00;
            public Sprite Walk_GoToDown_Normal01;
            public Sprite Walk_GoToDown_Normal02;
            public Sprite Walk_GoToDown_Normal03;
        }
        [System.Serializable]
        public struct Walk_GoToDown_TakeWater
        {
            /// <summary>
            /// Four frames for WalkDownTakeWater, indices 0 to 3.
            /// </summary>
            public Sprite Walk_GoToDown_TakeWater00;
            public Sprite Walk_GoToDown_TakeWater01;
            public Sprite Walk_GoToDown_TakeWater02;
            public Sprite Walk_GoToDown_TakeWater03;
        }
        [System.Serializable]
        public struct Walk_GoToDown_Frightened
        {
            /// <summary>
            /// Only two frames, while the downward tired walk has four, so WalkDownFrightened
            /// rejects indices 2 and 3 that WalkDownTired accepts.
            /// </summary>
            public Sprite Walk_GoToDown_Frightened00;
            public Sprite Walk_GoToDown_Frightened01;
        }
        [System.Serializable]
        public struct Walk_GoToDown_Tired
        {
            /// <summary>
            /// Four frames for WalkDownTired, indices 0 to 3.
            /// </summary>
            public Sprite Walk_GoToDown_Tired00;
            public Sprite Walk_GoToDown_Tired01;
            public Sprite Walk_GoToDown_Tired02;
            public Sprite Walk_GoToDown_Tired03;
        }
        #endregion
        #region 跟物件互動
        /// <summary>
        /// Four frames for PutOnRightWater, indices 0 to 3.
        /// </summary>
        [System.Serializable]
        public struct Put_OnRight_Water
        {
            public Sprite Put_OnRight_Water00;
            public Sprite Put_OnRight_Water01;
            public Sprite Put_OnRight_Water02;
            public Sprite Put_OnRight_Water03;
        }
        /// <summary>
        /// Three frames for PutOnRightWorningBoard, indices 0 to 2.
        /// </summary>
        [System.Serializable]
        public struct Put_OnRight_WorningBoard
        {
            public Sprite Put_OnRight_WorningBoard00;
            public Sprite Put_OnRight_WorningBoard01;
            public Sprite Put_OnRight_WorningBoard02;
        }
        /// <summary>
        /// Six frames for PutOnRightVIP, indices 0 to 5.
        /// </summary>
        [System.Serializable]
        public struct Put_OnRight_VIP
        {
            public Sprite Put_OnRight_VIP00;
            public Sprite Put_OnRight_VIP01;
            public Sprite Put_OnRight_VIP02;
            public Sprite Put_OnRight_VIP03;
            public Sprite Put_OnRight_VIP04;
            public Sprite Put_OnRight_VIP05;
        }
        /// <summary>
        /// The left-side placing groups mirror the right ones with the same counts: four frames for
        /// water, three for the board and six for VIP. This one feeds PutOnLeftWater.
        /// </summary>
        [System.Serializable]
        public struct Put_OnLeft_Water
        {
            public Sprite Put_OnLeft_Water00;
            public Sprite Put_OnLeft_Water01;
            public Sprite Put_OnLeft_Water02;
            public Sprite Put_OnLeft_Water03;
        }
        /// <summary>
        /// Three frames for PutOnLeftWorningBoard, indices 0 to 2.
        /// </summary>
        [System.Serializable]
        public struct Put_OnLeft_WorningBoard
        {
            public Sprite Put_OnLeft_WorningBoard00;
            public Sprite Put_OnLeft_WorningBoard01;
            public Sprite Put_OnLeft_WorningBoard02;
        }
        /// <summary>
        /// Six frames for PutOnLeftVIP, indices 0 to 5.
        /// </summary>
        [System.Serializable]
        public struct Put_OnLeft_VIP
        {
            public Sprite Put_OnLeft_VIP00;
            public Sprite Put_OnLeft_VIP01;
            public Sprite Put_OnLeft_VIP02;
            public Sprite Put_OnLeft_VIP03;
            public Sprite Put_OnLeft_VIP04;
            public Sprite Put_OnLeft_VIP05;
        }
        #endregion
        #region 站著的動作
        /// <summary>
        /// Ten frames, the largest group here, read by StandTooTired with indices 0 to 9. An index
        /// of 10 falls to the warning branch.
        /// </summary>
        [System.Serializable]
        public struct Stand_TooTired
        {
            public Sprite Stand_TooTired00;
            public Sprite Stand_TooTired01;
            public Sprite Stand_TooTired02;
            public Sprite Stand_TooTired03;
            public Sprite Stand_TooTired04;
            public Sprite Stand_TooTired05;
            public Sprite Stand_TooTired06;
            public Sprite Stand_TooTired07;
            public Sprite Stand_TooTired08;
            public Sprite Stand_TooTired09;
        }
        /// <summary>
        /// Six frames read by StandShy, indices 0 to 5.
        /// </summary>
        [System.Serializable]
        public struct Stand_Shy
        {
            public Sprite Stand_Shy00;
            public Sprite Stand_Shy01;
            public Sprite Stand_Shy02;
            public Sprite Stand_Shy03;
            public Sprite Stand_Shy04;
            public Sprite Stand_Shy05;
        }
        #endregion
        #region 面向左右的動作
        /// <summary>
        /// Every one of the eight turning groups has exactly three frames, so every Flip method
        /// accepts indices 0 to 2. The groups cover only Normal, TakeVIP, TakeWater and Tired.
        /// </summary>
        [System.Serializable]
        public struct Flip_ToRight_Normal
        {
            public Sprite Flip_ToRight_Normal00;
            public Sprite Flip_ToRight_Normal01;
            public Sprite Flip_ToRight_Normal02;
        }
        /// <summary>
        /// Three frames for FlipToRightTakeVIP.
        /// </summary>
        [System.Serializable]
        public struct Flip_ToRight_TakeVIP
        {
            public Sprite Flip_ToRight_TakeVIP00;
            public Sprite Flip_ToRight_TakeVIP01;
            public Sprite Flip_ToRight_TakeVIP02;
        }
        /// <summary>
        /// Three frames for FlipToRightTakeWater.
        /// </summary>
        [System.Serializable]
        public struct Flip_ToRight_TakeWater
        {
            public Sprite Flip_ToRight_TakeWater00;
            public Sprite Flip_ToRight_TakeWater01;
            public Sprite Flip_ToRight_TakeWater02;
        }
        /// <summary>
        /// Three frames for FlipToRightTired.
        /// </summary>
        [System.Serializable]
        public struct Flip_ToRight_Tired
        {
            public Sprite Flip_ToRight_Tired00;
            public Sprite Flip_ToRight_Tired01;
            public Sprite Flip_ToRight_Tired02;
        }
        /// <summary>
        /// Three frames for FlipToLeftNormal, the counterpart of the right-facing normal turn.
        /// </summary>
        [System.Serializable]
        public struct Flip_ToLeft_Normal
        {
            public Sprite Flip_ToLeft_Normal00;
            public Sprite Flip_ToLeft_Normal01;
            public Sprite Flip_ToLeft_Normal02;
        }
        /// <summary>
        /// Three frames for FlipToLeftTakeVIP.
        /// </summary>
        [System.Serializable]
        public struct Flip_ToLeft_TakeVIP
        {
            public Sprite Flip_ToLeft_TakeVIP00;
            public Sprite Flip_ToLeft_TakeVIP01;
            public Sprite Flip_ToLeft_TakeVIP02;
        }
        /// <summary>
        /// Three frames for FlipToLeftTakeWater.
        /// </summary>
        [System.Serializable]
        public struct Flip_ToLeft_TakeWater
        {
            public Sprite Flip_ToLeft_TakeWater00;
            public Sprite Flip_ToLeft_TakeWater01;
            public Sprite Flip_ToLeft_TakeWater02;
        }
        /// <summary>
        /// Three frames for FlipToLeftTired.
        /// </summary>
        [System.Serializable]
        public struct Flip_ToLeft_Tired
        {
            public Sprite Flip_ToLeft_Tired00;
            public Sprite Flip_ToLeft_Tired01;
            public Sprite Flip_ToLeft_Tired02;
        }
        #endregion

        #region 欺負管家動作:吃廚餘
        /// <summary>
        /// Nine frames read by BullyingKitchenWaste, indices 0 to 8, so an index of 9 logs a
        /// warning.
        /// </summary>
        [System.Serializable]
        public struct Bullying_KitchenWaste
        {
            public Sprite Bullying_KitchenWaste00;
            public Sprite Bullying_KitchenWaste01;
            public Sprite Bullying_KitchenWaste02;
            public Sprite Bullying_KitchenWaste03;
            public Sprite Bullying_KitchenWaste04;
            public Sprite Bullying_KitchenWaste05;
            public Sprite Bullying_KitchenWaste06;
            public Sprite Bullying_KitchenWaste07;
            public Sprite Bullying_KitchenWaste08;
        }
        #endregion

        #region 管家想說哏的動作
        /// <summary>
        /// Two frames read by AssistantTalkBeforeBullying. Unlike the other groups, an index
        /// outside 0 and 1 gives no warning when it reaches that method.
        /// </summary>
        [System.Serializable]
        public struct Assistant_Talk
        {
            public Sprite Assistant_Talk00;
            public Sprite Assistant_Talk01;
        }
        #endregion
        /// <summary>
        /// Field names differ from their type names; walk_Left_Normal holds a Walk_GoToLeft_Normal,
        /// for example. The frame methods read these field names, so renaming one means editing its
        /// method and reassigning it in the Inspector.
        /// </summary>
        public Walk_GoToLeft_Normal walk_Left_Normal;
        public Walk_GoToLeft_Tired walk_Left_Tired;
        public Walk_GoToLeft_Frightened walk_Left_Frightened;
        public Walk_GoToLeft_TakeWater walk_Left_TakeWater;
        public Walk_GoToLeft_TakeVIP walk_Left_TakeVIP;
        public Walk_GoToLeft_TakeWorningBoard walk_Left_TakeWorningBoard;
        public Walk_GoToLeft_TakeMob walk_Left_TakeMob;

        /// <summary>
        /// Right-facing walk groups, one per left-facing group above, read by the WalkRight
        /// methods.
        /// </summary>
        public Walk_GoToRight_Normal walk_Right_Normal;
        public Walk_GoToRight_Tired walk_Right_Tired;
        public Walk_GoToRight_Frightened walk_Right_Frightened;
        public Walk_GoToRight_TakeWater walk_Right_TakeWater;
        public Walk_GoToRight_TakeVIP walk_Right_TakeVIP;
        public Walk_GoToRight_TakeWorningBoard walk_Right_TakeWorningBoard;
        public Walk_GoToRight_TakeMob walk_Right_TakeMob;

        /// <summary>
        /// Only Normal and TakeWater exist for walking upward, so there is no upward tired,
        /// frightened, VIP, board or mob walk to call.
        /// </summary>
        public Walk_GoToUp_Normal walk_Up_Normal;
        public Walk_GoToUp_TakeWater walk_Up_TakeWater;
        //沒有向上拿湧車
        public Walk_GoToDown_Normal walk_Down_Normal;
        /// <summary>
        /// The downward set has Normal, TakeWater, Frightened and Tired, but no VIP, board or mob
        /// variant.
        /// </summary>
        public Walk_GoToDown_TakeWater walk_Down_TakeWater;
        public Walk_GoToDown_Frightened walk_Down_Frightened;
        public Walk_GoToDown_Tired walk_Down_Tired;

        /// <summary>
        /// Placing groups exist only for the right and left sides, not for up or down.
        /// </summary>
        public Put_OnRight_Water put_OnRight_Water;
        public Put_OnRight_WorningBoard put_OnRight_WorningBoard;
        public Put_OnRight_VIP put_OnRight_VIP;

        public Put_OnLeft_Water put_OnLeft_Water;
        public Put_OnLeft_WorningBoard put_OnLeft_WorningBoard;
        public Put_OnLeft_VIP put_OnLeft_VIP;

        /// <summary>
        /// Standing poses, read by StandTooTired and StandShy.
        /// </summary>
        public Stand_TooTired stand_TooTired;
        public Stand_Shy stand_Shy;

        /// <summary>
        /// Turning groups, read by the FlipToRight and FlipToLeft methods.
        /// </summary>
        public Flip_ToRight_Normal flip_ToRight_Normal;
        public Flip_ToRight_TakeVIP flip_ToRight_TakeVIP;
        public Flip_ToRight_TakeWater flip_ToRight_TakeWater;
        public Flip_ToRight_Tired flip_ToRight_Tired;

        public Flip_ToLeft_Normal flip_ToLeft_Normal;
        public Flip_ToLeft_TakeVIP flip_ToLeft_TakeVIP;
        public Flip_ToLeft_TakeWater flip_ToLeft_TakeWater;
        public Flip_ToLeft_Tired flip_ToLeft_Tired;

        /// <summary>
        /// The single bullying group, read by BullyingKitchenWaste.
        /// </summary>
        public Bullying_KitchenWaste bullying_KitchenWaste;

        /// <summary>
        /// Talking frames, read by AssistantTalkBeforeBullying.
        /// </summary>
        public Assistant_Talk assistant_Talk;
    }
    #endregion
    /// <summary>
    /// Runs once when the component loads and only logs warnings. It assigns nothing, so a missing
    /// renderer or Animator still has to be supplied before any frame or ActionSet method is used.
    /// </summary>
    private void Awake()
    {
        // Reads the field directly, not the assistantAnimator property, so a missing Animator
        // produces just this warning and not the property's extra log line as well.
        if (AssistantAnimator == null)
        {
            Debug.LogWarning("沒有能放的動畫機機喔");
        }
        // A missing renderer is only reported here; every later frame method still writes into
        // assistantSprite.
        if (assistantSprite == null)
        {
            Debug.LogWarning("還沒有Sprite能夠顯示喔");
        }
    }
    /// <summary>
    /// 選擇要指派的圖片
    /// </summary>
    /// <param name="tempSprite"></param>
    public void SetAssistantSprite(Sprite tempSprite)
    {
        // A null sprite is rejected with a warning and the renderer keeps whatever it showed
        // before. Any non-null sprite, whether from spriteCollection or from elsewhere, is shown
        // as given.
        if (tempSprite == null)
        {
            Debug.LogWarning("###你這小廢物忘了設置此動作圖片");
        }
        else
            assistantSprite.sprite = tempSprite;
    }
    #region 圖片顯示
    #region 面向左的圖片
    /// <summary>
    /// Maps the index to a frame through a fixed switch: 0, 1 and 2 show frames 00, 01 and 02. Any
    /// other value, such as 3 or -1, logs a warning and leaves the current sprite in place. Unlike
    /// SetAssistantSprite, it assigns the field even when that Inspector slot is empty, and a null
    /// sprite makes the renderer show nothing.
    /// </summary>
    public void WalkLeftNormal(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.walk_Left_Normal.Walk_GoToLeft_Normal00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.walk_Left_Normal.Walk_GoToLeft_Normal01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.walk_Left_Normal.Walk_GoToLeft_Normal02;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Same pattern over three frames: index 1 shows Walk_GoToLeft_Tired01, and values outside 0 to
    /// 2 only log a warning.
    /// </summary>
    public void WalkLeftTired(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.walk_Left_Tired.Walk_GoToLeft_Tired00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.walk_Left_Tired.Walk_GoToLeft_Tired01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.walk_Left_Tired.Walk_GoToLeft_Tired02;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Three frames, indices 0 to 2. Any other index keeps the previous sprite and logs a warning.
    /// </summary>
    public void WalkLeftFrightened(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.walk_Left_Frightened.Walk_GoToLeft_Frightened00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.walk_Left_Frightened.Walk_GoToLeft_Frightened01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.walk_Left_Frightened.Walk_GoToLeft_Frightened02;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Six cases, 0 to 5. A caller stepping a counter from 0 must wrap it after 5, because 6 would
    /// only log a warning and freeze on frame 05.
    /// </summary>
    public void WalkLeftTakeWater(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.walk_Left_TakeWater.Walk_GoToLeft_TakeWater00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.walk_Left_TakeWater.Walk_GoToLeft_TakeWater01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.walk_Left_TakeWater.Walk_GoToLeft_TakeWater02;
                break;
            case 3:
                assistantSprite.sprite = spriteCollection.walk_Left_TakeWater.Walk_GoToLeft_TakeWater03;
                break;
            case 4:
                assistantSprite.sprite = spriteCollection.walk_Left_TakeWater.Walk_GoToLeft_TakeWater04;
                break;
            case 5:
                assistantSprite.sprite = spriteCollection.walk_Left_TakeWater.Walk_GoToLeft_TakeWater05;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Six cases, 0 to 5, matching the six VIP-carrying frames. Other values log a warning and
    /// change nothing.
    /// </summary>
    public void WalkLeftTakeVIP(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.walk_Left_TakeVIP.Walk_GoToLeft_TakeVIP00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.walk_Left_TakeVIP.Walk_GoToLeft_TakeVIP01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.walk_Left_TakeVIP.Walk_GoToLeft_TakeVIP02;
                break;
            case 3:
                assistantSprite.sprite = spriteCollection.walk_Left_TakeVIP.Walk_GoToLeft_TakeVIP03;
                break;
            case 4:
                assistantSprite.sprite = spriteCollection.walk_Left_TakeVIP.Walk_GoToLeft_TakeVIP04;
                break;
            case 5:
                assistantSprite.sprite = spriteCollection.walk_Left_TakeVIP.Walk_GoToLeft_TakeVIP05;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Three cases, 0 to 2. An index that is valid for the six-frame carrying walks, such as 4,
    /// falls to the warning branch here.
    /// </summary>
    public void WalkLeftTakeWorningBoard(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.walk_Left_TakeWorningBoard.Walk_GoToLeft_TakeWorningBoard00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.walk_Left_TakeWorningBoard.Walk_GoToLeft_TakeWorningBoard01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.walk_Left_TakeWorningBoard.Walk_GoToLeft_TakeWorningBoard02;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Three cases, 0 to 2, reading the left-facing mob frames.
    /// </summary>
    public void WalkLeftTakeMob(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.walk_Left_TakeMob.Walk_GoToLeft_TakeMob00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.walk_Left_TakeMob.Walk_GoToLeft_TakeMob01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.walk_Left_TakeMob.Walk_GoToLeft_TakeMob02;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    #endregion
    #region 面向右的圖片
    /// <summary>
    /// Mirror of WalkLeftNormal for the right-facing frames, with the same range of 0 to 2, so both
    /// directions can be driven by the same frame counter.
    /// </summary>
    public void WalkRightNormal(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.walk_Right_Normal.Walk_GoToRight_Normal00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.walk_Right_Normal.Walk_GoToRight_Normal01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.walk_Right_Normal.Walk_GoToRight_Normal02;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Three cases, 0 to 2, reading the right-facing tired frames.
    /// </summary>
    public void WalkRightTired(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.walk_Right_Tired.Walk_GoToRight_Tired00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.walk_Right_Tired.Walk_GoToRight_Tired01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.walk_Right_Tired.Walk_GoToRight_Tired02;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Three cases, 0 to 2. Out-of-range indices log a warning and keep the current sprite.
    /// </summary>
    public void WalkRightFrightened(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.walk_Right_Frightened.Walk_GoToRight_Frightened00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.walk_Right_Frightened.Walk_GoToRight_Frightened01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.walk_Right_Frightened.Walk_GoToRight_Frightened02;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Six cases, 0 to 5, the same range as WalkLeftTakeWater.
    /// </summary>
    public void WalkRightTakeWater(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.walk_Right_TakeWater.Walk_GoToRight_TakeWater00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.walk_Right_TakeWater.Walk_GoToRight_TakeWater01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.walk_Right_TakeWater.Walk_GoToRight_TakeWater02;
                break;
            case 3:
                assistantSprite.sprite = spriteCollection.walk_Right_TakeWater.Walk_GoToRight_TakeWater03;
                break;
            case 4:
                assistantSprite.sprite = spriteCollection.walk_Right_TakeWater.Walk_GoToRight_TakeWater04;
                break;
            case 5:
                assistantSprite.sprite = spriteCollection.walk_Right_TakeWater.Walk_GoToRight_TakeWater05;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Six cases, 0 to 5, for the right-facing VIP-carrying walk.
    /// </summary>
    public void WalkRightTakeVIP(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.walk_Right_TakeVIP.Walk_GoToRight_TakeVIP00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.walk_Right_TakeVIP.Walk_GoToRight_TakeVIP01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.walk_Right_TakeVIP.Walk_GoToRight_TakeVIP02;
                break;
            case 3:
                assistantSprite.sprite = spriteCollection.walk_Right_TakeVIP.Walk_GoToRight_TakeVIP03;
                break;
            case 4:
                assistantSprite.sprite = spriteCollection.walk_Right_TakeVIP.Walk_GoToRight_TakeVIP04;
                break;
            case 5:
                assistantSprite.sprite = spriteCollection.walk_Right_TakeVIP.Walk_GoToRight_TakeVIP05;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Three cases, 0 to 2, for the right-facing board-carrying walk.
    /// </summary>
    public void WalkRightTakeWorningBoard(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.walk_Right_TakeWorningBoard.Walk_GoToRight_TakeWorningBoard00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.walk_Right_TakeWorningBoard.Walk_GoToRight_TakeWorningBoard01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.walk_Right_TakeWorningBoard.Walk_GoToRight_TakeWorningBoard02;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Three cases, 0 to 2, for the right-facing mob-carrying walk.
    /// </summary>
    public void WalkRightTakeMob(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.walk_Right_TakeMob.Walk_GoToRight_TakeMob00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.walk_Right_TakeMob.Walk_GoToRight_TakeMob01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.walk_Right_TakeMob.Walk_GoToRight_TakeMob02;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    #endregion
    #region 面向上的圖片
    /// <summary>
    /// Only two cases, 0 and 1. A three-step sideways counter reaching 2 here logs a warning and
    /// leaves frame 01 showing.
    /// </summary>
    public void WalkUpNormal(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.walk_Up_Normal.Walk_GoToUp_Normal00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.walk_Up_Normal.Walk_GoToUp_Normal01;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Two cases, 0 and 1, for the upward water-carrying walk.
    /// </summary>
    public void WalkUpTakeWater(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.walk_Up_TakeWater.Walk_GoToUp_TakeWater00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.walk_Up_TakeWater.Walk_GoToUp_TakeWater01;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    #endregion



    #region 面向下的圖片
    /// <summary>
    /// Four cases, 0 to 3. For example, index 3 shows Walk_GoToDown_Normal03 and index 4 logs a
    /// warning.
    /// </summary>
    public void WalkDownNormal(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.walk_Down_Normal.Walk_GoToDown_Normal00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.walk_Down_Normal.Walk_GoToDown_Normal01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.walk_Down_Normal.Walk_GoToDown_Normal02;
                break;
            case 3:
                assistantSprite.sprite = spriteCollection.walk_Down_Normal.Walk_GoToDown_Normal03;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Four cases, 0 to 3, for the downward tired walk.
    /// </summary>
    public void WalkDownTired(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.walk_Down_Tired.Walk_GoToDown_Tired00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.walk_Down_Tired.Walk_GoToDown_Tired01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.walk_Down_Tired.Walk_GoToDown_Tired02;
                break;
            case 3:
                assistantSprite.sprite = spriteCollection.walk_Down_Tired.Walk_GoToDown_Tired03;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Four cases, 0 to 3, for the downward water-carrying walk.
    /// </summary>
    public void WalkDownTakeWater(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.walk_Down_TakeWater.Walk_GoToDown_TakeWater00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.walk_Down_TakeWater.Walk_GoToDown_TakeWater01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.walk_Down_TakeWater.Walk_GoToDown_TakeWater02;
                break;
            case 3:
                assistantSprite.sprite = spriteCollection.walk_Down_TakeWater.Walk_GoToDown_TakeWater03;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Two cases, 0 and 1, although the other downward walks take four, so a shared counter
    /// reaching 2 or 3 logs a warning here.
    /// </summary>
    public void WalkDownFrightened(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.walk_Down_Frightened.Walk_GoToDown_Frightened00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.walk_Down_Frightened.Walk_GoToDown_Frightened01;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    #endregion

    #region 與物件的互動
    /// <summary>
    /// Four cases, 0 to 3, for placing water on the right.
    /// </summary>
    public void PutOnRightWater(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.put_OnRight_Water.Put_OnRight_Water00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.put_OnRight_Water.Put_OnRight_Water01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.put_OnRight_Water.Put_OnRight_Water02;
                break;
            case 3:
                assistantSprite.sprite = spriteCollection.put_OnRight_Water.Put_OnRight_Water03;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Three cases, 0 to 2, for placing the board on the right.
    /// </summary>
    public void PutOnRightWorningBoard(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.put_OnRight_WorningBoard.Put_OnRight_WorningBoard00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.put_OnRight_WorningBoard.Put_OnRight_WorningBoard01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.put_OnRight_WorningBoard.Put_OnRight_WorningBoard02;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Six cases, 0 to 5, for placing the VIP item on the right.
    /// </summary>
    public void PutOnRightVIP(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.put_OnRight_VIP.Put_OnRight_VIP00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.put_OnRight_VIP.Put_OnRight_VIP01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.put_OnRight_VIP.Put_OnRight_VIP02;
                break;
            case 3:
                assistantSprite.sprite = spriteCollection.put_OnRight_VIP.Put_OnRight_VIP03;
                break;
            case 4:
                assistantSprite.sprite = spriteCollection.put_OnRight_VIP.Put_OnRight_VIP04;
                break;
            case 5:
                assistantSprite.sprite = spriteCollection.put_OnRight_VIP.Put_OnRight_VIP05;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }

    
    /// <summary>
    /// Four cases, 0 to 3, mirroring PutOnRightWater for the left side.
    /// </summary>
    public void PutOnLeftWater(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.put_OnLeft_Water.Put_OnLeft_Water00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.put_OnLeft_Water.Put_OnLeft_Water01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.put_OnLeft_Water.Put_OnLeft_Water02;
                break;
            case 3:
                assistantSprite.sprite = spriteCollection.put_OnLeft_Water.Put_OnLeft_Water03;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Three cases, 0 to 2, mirroring PutOnRightWorningBoard.
    /// </summary>
    public void PutOnLeftWorningBoard(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.put_OnLeft_WorningBoard.Put_OnLeft_WorningBoard00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.put_OnLeft_WorningBoard.Put_OnLeft_WorningBoard01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.put_OnLeft_WorningBoard.Put_OnLeft_WorningBoard02;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Six cases, 0 to 5, mirroring PutOnRightVIP.
    /// </summary>
    public void PutOnLeftVIP(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.put_OnLeft_VIP.Put_OnLeft_VIP00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.put_OnLeft_VIP.Put_OnLeft_VIP01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.put_OnLeft_VIP.Put_OnLeft_VIP02;
                break;
            case 3:
                assistantSprite.sprite = spriteCollection.put_OnLeft_VIP.Put_OnLeft_VIP03;
                break;
            case 4:
                assistantSprite.sprite = spriteCollection.put_OnLeft_VIP.Put_OnLeft_VIP04;
                break;
            case 5:
                assistantSprite.sprite = spriteCollection.put_OnLeft_VIP.Put_OnLeft_VIP05;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    #endregion

    #region 站著的動作
    /// <summary>
    /// Ten cases, 0 to 9, the widest range among the frame methods. Index 9 shows Stand_TooTired09
    /// and anything above logs a warning.
    /// </summary>
    public void StandTooTired(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.stand_TooTired.Stand_TooTired00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.stand_TooTired.Stand_TooTired01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.stand_TooTired.Stand_TooTired02;
                break;
            case 3:
                assistantSprite.sprite = spriteCollection.stand_TooTired.Stand_TooTired03;
                break;
            case 4:
                assistantSprite.sprite = spriteCollection.stand_TooTired.Stand_TooTired04;
                break;
            case 5:
                assistantSprite.sprite = spriteCollection.stand_TooTired.Stand_TooTired05;
                break;
            case 6:
                assistantSprite.sprite = spriteCollection.stand_TooTired.Stand_TooTired06;
                break;
            case 7:
                assistantSprite.sprite = spriteCollection.stand_TooTired.Stand_TooTired07;
                break;
            case 8:
                assistantSprite.sprite = spriteCollection.stand_TooTired.Stand_TooTired08;
                break;
            case 9:
                assistantSprite.sprite = spriteCollection.stand_TooTired.Stand_TooTired09;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Six cases, 0 to 5, for the shy standing pose.
    /// </summary>
    public void StandShy(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.stand_Shy.Stand_Shy00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.stand_Shy.Stand_Shy01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.stand_Shy.Stand_Shy02;
                break;
            case 3:
                assistantSprite.sprite = spriteCollection.stand_Shy.Stand_Shy03;
                break;
            case 4:
                assistantSprite.sprite = spriteCollection.stand_Shy.Stand_Shy04;
                break;
            case 5:
                assistantSprite.sprite = spriteCollection.stand_Shy.Stand_Shy05;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    #endregion

    #region 面向左右的圖片
    /// <summary>
    /// Three cases, 0 to 2, like every Flip method, for turning to the right without an item.
    /// </summary>
    public void FlipToRightNormal(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.flip_ToRight_Normal.Flip_ToRight_Normal00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.flip_ToRight_Normal.Flip_ToRight_Normal01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.flip_ToRight_Normal.Flip_ToRight_Normal02;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Three cases, 0 to 2, for turning to the right while carrying water.
    /// </summary>
    public void FlipToRightTakeWater(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.flip_ToRight_TakeWater.Flip_ToRight_TakeWater00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.flip_ToRight_TakeWater.Flip_ToRight_TakeWater01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.flip_ToRight_TakeWater.Flip_ToRight_TakeWater02;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Three cases, 0 to 2, for turning to the right while carrying the VIP item.
    /// </summary>
    public void FlipToRightTakeVIP(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.flip_ToRight_TakeVIP.Flip_ToRight_TakeVIP00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.flip_ToRight_TakeVIP.Flip_ToRight_TakeVIP01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.flip_ToRight_TakeVIP.Flip_ToRight_TakeVIP02;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Three cases, 0 to 2, for turning to the right while tired.
    /// </summary>
    public void FlipToRightTired(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.flip_ToRight_Tired.Flip_ToRight_Tired00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.flip_ToRight_Tired.Flip_ToRight_Tired01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.flip_ToRight_Tired.Flip_ToRight_Tired02;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }

    /// <summary>
    /// Three cases, 0 to 2, for turning to the left without an item.
    /// </summary>
    public void FlipToLeftNormal(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.flip_ToLeft_Normal.Flip_ToLeft_Normal00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.flip_ToLeft_Normal.Flip_ToLeft_Normal01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.flip_ToLeft_Normal.Flip_ToLeft_Normal02;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Three cases, 0 to 2, for turning to the left with water.
    /// </summary>
    public void FlipToLeftTakeWater(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.flip_ToLeft_TakeWater.Flip_ToLeft_TakeWater00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.flip_ToLeft_TakeWater.Flip_ToLeft_TakeWater01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.flip_ToLeft_TakeWater.Flip_ToLeft_TakeWater02;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Three cases, 0 to 2, for turning to the left with the VIP item.
    /// </summary>
    public void FlipToLeftTakeVIP(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.flip_ToLeft_TakeVIP.Flip_ToLeft_TakeVIP00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.flip_ToLeft_TakeVIP.Flip_ToLeft_TakeVIP01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.flip_ToLeft_TakeVIP.Flip_ToLeft_TakeVIP02;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    /// <summary>
    /// Three cases, 0 to 2, for turning to the left while tired.
    /// </summary>
    public void FlipToLeftTired(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.flip_ToLeft_Tired.Flip_ToLeft_Tired00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.flip_ToLeft_Tired.Flip_ToLeft_Tired01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.flip_ToLeft_Tired.Flip_ToLeft_Tired02;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    #endregion

    #region 欺負動作:吃廚餘
    /// <summary>
    /// Nine cases, 0 to 8, reading the bullying frames. Index 8 is the last frame and 9 logs a
    /// warning.
    /// </summary>
    public void BullyingKitchenWaste(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.bullying_KitchenWaste.Bullying_KitchenWaste00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.bullying_KitchenWaste.Bullying_KitchenWaste01;
                break;
            case 2:
                assistantSprite.sprite = spriteCollection.bullying_KitchenWaste.Bullying_KitchenWaste02;
                break;
            case 3:
                assistantSprite.sprite = spriteCollection.bullying_KitchenWaste.Bullying_KitchenWaste03;
                break;
            case 4:
                assistantSprite.sprite = spriteCollection.bullying_KitchenWaste.Bullying_KitchenWaste04;
                break;
            case 5:
                assistantSprite.sprite = spriteCollection.bullying_KitchenWaste.Bullying_KitchenWaste05;
                break;
            case 6:
                assistantSprite.sprite = spriteCollection.bullying_KitchenWaste.Bullying_KitchenWaste06;
                break;
            case 7:
                assistantSprite.sprite = spriteCollection.bullying_KitchenWaste.Bullying_KitchenWaste07;
                break;
            case 8:
                assistantSprite.sprite = spriteCollection.bullying_KitchenWaste.Bullying_KitchenWaste08;
                break;
            default:
                Debug.LogWarning("沒有相對應Index的圖");
                break;
        }
    }
    #endregion
    #region 對話動作
    /// <summary>
    /// Handles only 0 and 1 and has no default branch, so any other index, such as 2, changes
    /// nothing and logs nothing, unlike every other frame method here.
    /// </summary>
    public void AssistantTalkBeforeBullying(int spriteIndex)
    {
        switch (spriteIndex)
        {
            case 0:
                assistantSprite.sprite = spriteCollection.assistant_Talk.Assistant_Talk00;
                break;
            case 1:
                assistantSprite.sprite = spriteCollection.assistant_Talk.Assistant_Talk01;
                break;
        }
    }
    #endregion
    #endregion

    #region 動畫
    #region Set_Trigger
    /// <summary>
    /// The string must match an Animator Controller parameter name exactly. A trigger stays set
    /// until a transition consumes it, so firing it where no Walk transition is reachable leaves it
    /// pending for later.
    /// </summary>
    public void ActionSet_Trigger_Walk()
    {
        assistantAnimator.SetTrigger("Walk");
    }
    /// <summary>
    /// Sets the TooTired trigger. It stays armed until a transition that uses it fires.
    /// </summary>
    public void ActionSet_Trigger_TooTired()
    {
        assistantAnimator.SetTrigger("TooTired");
    }
    /// <summary>
    /// The parameter name here is "Bullying", not "Bully", so the controller's parameter must carry
    /// the longer name.
    /// </summary>
    public void ActionSet_Trigger_Bully()
    {
        assistantAnimator.SetTrigger("Bullying");
    }
    /// <summary>
    /// Sets the Shy trigger, which must exist under that exact name in the controller.
    /// </summary>
    public void ActionSet_Trigger_Shy()
    {
        assistantAnimator.SetTrigger("Shy");
    }
    /// <summary>
    /// Sets the GiveItem trigger. Which item is handed over is carried separately by the TakingItem
    /// integer.
    /// </summary>
    public void ActionSet_Trigger_GiveItem()
    {
        assistantAnimator.SetTrigger("GiveItem");
    }
    /// <summary>
    /// Sets the Talk trigger for the controller.
    /// </summary>
    public void ActionSet_Trigger_Talk()
    {
        assistantAnimator.SetTrigger("Talk");
    }
    #endregion
    #region Set_Bool
    /// <summary>
    /// Unlike a trigger, a bool keeps its value until set again, so OnScreen stays true until a
    /// later call passes false.
    /// </summary>
    public void ActionSet_Bool_OnScreen(bool isDisplay)
    {
        assistantAnimator.SetBool("OnScreen", isDisplay);
    }
    /// <summary>
    /// Frighten keeps the passed value until another call changes it.
    /// </summary>
    public void ActionSet_Bool_Frighten(bool isFrighten)
    {
        assistantAnimator.SetBool("Frighten", isFrighten);
    }
    /// <summary>
    /// Wait persists like the other bools, so pausing and resuming need two calls, true and then
    /// false.
    /// </summary>
    public void ActionSet_Bool_Wait(bool isWait)
    {
        assistantAnimator.SetBool("Wait", isWait);
    }
    #endregion
    #region Set_Int
    /// <summary>
    /// The integer is forwarded unchanged. Which number means which direction is decided by the
    /// controller's transition conditions, not by this class.
    /// </summary>
    public void ActionSet_Int_Facing(int direction)
    {
        assistantAnimator.SetInteger("Facing", direction);
    }
    /// <summary>
    /// The value is passed on with no clamping or range check, so any bounds belong to the caller
    /// or to the controller's conditions.
    /// </summary>
    public void ActionSet_Int_EnergyValue(int value)
    {
        assistantAnimator.SetInteger("EnergyValue", value);
        //傳入精力值的數值
    }
    /// <summary>
    /// Forwarded as is. The item numbering used by callers has to agree with the conditions set on
    /// TakingItem in the controller.
    /// </summary>
    public void ActionSet_Int_TakingItem(int itemIndex)
    {
        assistantAnimator.SetInteger("TakingItem", itemIndex);
        //傳入拿取物品的數值
    }
    #endregion
    #endregion
}
