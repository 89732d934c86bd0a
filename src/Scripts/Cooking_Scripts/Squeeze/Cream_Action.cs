/*
 * Runs a cream-squeezing step over a list of cream points. For each point it spawns a paw child,
 * hooks that point's CreamSelf OnFinish callback, and counts the point toward MaxAction. On mouse
 * down, a raycast at the cursor finds a point tagged "SqueezeCheckPoint", but only when Num equals
 * CookingManager.KitchenNum. It then presses that point's CreamSelf, plays the sound and moves the
 * tool animator there; the first press hides every other unfinished point. Mouse up releases the
 * point under the cursor and stops the animation. Each OnFinish marks its point done, raises
 * CurrentAction, shows the unfinished points again and, once all are done, sets
 * IsFoodChangeNextStep.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Cream_Action : Food_Action
{
    #region Serialize Field

    /// <summary>
    /// 所有擠美乃滋的位置
    /// </summary>
    [SerializeField]
    List<GameObject> allCreamPointList;

   //是否正在做
    bool Making = false;

    /// <summary>
    /// 擠醬的工具
    /// </summary>
    [Header("[擠醬的工具]")]
    public GameObject SqueezeToolObj;

    [Header("[熊掌預製物]")]
    public GameObject BearPawPrefab;

    #endregion
    #region Private Method

    /// <summary>
    /// 紀錄擠醬點是否完成
    /// </summary>
    Dictionary<GameObject, bool> SequenceCreamPointDictionary = new Dictionary<GameObject, bool>();

    void Start()
    {
        ActionType_ForTutorial = ActionType_Tutorial.ActionType_Cream;
        // One OnFinish per point is needed to finish, so three points give MaxAction 3.
        MaxAction = allCreamPointList.Count;

        

        foreach (var item in allCreamPointList)
        {
            // Dictionary.Add throws if the same GameObject is listed twice, so each point must
            // appear once.
            SequenceCreamPointDictionary.Add(item, false);
           var  bearPawObj= Instantiate(BearPawPrefab, item.transform.position, Quaternion.identity);
            // Parenting the paw to the point makes it move and hide along with that point.
            bearPawObj.transform.parent = item.transform;
            bearPawObj.transform.localScale = item.transform.localScale;

            // The GameObject handed to OnFinish is used as the dictionary key, so it has to be
            // this list entry for the point to count.
            item.transform.GetComponentInChildren<CreamSelf>().OnFinish += OnFinish;
            item.transform.GetComponentInChildren<CreamSelf>().BearPawObj= bearPawObj;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // A zero direction makes the cast test only the spot under the cursor.
            var raycastHit= Physics2D.Raycast(
                (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition),
                Vector2.zero);

            if (raycastHit.collider != null
                && raycastHit.collider.gameObject.tag == "SqueezeCheckPoint"
                && Num == CookingManager.KitchenNum)
            {
                // GetComponentInChildren searches the hit object itself first, then its children.
                raycastHit.collider.gameObject.transform.GetComponentInChildren<CreamSelf>().Press();

              

                //播放音效
                SoundPlayer.PlaySFX(this.SoundEffectClip, this.transform);

                if (SqueezeToolObj != null
                    && SqueezeToolObj.GetComponent<Animator>() != null)
                {

                    //點到碰撞器的位置
                    SqueezeToolObj.transform.position = raycastHit.collider.gameObject.transform.position;
                    //播放擠的動畫
                    SqueezeToolObj.GetComponent<Animator>().SetBool("isMaking", true);
                    
                }

                // Making stays true until OnFinish runs, so only the first pressed point decides
                // which points are hidden.
                if (!Making)
                {
                    SetCreamPoint(raycastHit.collider.gameObject);
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // The cast is repeated at the release spot and has no kitchen check. If the cursor has
            // moved off the point, Release is not sent, though the animation below still stops.
            var raycastHit = Physics2D.Raycast(
                (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition),
                Vector2.zero);

            if (raycastHit.collider != null 
                && raycastHit.collider.gameObject.tag == "SqueezeCheckPoint")
            {
                raycastHit.collider.gameObject.transform.GetComponentInChildren<CreamSelf>().Release();

                //播放音效
                SoundPlayer.PlaySFX(this.SoundEffectClip, this.transform, true);
            }

            if (SqueezeToolObj != null
                && SqueezeToolObj.GetComponent<Animator>() != null)
            {
                //停止播放擠的動畫
                SqueezeToolObj.GetComponent<Animator>().SetBool("isMaking", false);
            }
        }
    }

    /// <summary>
    /// 設置擠美乃滋的點
    /// </summary>
    private void SetCreamPoint(GameObject dicObj)
    {
        //正在做中
        Making = true;



        foreach (var item in allCreamPointList)
        {
            if (item!=dicObj&&!SequenceCreamPointDictionary[item])
            {
                item.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 設置未完成擠醬的點
    /// </summary>
    private void SetNotFinishCreamPoint()
    {
        foreach (var item in allCreamPointList)
        {
            if (!SequenceCreamPointDictionary[item])
            {
                item.SetActive(true);
            }
        }
    }

    private void OnFinish(GameObject creamself)
    {
        //沒在做
        Making = false;

        // The finished point is marked before the completion check below, so the last point counts
        // toward it.
        SequenceCreamPointDictionary[creamself] = true;
        CurrentAction += 1;

        //是否完成點點繪畫
        if (CheckUserFinishCreamPointComplete())
        {
            SendActionFinish();
        }
        // This runs after completion too; with every point finished it activates nothing.
        SetNotFinishCreamPoint();
    }

    private bool CheckUserFinishCreamPointComplete()
    {
        // Counts the finished entries; for example, 2 finished out of 3 returns false.
        var finishCreamPointDictionary = SequenceCreamPointDictionary.Where(t => t.Value.Equals(true));

        if (finishCreamPointDictionary.Count() == SequenceCreamPointDictionary.Count)
        {
            return true;
        }
        return false;
    }

    private void SendActionProcess(float currentAction, float maxAction)
    {
        FoodActionChangeEventArgs e = new FoodActionChangeEventArgs();
        e.MaxAction = maxAction;
        e.CurrentAction = currentAction;

        updatestatus(e);
    }

    private void SendActionFinish()
    {
        IsFoodChangeNextStep = true;
    }

    #endregion

    public override void SettingActionStatusType()
    {
    }
    
}
