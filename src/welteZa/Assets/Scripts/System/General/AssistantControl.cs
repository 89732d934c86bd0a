/*
 * Drives one on-screen assistant character in a Unity scene. It moves the character along L-shaped
 * paths, horizontal first and then vertical, and animates it through assistantAnimCTRL and the
 * Animator. AssistantSmartMove splits a trip between vertical zones into chained AssistantMove
 * coroutines, each starting the next through its completion callback, and keeps their handles so
 * StopSmartMoveCoroutine can cancel them. Move speed is recomputed by ChangeSpeed from the energy
 * value, the carried item, SpeedBonus and EventSpeedBonus, and it also toggles the ghost trail.
 * Update re-sorts the sprite by height every frame unless SetLayer turns that off.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class AssistantControl : MonoBehaviour {

    public AssistantSpriteData assistantAnimCTRL;

    /// <summary>
    /// Pool of inactive give-item objects reused by GenerateGiveItem; one is taken from the front
    /// while shown and appended back after 2.1 seconds.
    /// </summary>
    public List<GameObject> waterCupInScene;
    public List<GameObject> waterCupIsUsing;

    /// <summary>
    /// Derived value, overwritten by ChangeSpeed and SetRunSpeed; Animator PlaySpeed is always set
    /// to moveSpeed / 8 alongside it.
    /// </summary>
    public float moveSpeed;

    /// <summary>
    /// Extra factor applied only to the per-step distance in AssistantMove, not to the animation
    /// speed.
    /// </summary>
    public float AdjustSpeed = 0.75f;

    public Transform RightHandTransform;
    public Transform LeftHandTransform;

    #region Variables Section

    public SpriteRenderer assistantSpriteRenderer; //助理的幾個屬性
    public RoleManager roleManager; //助理資訊(角色檔案)
    public Sprite waterSprite;
    public Sprite VIPSprite; //圖片

    #endregion

    #region TestVariable

    public Vector3 testVec;
    /// <summary>
    /// Set false at the start of every AssistantMove and true again by GiveItem and WaitForMission.
    /// </summary>
    private bool isWaiting = true; //等待

    #endregion

    #region Status Section

    /// <summary>
    /// Only read by DetectIsOnTargetPos, which compares against its x and y.
    /// </summary>
    public Vector3 targetPosition; //目標座標(座標檔)
    public bool isInKuso; //廁所狀態
    private bool startWaitKuso; //Check艾沙在不在廁所內
    public int EnergyValue; //助理耐力值
    /// <summary>
    /// The setter only ever lowers speed (to 12 when the value is 6 or less); it never restores 17,
    /// so callers that raise energy must reapply the speed rule themselves, as
    /// SetAssistantState_EnergyValue does.
    /// </summary>
    public int energyValue
    {
        get
        {
            return EnergyValue;
        }
        set
        {
            EnergyValue = value;

            if (EnergyValue <= 6)
            {
                ChangeSpeed(12);
            }
        }
    } //設置器

    /// <summary>
    /// Item code passed to the animator: 0 none, 1 Water, 2 VIP, 3 WorningBoard, 4 Mob, as assigned
    /// in SetAssistantState_Item; code 4 forces the slow speed.
    /// </summary>
    private int takeThing; //拿的什麼
    /// <summary>
    /// Facing code sent to the animator: 0 left, 1 right, 2 up, 3 down, per the comments in
    /// SetFacing.
    /// </summary>
    private int facingDirection;


    public float SpeedBonus;

    #endregion

    #region Movement Section /Action + how to do,SubRoutime,Action

    /// <summary>
    /// Handles of the running move coroutines, kept so StopSmartMoveCoroutine can stop every leg of
    /// a chained trip; each is overwritten whenever a new leg reuses the same slot.
    /// </summary>
    private Coroutine coroutine_Move_PreparePoint;
    private Coroutine coroutine_Move_Act1;
    private Coroutine coroutine_Move_Act2;
    private Coroutine coroutine_Move_Act3;
    private Coroutine coroutine_Move_Act4; //開頭

    #endregion

    #region For Movement Value /Place Collection
    public PositionCollection positionCollection;
    #endregion

    #region Other GameObjects Section
    public GameObject assitantObj; //機車元件父物件
    public GhostSprites ghostSprites;
    #endregion

    #region AssitantMode Section
    public Animator assistandAnimatorController;
    AnimatorStateInfo stateinfo;
    #endregion

    #region Debug Section Variable
    private bool isOnScreem;
    private bool isWalking;
    public bool isMoving;

    /// <summary>
    /// Multiplier set by SetRunSpeed and folded into every later ChangeSpeed result.
    /// </summary>
    public float eventSpeedBonus = 1;
    /// <summary>
    /// While true, Update re-sorts the sprite every frame; SetLayer sets it false to keep a fixed
    /// order.
    /// </summary>
    private bool autoSetLayer = true;
    #endregion

    #region MonoBehavior Action

    public float EventSpeedBonus
    {
        get
        {
            return eventSpeedBonus;
        }
        set
        {
            eventSpeedBonus = value;
        }
    }

    #region Persistent Action

    /// <summary>
    /// Speed rule repeated throughout the class: energy 6 or less, or carrying item code 4, gives
    /// base speed 12, otherwise 17, each then scaled in ChangeSpeed.
    /// </summary>
    public void Start()
    {
        #region declare
        EventSpeedBonus = 1;
        SetFacingDirect(3);
        isInKuso = false;
        assistantAnimCTRL.ActionSet_Int_EnergyValue(100);
        assistantAnimCTRL.ActionSet_Int_TakingItem(takeThing);

        if (EnergyValue <= 6 || takeThing == 4)
        {
            ChangeSpeed(12);
        }
        else
        {
            ChangeSpeed(17);
        }

        assistandAnimatorController.SetFloat("PlaySpeed", moveSpeed / 8);
        #endregion
    }

    /// <summary>
    /// Runs each frame so the sort order follows the character's height as it walks between zones.
    /// </summary>
    public void Update()
    {
        if (autoSetLayer)
        {
            ChangeAssistantSpriteOrder();
        }
    }
    #endregion
    #endregion

    #region Movement Function
    /// <summary>
    /// 助理判斷-助理終點
    /// </summary>
    public bool DetectIsOnTargetPos()
    {
        // Only x and y are compared, so a target with a different z still counts as reached when
        // within 0.1 units in the plane.
        Vector2 a = new Vector2(this.transform.position.x, this.transform.position.y);
        Vector2 b = new Vector2(targetPosition.x, targetPosition.y);

        if (Vector2.Distance(a, b) < 0.1f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 助理移動(終點座標)
    /// </summary>
    public IEnumerator AssistantMove(Vector3 targetPos, Action nextStep)
    {

        #region Breaking Action
        // Only one AssistantMove may run at a time; a second call while moving ends at once
        // without running nextStep, so a callback chain passed to it is dropped.
        if (isMoving)
        {
            // Prevent another script calling move Function
            yield break;
        }

        isMoving = true;
        isWalking = true;

        assistandAnimatorController.SetFloat("PlaySpeed", moveSpeed / 8);
        #endregion
        isWaiting = false;
        assistantAnimCTRL.ActionSet_Bool_Wait(isWaiting);
        // The horizontal leg runs first, then the vertical one, so the path is always L-shaped; a
        // leg shorter than 0.07 units is skipped entirely, including its facing and walk trigger.
        float Distance = Mathf.Abs(targetPos.x - gameObject.transform.position.x);
        if (!isWaiting && Distance > 0.07f)
        {
            //#Location 1 Set Horizontal Facingtrigger <---

            SetFacing(targetPos, MoveDirectionType.Horizontal);

            assistantAnimCTRL.ActionSet_Trigger_Walk(); //Perform Walk action

            // Distance is measured before each step, so the loop ends on the check after the step
            // that brings it within 0.07; MoveTowards never overshoots, so the extra step is
            // harmless.
            while (Distance > 0.07f)
            {
                Distance = Mathf.Abs(targetPos.x - gameObject.transform.position.x);

                // Step length uses the frame's deltaTime while the loop waits 0.05 s per step;
                // with moveSpeed 17, AdjustSpeed 0.75 and deltaTime 0.016 each step covers about
                // 0.204 units.
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(targetPos.x, transform.position.y, transform.position.z), moveSpeed * AdjustSpeed * Time.deltaTime);

                yield return new WaitForSeconds(0.05f);

            }
        }

        // Distance is re-measured on y from the position reached after the horizontal leg.
        Distance = Mathf.Abs(targetPos.y - gameObject.transform.position.y);

        if (!isWaiting && Distance > 0.07f)
        {
            //#Location 2 Set Vertical Facingtrigger <---
            SetFacing(targetPos, MoveDirectionType.Verticle);

            assistantAnimCTRL.ActionSet_Trigger_Walk(); //Perform Walk action

            while (Distance > 0.07f)
            {
                Distance = Mathf.Abs(targetPos.y - gameObject.transform.position.y);

                // Keeps the current x so the vertical leg moves only along y.
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(this.transform.position.x, targetPos.y, transform.position.z), moveSpeed * AdjustSpeed * Time.deltaTime);

                yield return new WaitForSeconds(0.05f);
            }
        }

        #region stayPerform
        isWalking = false;
        // The flags are cleared before nextStep runs, so a callback that starts another
        // AssistantMove is not rejected by the isMoving guard.
        isMoving = false;

        if (nextStep != null)
        {
            nextStep();
        }

        #endregion

    }
    /// <summary>
    /// Set assistant facing
    /// </summary>
    public void SetFacing(Vector3 Target, MoveDirectionType direction)
    {
        // Ties go to down (3) or left (0) because the second check uses less-or-equal; e.g. a
        // target at the same y gives facing 3.
        switch (direction)
        {
            case MoveDirectionType.Verticle:
                if (Target.y - gameObject.transform.position.y > 0)
                {
                    //朝上
                    facingDirection = 2;
                }

                if (Target.y - gameObject.transform.position.y <= 0)
                {
                    //朝下
                    facingDirection = 3;
                }
                break;

            case MoveDirectionType.Horizontal:
                if (Target.x - gameObject.transform.position.x > 0)
                {
                    //朝右
                    facingDirection = 1;
                }

                if (Target.x - gameObject.transform.position.x <= 0)
                {
                    //朝左
                    facingDirection = 0;
                }
                break;
        }
        assistantAnimCTRL.ActionSet_Int_Facing(facingDirection);
    }

    //待機
    public void GoToPreparePoint(PreparePoint target, Action action)
    {
        switch (target)
        {
            case PreparePoint.BottomLeft:
                coroutine_Move_PreparePoint = StartCoroutine(AssistantMove(positionCollection.preparePoints.preparePosition[2], action));
                break;
            case PreparePoint.BottomRight:
                coroutine_Move_PreparePoint = StartCoroutine(AssistantMove(positionCollection.preparePoints.preparePosition[3], action));
                break;
            case PreparePoint.TopLeft:
                coroutine_Move_PreparePoint = StartCoroutine(AssistantMove(positionCollection.preparePoints.preparePosition[0], action));
                break;
            case PreparePoint.TopRight:
                coroutine_Move_PreparePoint = StartCoroutine(AssistantMove(positionCollection.preparePoints.preparePosition[1], action));
                break;
        }
    }
    /// <summary>
    /// 交付物品
    /// </summary>
    public IEnumerator GiveItem(Action NextStep, Action report)
    {
        // Forces facing 0 (left) before the give-item trigger.
        assistantAnimCTRL.ActionSet_Int_Facing(0);


        assistantAnimCTRL.ActionSet_Trigger_GiveItem();
        // Waits one frame so the Animator has processed the trigger before the state info is read;
        // during a transition the next state's length is used, as that is the give-item clip being
        // entered.
        yield return null;
        if (assistandAnimatorController.IsInTransition(0))
        {
            stateinfo = assistandAnimatorController.GetNextAnimatorStateInfo(0);
        }
        else
        {
            stateinfo = assistandAnimatorController.GetCurrentAnimatorStateInfo(0);
        }

        // Holds the coroutine for one full clip length, then puts the assistant in its wait pose
        // before calling NextStep and then report.
        yield return new WaitForSeconds(stateinfo.length);
        isWaiting = true;
        assistantAnimCTRL.ActionSet_Bool_Wait(true);
        if (NextStep != null)
        {
            NextStep();
        }
        if (report != null)
        {
            report();
        }

    }
    /// <summary>
    /// Faces down (3) and sets the wait pose; also called at the end of StopSmartMoveCoroutine.
    /// </summary>
    public void WaitForMission()
    {
        assistantAnimCTRL.ActionSet_Int_Facing(3);
        isWaiting = true;
        assistantAnimCTRL.ActionSet_Bool_Wait(true); //Assistant wait for mission
    }

    /// <summary>
    /// Bands by y only: below 1 is ChairZone, 1 up to 2.7 is InSideZone, 2.7 and above is
    /// OutSideZone; e.g. y 2.7 gives OutSideZone.
    /// </summary>
    public Zone DefineZone(Vector3 pos)
    {
        if (pos.y < 1)
        {
            return Zone.ChairZone;
        }
        else if (pos.y >= 1 && pos.y < 2.7f)
        {
            return Zone.InSideZone;
        }
        else
        {
            return Zone.OutSideZone;
        }
    }

    /// <summary>
    /// Picks the prepare point on the side nearer the assistant within its zone's pair (bottom pair
    /// for ChairZone, top pair for InSideZone); an exact tie goes right when target.x is 0 or more.
    /// For OutSideZone no distance is used, only the side of target.x.
    /// </summary>
    public PreparePoint HorizontalNearTarget(Zone currentZone, Vector3 target)
    {

        switch (currentZone)
        {
            case Zone.ChairZone:
                float leftDistance = Vector3.Distance(transform.position, positionCollection.preparePoints.preparePosition[2]);
                float rightDistance = Vector3.Distance(transform.position, positionCollection.preparePoints.preparePosition[3]);

                if (leftDistance > rightDistance)
                {
                    //Far Left, Near Right
                    return PreparePoint.BottomRight;
                }
                else if (leftDistance == rightDistance)
                {
                    if (target.x >= 0)
                    {
                        return PreparePoint.BottomRight;
                    }
                    else
                    {
                        return PreparePoint.BottomLeft;
                    }
                }
                else
                {
                    return PreparePoint.BottomLeft;
                }

            case Zone.InSideZone:
                float TopLeftDistace = Vector3.Distance(transform.position, positionCollection.preparePoints.preparePosition[0]);
                float TopRightDistance = Vector3.Distance(transform.position, positionCollection.preparePoints.preparePosition[1]);

                if (TopLeftDistace > TopRightDistance)
                {
                    //Far Left, Near Right
                    return PreparePoint.TopRight;
                }
                else if (TopLeftDistace == TopRightDistance)
                {
                    if (target.x >= 0)
                    {
                        return PreparePoint.TopRight;
                    }
                    else
                    {
                        return PreparePoint.TopLeft;
                    }
                }
                else
                {
                    return PreparePoint.TopLeft;
                }
            case Zone.OutSideZone:
                if (target.x >= 0)
                {
                    return PreparePoint.TopRight;
                }
                else
                {
                    return PreparePoint.TopLeft;
                }
            default:
                return PreparePoint.TopLeft;
        }
    }
    /// <summary>
    /// Mirror of HorizontalNearTarget: each branch returns the opposite side, so the farther point
    /// of the pair is chosen, and ties and OutSideZone pick the side opposite target.x.
    /// </summary>
    public PreparePoint HorizontalFarTarget(Zone currentZone, Vector3 target)
    {
        switch (currentZone)
        {
            case Zone.ChairZone:
                float leftDistance = Vector3.Distance(transform.position, positionCollection.preparePoints.preparePosition[2]);
                float rightDistance = Vector3.Distance(transform.position, positionCollection.preparePoints.preparePosition[3]);

                if (leftDistance > rightDistance)
                {
                    //Far Left, Near Right
                    return PreparePoint.BottomLeft;
                }
                else if (leftDistance == rightDistance)
                {
                    if (target.x >= 0)
                    {
                        return PreparePoint.BottomLeft;
                    }
                    else
                    {
                        return PreparePoint.BottomRight;
                    }
                }
                else
                {
                    return PreparePoint.BottomRight;
                }

            case Zone.InSideZone:
                float TopLeftDistace = Vector3.Distance(transform.position, positionCollection.preparePoints.preparePosition[0]);
                float TopRightDistance = Vector3.Distance(transform.position, positionCollection.preparePoints.preparePosition[1]);

                if (TopLeftDistace > TopRightDistance)
                {
                    //Far Left, Near Right
                    return PreparePoint.TopLeft;
                }
                else if (TopLeftDistace == TopRightDistance)
                {
                    if (target.x >= 0)
                    {
                        return PreparePoint.TopLeft;
                    }
                    else
                    {
                        return PreparePoint.TopRight;
                    }
                }
                else
                {
                    return PreparePoint.TopRight;
                }
            case Zone.OutSideZone:
                if (target.x >= 0)
                {
                    return PreparePoint.TopLeft;
                }
                else
                {
                    return PreparePoint.TopRight;
                }
            default:
                return PreparePoint.TopLeft;
        }
    }

    /// <summary>
    /// Keeps the left or right side and swaps top and bottom, giving the point at the other end of
    /// the same side.
    /// </summary>
    public PreparePoint ZoneSwitchTarget(PreparePoint currentPoint)
    {
        switch (currentPoint)
        {
            case PreparePoint.BottomLeft:
                return PreparePoint.TopLeft;
            case PreparePoint.BottomRight:
                return PreparePoint.TopRight;
            case PreparePoint.TopLeft:
                return PreparePoint.BottomLeft;
            case PreparePoint.TopRight:
                return PreparePoint.BottomRight;

            default:
                return PreparePoint.TopLeft;
        }
    }

    /// <summary>
    /// Splits the trip by the zones of the start and end positions. Same-zone trips are one
    /// AssistantMove; others are built as Act callbacks defined last-leg-first and started by the
    /// first leg, each leg's completion starting the next.
    /// </summary>
    public void AssistantSmartMove(Vector3 target, Action NextStep)
    {
        #region Vars

        // Both zones and both prepare points are fixed here from the start position, before any
        // leg runs, so later legs use values taken at the call.
        Zone assistantZone = DefineZone(transform.position); //Location target place zone
        Zone targetZone = DefineZone(target);                //Final Position zone

        //Middle 2 point

        PreparePoint nearPoint = HorizontalNearTarget(assistantZone, target); // Choice prepare point if target zone is different from assistant zone.
        PreparePoint switchPoint = ZoneSwitchTarget(nearPoint);//Change from point to another speed point.

        //Define middle point
        Vector3 middleInside = positionCollection.middlePos.middleInside;
        Vector3 middleOutside = positionCollection.middlePos.middleOutside;

        Action Act1;
        Action Act2;
        Action Act3;
        Action Act4;
        #endregion
        switch (assistantZone)
        {
            case Zone.ChairZone:
                switch (targetZone)
                {
                    case Zone.ChairZone:
                        //Case Same,Move to target.
                        #region Action 1
                        coroutine_Move_Act1 = StartCoroutine(AssistantMove(target, NextStep));
                        #endregion
                        break;

                    // ChairZone to InSideZone: nearer bottom point, open the door through
                    // CookingManager, the top point on that same side, then the target.
                    case Zone.InSideZone:

                        //Case Second Floor,Open Door ,Move to End Position Zone,And Move to target.
                        #region Setup Act
                        Act2 = () =>
                        {
                            coroutine_Move_Act1 = StartCoroutine(AssistantMove(target, NextStep));
                        };

                        Act1 = () =>
                        {
                            CookingManager.instance.In_Door();
                            GoToPreparePoint(switchPoint, Act2);
                        };
                        #endregion

                        #region Action 2
                        GoToPreparePoint(nearPoint, Act1);
                        #endregion
                        break;

                    // ChairZone to OutSideZone: nearer bottom point, its top counterpart,
                    // middleInside, open the door, middleOutside, then the target.
                    case Zone.OutSideZone:
                        //Case Outside,Open Door Move to End Position Zone,Move to middle outside position,Move to target. 
                        #region Setup Act
                        Act4 = () =>
                        {
                            coroutine_Move_Act3 = StartCoroutine(AssistantMove(target, NextStep));
                        };

                        Act3 = () =>
                        {
                            CookingManager.instance.In_Door();
                            coroutine_Move_Act2 = StartCoroutine(AssistantMove(positionCollection.middlePos.middleOutside, Act4));
                        };
                        Act2 = () =>
                        {
                            coroutine_Move_Act1 = StartCoroutine(AssistantMove(positionCollection.middlePos.middleInside, Act3));
                        };

                        Act1 = () =>
                        {
                            GoToPreparePoint(switchPoint, Act2);
                        };
                        #endregion

                        #region Action 3
                        GoToPreparePoint(nearPoint, Act1);
                        #endregion
                        break;
                }
                break;

            case Zone.InSideZone:
                switch (targetZone)
                {
                    // InSideZone to ChairZone: nearer top point, then its bottom counterpart held
                    // in switchPoint, then the target; the value reassigned to nearPoint inside
                    // Act1 is not used by any later leg.
                    case Zone.ChairZone:
                        //Case First Floor,First Floor,Move to End Position Zone,GoTo InSideZone Center,And Move to target.
                        #region Setup Act
                        Act2 = () =>
                        {
                            coroutine_Move_Act2 = StartCoroutine(AssistantMove(target, NextStep));
                        };

                        Act1 = () =>
                        {
                            nearPoint = this.HorizontalNearTarget(assistantZone, target);
                            GoToPreparePoint(switchPoint, Act2);
                        };
                        #endregion

                        #region Action 4
                        GoToPreparePoint(nearPoint, Act1);
                        #endregion
                        break;

                    case Zone.InSideZone:
                        //Case Same,Move to target.
                        #region Action 5
                        coroutine_Move_Act1 = StartCoroutine(AssistantMove(target, NextStep));
                        #endregion
                        break;

                    // InSideZone to OutSideZone goes through middleInside then middleOutside
                    // without calling In_Door.
                    case Zone.OutSideZone:
                        //Case Outside,Move Target zone center,Move to Position middle outside,And Move to target. 
                        #region Setup Act
                        Act2 = () =>
                        {
                            coroutine_Move_Act3 = StartCoroutine(AssistantMove(target, NextStep));
                        };

                        Act1 = () =>
                        {
                            coroutine_Move_Act2 = StartCoroutine(AssistantMove(positionCollection.middlePos.middleOutside, Act2));
                        };
                        #endregion

                        #region Action 6
                        coroutine_Move_Act1 = StartCoroutine(AssistantMove(positionCollection.middlePos.middleInside, Act1));
                        #endregion
                        break;
                }
                break;

            case Zone.OutSideZone:
                switch (targetZone)
                {
                    // OutSideZone to ChairZone: middleOutside, open the door, middleInside, a top
                    // point, its bottom counterpart, then the target. Because assistantZone is
                    // OutSideZone, both the recomputed nearPoint and switchPoint depend only on
                    // the sign of target.x, so they are on the same side.
                    case Zone.ChairZone:
                        //Case First Floor,First Floor,Open Door,Move to position middle outside,Move to zone inside,Move to End Position Zone,And Move to target.
                        #region Setup Act
                        Act4 = () =>
                        {
                            coroutine_Move_Act3 = StartCoroutine(AssistantMove(target, NextStep));
                        };

                        Act3 = () =>
                        {
                            GoToPreparePoint(switchPoint, Act4);
                        };

                        Act2 = () =>
                        {
                            nearPoint = this.HorizontalNearTarget(assistantZone, target);
                            GoToPreparePoint(nearPoint, Act3);
                        };

                        Act1 = () =>
                        {
                            CookingManager.instance.In_Door();

                            coroutine_Move_Act2 = StartCoroutine(AssistantMove(positionCollection.middlePos.middleInside, Act2));
                        };
                        #endregion

                        #region Action 7
                        coroutine_Move_Act1 = StartCoroutine(AssistantMove(positionCollection.middlePos.middleOutside, Act1));
                        #endregion
                        break;

                    // OutSideZone to InSideZone: middleOutside, open the door, middleInside, then
                    // the target.
                    case Zone.InSideZone:
                        //Case First Floor,Open Door,Move to position middle outside,Move to target zone center,And Move to target
                        #region Setup Act
                        Act2 = () =>
                        {
                            coroutine_Move_Act3 = StartCoroutine(AssistantMove(target, NextStep));
                        };

                        Act1 = () =>
                        {
                            CookingManager.instance.In_Door();
                            coroutine_Move_Act2 = StartCoroutine(AssistantMove(positionCollection.middlePos.middleInside, Act2));
                        };
                        #endregion

                        #region Action 8
                        coroutine_Move_Act1 = StartCoroutine(AssistantMove(positionCollection.middlePos.middleOutside, Act1));
                        #endregion
                        break;

                    case Zone.OutSideZone:
                        //Case Outside,Move to target.
                        #region Action 9
                        coroutine_Move_Act1 = StartCoroutine(AssistantMove(target, NextStep));
                        #endregion
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Resolves the prepare point to its stored position using the same index mapping as
    /// GoToPreparePoint and routes there through zone logic rather than in a straight L.
    /// </summary>
    public void AssistantSmartMove(PreparePoint preparePoint, Action NextStep)
    {
        switch (preparePoint)
        {
            case PreparePoint.BottomLeft:
                this.AssistantSmartMove(positionCollection.preparePoints.preparePosition[2], NextStep);
                break;
            case PreparePoint.BottomRight:
                this.AssistantSmartMove(positionCollection.preparePoints.preparePosition[3], NextStep);
                break;
            case PreparePoint.TopLeft:
                this.AssistantSmartMove(positionCollection.preparePoints.preparePosition[0], NextStep);
                break;
            case PreparePoint.TopRight:
                this.AssistantSmartMove(positionCollection.preparePoints.preparePosition[1], NextStep);
                break;
        }
    }
    #endregion

    #region Custom Function

    #region Shared Altar System
    /// <summary>
    /// 改變助理驚嚇
    /// </summary>
    public void ChangeAssistantFrighten(bool isInFrighten)
    {
        assistantAnimCTRL.ActionSet_Bool_Frighten(isInFrighten);
    }
    /// <summary>
    /// 改變助理的Layer
    /// </summary>
    public void ChangeAssistantSpriteOrder()
    {
        if (this.transform.position.y < 1)
        {
            this.assistantSpriteRenderer.sortingOrder = -140; //140   
            this.ghostSprites.ghostSpriteSortingOrder = -141;
        }
        else if (this.transform.position.y >= 0.53f && this.transform.position.y < 2.72f)
        {
            this.assistantSpriteRenderer.sortingOrder = -192; //192
            this.ghostSprites.ghostSpriteSortingOrder = -193;
        }
        else
        {
            this.assistantSpriteRenderer.sortingOrder = -220; //220 
            this.ghostSprites.ghostSpriteSortingOrder = -221;
        }
    }
    /// <summary>
    /// 若助理有拿東西
    /// </summary>
    public void SetAssistantState_Item(AssistantItem itemType)
    {
        switch (itemType)
        {
            case AssistantItem.None:
                takeThing = 0;
                assistantAnimCTRL.ActionSet_Int_TakingItem(takeThing);
                if (EnergyValue <= 6 || takeThing == 4)
                {
                    ChangeSpeed(12);
                }
                else
                {
                    ChangeSpeed(17);
                }
                break;
            case AssistantItem.Water:
                takeThing = 1;
                assistantAnimCTRL.ActionSet_Int_TakingItem(takeThing);
                if (EnergyValue <= 6 || takeThing == 4)
                {
                    ChangeSpeed(12);
                }
                else
                {
                    ChangeSpeed(17);
                }

                break;
            case AssistantItem.VIP:
                takeThing = 2;
                assistantAnimCTRL.ActionSet_Int_TakingItem(takeThing);
                if (EnergyValue <= 6 || takeThing == 4)
                {
                    ChangeSpeed(12);
                }
                else
                {
                    ChangeSpeed(17);
                }

                break;
            case AssistantItem.WorningBoard:
                takeThing = 3;
                assistantAnimCTRL.ActionSet_Int_TakingItem(takeThing);
                if (EnergyValue <= 6 || takeThing == 4)
                {
                    ChangeSpeed(12);
                }
                else
                {
                    ChangeSpeed(17);
                }

                break;

            case AssistantItem.Mob:
                takeThing = 4;
                assistantAnimCTRL.ActionSet_Int_TakingItem(takeThing);
                if (EnergyValue <= 6 || takeThing == 4)
                {
                    ChangeSpeed(12);
                }
                else
                {
                    ChangeSpeed(17);
                }
                break;
        }

    }
    /// <summary>
    /// Assistant Change Energy Value
    /// </summary>
    public void SetAssistantState_EnergyValue(int value)
    {
        this.energyValue += value;
        assistantAnimCTRL.ActionSet_Int_EnergyValue(energyValue);

        if (EnergyValue <= 6 || takeThing == 4)
        {
            ChangeSpeed(12);
        }
        else
        {
            ChangeSpeed(17);
        }
    }
    /// <summary>
    /// Set energt value too zero.
    /// </summary>
    public void SetAssistantState_EnergyValueZero()
    {
        this.energyValue = 0;
        assistantAnimCTRL.ActionSet_Int_EnergyValue(energyValue);
    }
    /// <summary>
    /// 助理：趨弱
    /// </summary>
    public void SetAssistantTrigger_Shy()
    {
        assistantAnimCTRL.ActionSet_Trigger_Shy();
    }

    /// <summary>
    /// Routes to Zone1Center through AssistantSmartMove and only then plays the too-tired trigger
    /// and calls handle.
    /// </summary>
    public void AssistantTiredAction(Action handle)
    {
        Action action = () =>
        {
            assistantAnimCTRL.ActionSet_Trigger_TooTired();
            if (handle != null)
            {
                handle();
            }
        };
        AssistantSmartMove(positionCollection.middlePos.Zone1Center, action);
    }

    public void BullyAssistant()
    {
        assistantAnimCTRL.ActionSet_Trigger_Bully();
    }
    /// <summary>
    /// 助理資訊紀錄
    /// </summary>
    public int GetAssistantEnergyValue()
    {
        return energyValue;
    }

    //速度轉換
    public void ChangeSpeed(float value)
    {
        // A SpeedBonus of 0 makes moveSpeed 0, and AssistantMove then makes no progress.
        value *= SpeedBonus;
        moveSpeed = value;
        moveSpeed = EventSpeedBonus * moveSpeed;
        assistandAnimatorController.SetFloat("PlaySpeed", moveSpeed / 8);
        if (moveSpeed > 20)
        {
            this.ghostSprites.enabled = true;
            this.ghostSprites.TrailSize = 5;
            this.ghostSprites.spacing = 3;
        }
        else
        {
            DestroyAssistantGhost();
            this.ghostSprites.enabled = false;
        }
    }

    public void DestroyAssistantGhost()
    {
        // Finds every active object in the scene tagged GhostSprite, not only ones spawned for
        // this assistant.
        GameObject[] ghostArray = GameObject.FindGameObjectsWithTag("GhostSprite");
        if (ghostArray.Length != 0)
        {
            for (int i = 0; i < ghostArray.Length; i++)
            {
                Destroy(ghostArray[i]);
            }
        }
    }

    /// <summary>
    /// Stops every stored leg so no pending callback chain can continue, then clears isMoving by
    /// hand because a stopped AssistantMove never reaches its own reset, and ends in the wait pose
    /// facing down.
    /// </summary>
    public void StopSmartMoveCoroutine()
    {
        if (coroutine_Move_Act4 != null)
        {
            StopCoroutine(this.coroutine_Move_Act4);
        }
        if (coroutine_Move_Act3 != null)
        {
            StopCoroutine(this.coroutine_Move_Act3);
        }
        if (coroutine_Move_Act2 != null)
        {
            StopCoroutine(this.coroutine_Move_Act2);
        }
        if (coroutine_Move_Act1 != null)
        {
            StopCoroutine(this.coroutine_Move_Act1);
        }
        if (coroutine_Move_PreparePoint != null)
        {
            StopCoroutine(this.coroutine_Move_PreparePoint);
        }

        isMoving = false;
        this.WaitForMission();
    }

    /// <summary>
    /// 產生助理的給予物件
    /// </summary>
    /// <param name="pos">位置</param>
    public IEnumerator GenerateGiveItem(Vector3 pos, GameObject item, AssistantItem obj)
    {
        ///藥水杯決定區
        if (waterCupInScene.Count == 0)
        {
            GameObject waterCup = GameObject.Instantiate(item, new Vector3(0, 20, 0), Quaternion.identity);
            waterCup.SetActive(false);
            waterCupInScene.Add(waterCup);
        }
        GameObject currentWaterCup = waterCupInScene[0];
        // Only Water and VIP change the sprite; other item types keep whatever sprite the pooled
        // object last had.
        switch (obj)
        {
            case AssistantItem.Water:
                currentWaterCup.GetComponent<SpriteRenderer>().sprite = this.waterSprite;
                break;
            case AssistantItem.VIP:
                currentWaterCup.GetComponent<SpriteRenderer>().sprite = this.VIPSprite;
                break;
        }
        // Removed from the pool while visible so a second call during the 2.1 seconds takes or
        // creates a different object.
        waterCupInScene.RemoveAt(0);
        currentWaterCup.SetActive(true);
        currentWaterCup.transform.position = pos + new Vector3(0, 0.5f, 0);
        // The height test uses the raised position; e.g. pos.y 1.6 becomes 2.1, which is above 2,
        // so sorting order -250 is used, otherwise -145.
        if ((pos + new Vector3(0, 0.5f, 0)).y > 2f)
        {
            currentWaterCup.GetComponent<SpriteRenderer>().sortingOrder = -250;
        }
        else
        {
            switch (obj)
            {
                case AssistantItem.Water:
                    currentWaterCup.GetComponent<SpriteRenderer>().sprite = this.waterSprite;
                    break;
                case AssistantItem.VIP:
                    currentWaterCup.GetComponent<SpriteRenderer>().sprite = this.VIPSprite;
                    break;
            }
            currentWaterCup.GetComponent<SpriteRenderer>().sortingOrder = -145;
        }

        yield return new WaitForSeconds(2.1f);
        currentWaterCup.SetActive(false);
        waterCupInScene.Add(currentWaterCup);
    }

    /// <summary>
    /// Sets isInKuso, the frightened pose and base speed 22, then walks to a zone center and from
    /// there to the prepare point on the far side. farPoint is chosen from the current position at
    /// the call, with that position also serving as the tie-break target.
    /// </summary>
    public void KusoStart()
    {
        Zone assistantZone = this.DefineZone(transform.position);
        PreparePoint farPoint = HorizontalFarTarget(assistantZone, transform.position);

        isInKuso = true; //在廁所內

        //助理的衝啦
        assistantAnimCTRL.ActionSet_Bool_Frighten(true);
        ChangeSpeed(22);

        Action act2 = () =>     //action最後一步 Assistant move to final action point
        {
            assistantAnimCTRL.ActionSet_Bool_Wait(true);
        };

        // Runs after the center is reached: faces down, moves straight to the far prepare point,
        // then act2 sets the wait pose.
        Action act1 = () =>     //Goto ListenPoint(趨弱趴下的聽踭查看點)
        {
            assistantAnimCTRL.ActionSet_Int_Facing(3);
            this.GoToPreparePoint(farPoint, act2);
        };

        switch (assistantZone)
        {
            #region Move action
            case Zone.ChairZone:
                assistantAnimCTRL.ActionSet_Bool_Wait(false);
                assistantAnimCTRL.ActionSet_Bool_Frighten(true);
                assistantAnimCTRL.ActionSet_Trigger_Walk(); //Movement's activate
                // ChairZone uses Zone1Center; the other two zones both use Zone2Center.
                this.AssistantSmartMove(positionCollection.middlePos.Zone1Center, act1);
                break;

            case Zone.InSideZone:
                assistantAnimCTRL.ActionSet_Bool_Wait(false);
                assistantAnimCTRL.ActionSet_Bool_Frighten(true);
                assistantAnimCTRL.ActionSet_Trigger_Walk();
                this.AssistantSmartMove(positionCollection.middlePos.Zone2Center, act1);
                break;

            case Zone.OutSideZone:
                assistantAnimCTRL.ActionSet_Bool_Wait(false);
                assistantAnimCTRL.ActionSet_Bool_Frighten(true);
                assistantAnimCTRL.ActionSet_Trigger_Walk();
                this.AssistantSmartMove(positionCollection.middlePos.Zone2Center, act1);
                break;
                #endregion
        }
    }

    /// <summary>
    /// 等待Assistantu回到廁所判定
    /// </summary>
    public IEnumerator WaitForKuso(int waitTime)
    {
        for (int i = 0; i < 180; i++)
        {
            if (isInKuso == true)
            {
                startWaitKuso = true;
                yield return new WaitForSeconds(1);
            }
            else
            {
                startWaitKuso = false;
                break;
            }

        }
    }

    /// <summary>
    /// Clears the flag and reapplies the normal speed rule, undoing the base 22 set by KusoStart.
    /// </summary>
    public void KusoEnd()
    {
        isInKuso = false;

        if (EnergyValue <= 6 || takeThing == 4)
        {
            ChangeSpeed(12);
        }
        else
        {
            ChangeSpeed(17);
        }
    }
    /// <summary>
    /// 助理等待
    /// </summary>
    public void AssistantWait(float time, Action nextStep)
    {
        StartCoroutine(AssistantStartWait(time, nextStep));
    }

    private IEnumerator AssistantStartWait(float time, Action action)
    {
        yield return StartCoroutine(WaitForTimePass(time));
        if (action != null)
            action();
    }
    #endregion

    private IEnumerator WaitForTimePass(float time)
    {
        yield return new WaitForSeconds(time);
    }

    /// <summary>
    /// Sets the facing code directly (0 left, 1 right, 2 up, 3 down) without moving.
    /// </summary>
    public void SetFacingDirect(int num)
    {
        this.facingDirection = num;
        assistantAnimCTRL.ActionSet_Int_Facing(facingDirection);
    }

    public void SetAssistantStandAnim(bool bo)
    {
        assistantAnimCTRL.ActionSet_Bool_Wait(bo);
    }

    public void SetAssistantTalk()
    {
        assistantAnimCTRL.ActionSet_Trigger_Talk();
    }

    public void SetTakeItem()
    { }

    /// <summary>
    /// With autoSort false, Update stops re-sorting and the given order is applied, with the ghost
    /// trail one below; with autoSort true the order argument is ignored and Update resumes on the
    /// next frame.
    /// </summary>
    public void SetLayer(int sortingLayer, bool autoSort)
    {
        autoSetLayer = autoSort;
        if (autoSort == false)
        {
            assistantSpriteRenderer.sortingOrder = sortingLayer;
            ghostSprites.ghostSpriteSortingOrder = sortingLayer - 1;
        }
    }

    public void SetTrigger_Walk()
    {
        assistantAnimCTRL.ActionSet_Trigger_Walk();
    }

    /// <summary>
    /// Multiplies the current moveSpeed by rate directly and stores rate so later ChangeSpeed calls
    /// apply it too; e.g. moveSpeed 17 with rate 1.5 gives 25.5 and PlaySpeed 3.1875. Ghost trail
    /// state is not changed here.
    /// </summary>
    public void SetRunSpeed(float rate)
    {
        EventSpeedBonus = rate;
        moveSpeed = EventSpeedBonus * moveSpeed;
        assistandAnimatorController.SetFloat("PlaySpeed", moveSpeed / 8);
    }
    #endregion


    /// <summary>
    /// 
    /// 定義瞬間的位置
    /// 
    /// </summary>
    [Serializable]
    public struct PositionCollection
    {
        /// <summary>
        /// Waypoints on the routes between zones: middleInside and middleOutside are crossed when
        /// entering or leaving OutSideZone, and Zone1Center and Zone2Center are targets for the
        /// tired and KusoStart routes.
        /// </summary>
        [Serializable]
        public struct MiddlePosition
        {
            public Vector3 middleInside;
            public Vector3 middleOutside;

            public Vector3 Zone1Center;
            public Vector3 Zone2Center;
        }

        /// <summary>
        /// preparePosition is indexed as 0 TopLeft, 1 TopRight, 2 BottomLeft, 3 BottomRight
        /// wherever it is read in this class.
        /// </summary>
        [Serializable]
        public struct PreparePoints
        {
            public Vector3[] preparePosition;
        }

        public PreparePoints preparePoints;
        public MiddlePosition middlePos;
    }
}
