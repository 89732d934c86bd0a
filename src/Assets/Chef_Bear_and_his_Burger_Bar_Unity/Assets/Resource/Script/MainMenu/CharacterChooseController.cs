/*
 * Drives the new-player setup screen: entering and confirming a nickname, paging through
 * selectable characters, and creating the account. A typed name is length-checked and confirmed in
 * a check panel, and confirming it unlocks the character chooser. The arrow buttons call
 * ChangeCurrentIndex, whose property setter refreshes the OK button and the shown character.
 * EndCreateAccount sends the chosen character, the confirmed nickname and a starting ingredient
 * set in one blocking CreateRole call. It then stores the returned nickname and hashtag in
 * PlayerData and moves to MainMenu through the Loading scene.
 */
using System.Collections.Generic;
#pragma warning disable 0660 // 類型定義了 == 或 != 警告中運算子的 warning
#pragma warning disable 0661 // GetHashCode 警告的 warning

using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.Resource.Common.Script.DataAccess.BearClient;
using UnityEngine.UI;

public class CharacterChooseController : MonoBehaviour
{
    #region Public
    public string userName = string.Empty;//玩家名稱
    public GameObject loginPanel = null;
    public GameObject namePanel= null;//輸入玩家名稱框       
    public GameObject checkPanel = null;//確認玩家名稱
    public GameObject choosePanel = null;//挑選玩家框
    public GameObject checkChoosePanel = null;//確認挑選人員畫面
    public GameObject loginFailedText = null;//驗證登入失敗
    public Button ChooseButton = null;//選擇角色按鈕


    //玩家可選人物類別   
    [Serializable]
    public struct PlayerCharacterType
    {
        public int CharacterID;//角色Id
        public Sprite CharacterSprite;//顯示Icon
        public Sprite CharacterLogo;//顯示Logo        
        public string CharacterName;//角色名稱
        public string Personality;//性格
        public string Hobby;//嗜好
        public string EquipThing;//可裝備東西
    }
    /// <summary>
    /// Indexed by CurrentCharacterIndex together with chooseCharacterItems.characters, so both
    /// arrays need an entry at every index ChangeCurrentIndex can reach.
    /// </summary>
    public PlayerCharacterType[] characters = null;

    //角色輸入 玩家名稱數據
    [Serializable]
    public struct InputPlayerNameItems
    {
        public Text name_TypeByUser;//玩家輸入的名稱
        public Text name_ShowByCheck;//確認框出的玩家名稱
        public Button button_EndType;//輸入玩家名稱完畢
        public Button button_CheckYes;//確認是玩家名稱
        public Button button_CheckNo;//否認玩家名稱
    }
    public InputPlayerNameItems inputPlayerNameItems;

    //角色選擇相關變數
    [Serializable]
    public struct ChooseCharacterItems
    {
        public int PlayerID;
        public GameObject[] characters;//角色群
        public GameObject leftButton;//上個人物按鈕
        public GameObject rightButton;//下個人物按鈕
        public Text Text_PlayerName;//角色名稱
        public Text Text_PlayerPersonality;//角色個性
        public Text Text_PlayerHobby;//角色習慣
        public Text Text_PlayerEquip;//角色裝備
        public Image Image_PlayerIcon;//角色ICON
    }
    public ChooseCharacterItems chooseCharacterItems;

    //角色目前的索引
    private int currentCharacterIndex;

    public InputField UI_InputField;//玩家名稱輸入框

    #endregion

    #region Public Property

    public int CurrentCharacterIndex
    {
        set
        {
            currentCharacterIndex = value;
            // Indexes 2 and 3 cannot be chosen: the button is disabled and its first child's Text
            // shows "準備中". Every other index re-enables the button and shows "OK".
            if (currentCharacterIndex == 3 || currentCharacterIndex == 2)
            {
                ChooseButton.interactable = false;
                ChooseButton.gameObject.transform.GetChild(0).GetComponent<Text>().text = "準備中";
            }
            else
            {
                ChooseButton.interactable = true;
                ChooseButton.gameObject.transform.GetChild(0).GetComponent<Text>().text = "OK";
            }

            SetInfoToLayout();
        }
        get
        {
            return currentCharacterIndex;
        }
    }
    #endregion

