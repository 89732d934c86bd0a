/*
 * Builds the row of assistant cards. Start asks the server for the assistant list, instantiates
 * one prefab per assistant from Resources, spaces them along x under TargetLayer and hooks up each
 * card's events. The static No property is the index of the centred card; Button_Left and
 * Button_Right change it with wraparound and slide TargetLayer so that card lands at x 0.
 * UpdateAssistant and Send_EqAssistant_Event both fan out to every card's InfoUp, and the second
 * is fed by any card's successful activation.
 */
using Assets.Resource.Common.Script.DataAccess.BearClient;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 此為管理多個小幫手資訊集合
/// </summary>
public class AssistantManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened manager is the one reachable here.
    /// </summary>
    public static AssistantManager instance;

    [Header("元件設定")]
    public Component component;
    [Header("數值設定")]
    public Setting setting;

    private static int _No; //這次更改資訊所指向編號(負責呼叫對應編號資料用的)

    public int TestNum; //切換測試用

    private List<AssistantInfo> AssistantCtrl = new List<AssistantInfo>();

    public static int AssistantCount = 0; //小幫手資料數

    /// <summary>
    /// 負責管理小幫手切換編號資訊
    /// </summary>
    public static int No
    {
        get 
            { return _No; }
        set{
            _No = value;
            // Example with AssistantCount 3: assigning 3 wraps to 0 and assigning -1 wraps to 2;
            // with no assistants, 0 stays 0.
            if (_No > AssistantCount- 1 )
                _No = 0;
            else if (_No < 0)
                _No = AssistantCount- 1;
        } 
    }


    [System.Serializable]
    public class Component
    {
        public GameObject TargetLayer;
    }
    [System.Serializable]
    public class Setting
    {
        [Tooltip("物件間隔設定")]
        public float Spacing; //每個物件之間的間隔
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        //找出資料庫中有幾筆小幫手資料
        //找出自己的資料
        var request = new GetAssistantDataRequest();

        var response = BearClient.POST<GetAssistantDataRequest, GetAssistantDataResponse>(request);
        // Must be set before No = 0 and the loop, because the No setter wraps against it.
        AssistantCount = response.AssistantList.Count;

        //抓出小幫手資料並生成 更改對應ID後放在編號中空出位置
        No = 0;
        for(int i=0;i< AssistantCount; i++)
        {
           
        // The prefab name comes from the server's AssistantID; Resources.Load returns null when no
        // prefab has that name.
        string path = "LevelMap/Prefab/" + "Info_Assistant_" + response.AssistantList[i].AssistantID; //找到編號對應的字串
            GameObject tempPrefab = Resources.Load<GameObject>(path); //找到編號對應物件
            GameObject fusionObj = Object.Instantiate(tempPrefab); //把物件生成
            fusionObj.transform.SetParent(component.TargetLayer.transform); //上UI層  

            //調整位置
            fusionObj.transform.localPosition = new Vector3(i*setting.Spacing, 0, 0);
            fusionObj.transform.localScale = new Vector3(2, 2, 1);

            //取出物件上的正式編號提供給管理器統整編號(使第一號永遠在畫面中間 編號與對應物件存入集合)
            AssistantInfo script = fusionObj.GetComponent<AssistantInfo>();//取出編號
            script.Send_EqAssistant += Get_EqAssistan; //接受卡牌介面指定更換小幫手資訊
            Send_EqAssistant_Event += script.InfoUp;
            // Assigned before the card's Start runs, so its first InfoUp uses this ID.
            script.component.AssistantID = response.AssistantList[i].AssistantID;
            AssistantCtrl.Add(script);
            UpdateAssistant += fusionObj.GetComponent<AssistantInfo>().InfoUp;
        }

        component.TargetLayer.transform.localPosition = Vector3.zero; //一開始先讓目標物件居中
    }
    //主動呼叫小幫手更新
    public void AskAssistantUpdate()
    {
        if (UpdateAssistant != null)
        {
            UpdateAssistant(this, System.EventArgs.Empty);
        }
    }

    public void InfoOpen(GameObject Target)
    {
        UIManager.instance.UI_Open(Target);

        //確認打開狀態才會先同步小幫手資訊
        AskAssistantUpdate();
        // Cards refresh first, and Delay opens each of them 0.1 seconds later.
        StartCoroutine(Delay());

    }

    public void Button_Left()
    {
        No-=1;
        Vector3 TargetPos = component.TargetLayer.transform.localPosition;
        // Example: Spacing 400 and No 2 put the layer at -800, bringing card 2, which sits at 800,
        // to x 0; wrapping back to 0 returns the layer to 0.
        TargetPos.x = setting.Spacing * -No;
        System.Action CallBack = delegate
        {

        };
        Item.MoveItem(this, component.TargetLayer, TargetPos, CallBack);
    }
    public void Button_Right()
    {
        No+=1;
        Vector3 TargetPos = component.TargetLayer.transform.localPosition;
        TargetPos.x = setting.Spacing*-No;
        System.Action CallBack = delegate
        {

        };
        Item.MoveItem(this, component.TargetLayer, TargetPos, CallBack);
    }

    public IEnumerator Delay() //讓資訊慢點亮起 另外寫個方法比較正常 看世界是否能套用協同
    {
        yield return new WaitForSeconds(0.1f);
        foreach (AssistantInfo temp in AssistantCtrl) {
             temp.OpenInfo();
        }
    }

    public event System.EventHandler UpdateAssistant; //事件指示小幫手資料刷新更新

    public event System.EventHandler Send_EqAssistant_Event; //事件指引告知小幫手專用ID ID會依照編號更改

    public void Get_EqAssistan(object sender, System.EventArgs e)
    {
        if (Send_EqAssistant_Event != null)
        {
            // Forwards the original sender, which is the card that was activated.
            Send_EqAssistant_Event(sender, e);
        }

    }

}