    #region Public
    // Use this for initialization
    public void Start()
    {
        CurrentCharacterIndex = 0;
        // The setter call above already ran SetInfoToLayout, so this repeats the same refresh.
        SetInfoToLayout();
    }
    //關掉登入短信框
    public void TurnOffLoginPanel()
    {
        loginPanel.SetActive(false);
    }

    //開啟輸入玩家名稱框
    public void TurnOnNamePanel()
    {
        namePanel.SetActive(true);
    }

    //開啟確認畫面
    public void TurnOnCheckChoose()
    {
        checkChoosePanel.SetActive(true);
    }

    //關閉確認狀態
    public void TurnOffCheckChoose()
    {
        checkChoosePanel.SetActive(false);
    }

    public void TurnOnLoginFailedText()
    {
        loginFailedText.SetActive(true);
        // Invoke finds the method by name, so renaming TurnOffLoginFailedText would stop the text
        // from hiding after 1.5 seconds.
        Invoke("TurnOffLoginFailedText", 1.5f);
    }

    private void TurnOffLoginFailedText()
    {
        loginFailedText.SetActive(false);
    }
    //檢查輸入的玩家名稱
    public void CheckEnterName()
    {
        // Passed to HintFrame.InstantiateFrame; when invoked, it clears the input field.
        Action inputEndText = delegate ()
        {
            UI_InputField.text = string.Empty;
        };
        //要判斷輸入的要稀有字元和沒有輸入的文字
        if (inputPlayerNameItems.name_TypeByUser.text.Equals(string.Empty) == false)
        {

            // The emptiness test reads the displayed Text, while this length test reads
            // UI_InputField.text. A count above 16 from ToolFunction.CountText shows a hint and
            // stops, so exactly 16 passes.
            if (ToolFunction.CountText(UI_InputField.text) > 16)
            {
                HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Alert", "TM_TextLengthHint", null, inputEndText);
                return;
            }
            checkPanel.SetActive(true);
            // SendAssistantInfo later sends this copied text as the nickname, not userName.
            inputPlayerNameItems.name_ShowByCheck.text = inputPlayerNameItems.name_TypeByUser.text;
        }

    }
    //確認輸入名稱為正確
    public void CheckUseName()
    {
        userName = inputPlayerNameItems.name_TypeByUser.text;
        checkPanel.SetActive(false);
        namePanel.SetActive(false);
        choosePanel.SetActive(true);
        chooseCharacterItems.rightButton.SetActive(true);
        chooseCharacterItems.leftButton.SetActive(true);
    }
    //否認輸入名稱為不正確
    public void CheckDeniedName()
    {
        // Clearing the displayed Text makes CheckEnterName ignore presses until the Text holds
        // content again.
        inputPlayerNameItems.name_TypeByUser.text = null;
        checkPanel.SetActive(false);
    }
    //得到角色的資料,並且加入SQL
    public void GetCharacterData()
    {

    }
    //將ChooseReadyItems角色的資料設定上去
    public void SetInfoToLayout()
    {
        // Every character object is hidden first so that only the one at CurrentCharacterIndex
        // stays visible. Name, personality and logo are then filled from the same index.
        for (int i = 0; i < chooseCharacterItems.characters.Length; i++)
        {
            chooseCharacterItems.characters[i].SetActive(false);
        }
        chooseCharacterItems.characters[CurrentCharacterIndex].SetActive(true);
        chooseCharacterItems.Text_PlayerName.text = characters[CurrentCharacterIndex].CharacterName;
        chooseCharacterItems.Text_PlayerPersonality.text = characters[CurrentCharacterIndex].Personality;
        chooseCharacterItems.Image_PlayerIcon.sprite = characters[CurrentCharacterIndex].CharacterLogo;
    }
    //改變角色的索引
    public void ChangeCurrentIndex(int addNum)
    {
        int tempCurrentIndex = CurrentCharacterIndex + addNum;

        // Snaps to the other end rather than taking a remainder. With 4 characters, 3 + 1 gives 0
        // and 0 − 1 gives 3, but 3 + 2 also gives 0.
        if (tempCurrentIndex >= characters.Length)
        {
            tempCurrentIndex = 0;
        }
        else if (tempCurrentIndex < 0)
        {
            tempCurrentIndex = characters.Length - 1;
        }

        // Assigning through the property runs the button and layout refresh.
        CurrentCharacterIndex = tempCurrentIndex;
    }
    //結束創建帳號
    public void EndCreateAccount()
    {
        // StartCoroutine runs SendAssistantInfo up to its yield at once. The blocking CreateRole
        // POST and the PlayerData updates therefore finish before the scene load below is
        // requested.
        StartCoroutine(SendAssistantInfo());

        Loading.NextScene = "MainMenu";
        SceneManager.LoadScene("Loading");
    }

    //傳送助手資訊
    public IEnumerator SendAssistantInfo()
    {
        // =====角色相關資料=====
        var createRoleRequest = new CreateRoleRequest();
        // The character's CharacterID from the inspector data is sent, not the array index.
        createRoleRequest.AssistantID = characters[CurrentCharacterIndex].CharacterID;
        createRoleRequest.PlayerNickname = inputPlayerNameItems.name_ShowByCheck.text;

        //統計前三個餐廳所有客人可點的食物中使用的食材，一個食材給2個
        var dic = CountInitIngredient();

        createRoleRequest.Dic_IngredientQty = dic;

        // BearClient.POST blocks until the reply arrives. It returns null if the request throws or
        // the reply body is empty.
        var result = BearClient.POST<CreateRoleRequest, CreateRoleResponse>(createRoleRequest);

        UnitySingleton<PlayerData>.Instance.Nickname = result.Nickname;
        UnitySingleton<PlayerData>.Instance.HashTag = result.HashTag;
        yield return null;
    }

    public Dictionary<string, int> CountInitIngredient()
    {
        var dic = new Dictionary<string, int>();

        // Reads stages 1 to 3 (dictionary keys i + 1). Every ingredient use in their menu items
        // adds 2, so an ingredient used by three menu items starts at 6.
        for (int i = 0; i < 3; i++)
        {
            var stageFoodMenuItemList = GameData.StagesDictionary[i + 1].StageFoodMenuItemList;

            foreach (var stageFoodMenuItem in stageFoodMenuItemList)
            {
                var menuIngredientData = GameData.MenuIngredientDictionary[stageFoodMenuItem.FoodMenuItemID];

                foreach (var ingredient in menuIngredientData.IngredientList)
                {
                    var ingredientID = ingredient.IngredientID;
                    if (dic.ContainsKey(ingredientID))
                        dic[ingredientID] += 2;
                    else
                        dic.Add(ingredientID, 2);
                }
            }
        }
        return dic;
    }
    //測試用 點按鈕回到主選單
    public void BackToMainMenu_Test()
    {
        Loading.NextScene = "MainMenu";
        SceneManager.LoadScene("Loading");
    }

    //debug登入的flow
    private IEnumerator DebugLogin()
    {
        DebugLoginRequest Request = new DebugLoginRequest();
        // Logs in with a fixed third-party ID and only writes the success and registration flags
        // to the debug log.
        Request.ThirdpartyID = "100000000000000";

        DebugLoginResponse result = BearClient.POST<DebugLoginRequest, DebugLoginResponse>(Request);
        Debug.Log("登入是否成功:" + result.IsSuccess + "是否註冊過:" + result.IsRegistered);
        yield return null;
    }
    #endregion
}
