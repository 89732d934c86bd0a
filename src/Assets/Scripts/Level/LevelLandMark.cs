/*
 * Drives one landmark marker on the level map, switching it between landmark, food and player-mark
 * display modes. Awake subscribes to LevelManager's icon-mode event and routes this marker's
 * Send_Info to LevelManager.Get_OpenInfo, so LevelManager.instance must exist before Awake runs.
 * Start places the marker over its level, fills LandMarkInfo and FoodMarkInfo from GameData, and
 * tints it by whether the level is enabled. Get_IconMod stores the current mode, and a button
 * click then sends the info that matches that mode.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
[Serializable]
public class Info_For_LandMark : System.EventArgs
{
    public Sprite Sprite;
    public string Name;
    [TextArea]
    public string Content;
}

public class LevelLandMark : MonoBehaviour {
    [Header("地標物件")]
    public int LandMarkNum;
    /// <summary>
    /// Set only by Get_IconMod, and read by ShowHistory to pick which info to send.
    /// </summary>
    Icon_Type FoodMod;

    public event EventHandler<Info_For_LandMark> Send_Info;

    Button button;
    Image image;
    Animator animator;
    RectTransform rect;
    /// <summary>
    /// The original sprite, size and scale are captured in Awake so that Get_IconMod can restore
    /// them when leaving food mode.
    /// </summary>
    Sprite Original;
    Vector2 OriginalSize;
    Vector3 OriginalScale;
    [Tooltip("顯示或是隱藏地標的Image")]
    public Image[] LandMarkObject;
    [Header("地標資訊")]
    public Info_For_LandMark LandMarkInfo;
    public Info_For_LandMark FoodMarkInfo;
    
    private void Awake()
    {
       
        LevelManager.instance.ChangeIcon_Event += new EventHandler<IconMode>(Get_IconMod);
        Send_Info += new EventHandler<Info_For_LandMark>(LevelManager.instance.Get_OpenInfo);
        
        button = GetComponent<Button>();
        rect = GetComponent<RectTransform>();

        if (GetComponent<Image>())
        {
            image = GetComponent<Image>();
            Original = image.sprite;
            OriginalSize = image.rectTransform.sizeDelta;
            OriginalScale = transform.localScale;
        }
        if (GetComponent<Animator>())
        {
            animator = GetComponent<Animator>();
            // Animated markers start fully transparent, which matches the alpha 0 that Get_IconMod
            // applies while the animator is enabled.
            image.color = new Color(1, 1, 1, 0);
        }

    }

    void Start()
    {
        // levelData is zero-based while LandMarkNum starts at 1; markers with no matching level
        // are not positioned or filled, but their click listener is still added.
        if (LandMarkNum-1 < LevelManager.instance.levelData.Count)
        {
            Vector3 LandLocalPos;
            LandLocalPos = LevelManager.instance.levelData[LandMarkNum - 1].LevelPos;
            // Lifts the marker 35 units above the level's own position.
            LandLocalPos += new Vector3(0, 35.0f, 0);
            transform.localPosition = LandLocalPos;

            GetLandMarkInfo();
            GetFoodMarkInfo();
            SetLandMarkStatus();
        }

        button.onClick.AddListener(ShowHistory);
    }


    public void SetLandMarkStatus()
    {
        // Enabled levels draw their landmark images in full white, and other levels draw them
        // greyed at half brightness.
        if (LevelManager.instance.levelData[LandMarkNum - 1].LevelEnabled)
        {
            foreach (Image Object in LandMarkObject)
                Object.color = new Color(1, 1, 1);
        }
        else
        {
            foreach (Image Object in LandMarkObject)
                Object.color = new Color(0.5f,0.5f,0.5f);
        }       
    }

    //========= MenuInfo
    public void ShowHistory()
    {

        switch (FoodMod)
        {
            case Icon_Type.LandMark:
                if (Send_Info != null)
                    Send_Info(this, LandMarkInfo);                
                break;
            case Icon_Type.FoodMark:               
                if (Send_Info != null)
                    Send_Info(this, FoodMarkInfo);                
                break;
            case Icon_Type.PlayerMark:
                // In player-mark mode a click raises no event.
                break;
        }
    }

    //============== LandMark讀取

    public void GetLandMarkInfo()
    {
        int LandMarkID = LandMarkNum;
        // UK and UK_Winter share a shifted ID range, so landmark 5 there becomes ID 35 for both
        // the sprite path and the dictionary key.
        switch (MainMenuController._CountryCategory)
        {
            case CountryCategory.UK:
                LandMarkID += 30;
                break;
            case CountryCategory.UK_Winter:
                LandMarkID += 30;
                break;
        }

        String SpritePath = "LevelMap/Sprite/LandMark/" + LandMarkID;

        LandMarkInfo.Sprite = Resources.Load<Sprite>(SpritePath);
        LandMarkInfo.Name = GameData.LandMarkDictionary[LandMarkID].Name;
        LandMarkInfo.Content = GameData.LandMarkDictionary[LandMarkID].Content;

    }

    public void GetFoodMarkInfo()
    {
        int i = 0;
        // Finds the first menu item ranked "NEW"; if none is found, i stays 0 and the first item
        // is used.
        for (int j = 0; j < GameData.StagesDictionary[LandMarkNum].StageFoodMenuItemList.Count; j++)
        {
            if (GameData.StagesDictionary[LandMarkNum].StageFoodMenuItemList[j].Rank == "NEW")
            {
                i = j;
                break;
            }
        }

        // StagesDictionary is keyed by LandMarkNum itself, not LandMarkNum - 1. A closed stage
        // gets only the Unknown sprite, and its name and content are left unchanged.
        if (!GameData.StagesDictionary[LandMarkNum].Open)
        {
            FoodMarkInfo.Sprite = Resources.Load<Sprite>("Common/Sprite/ItemIcon/Unknown");
        }
        else
        {

            string FoodMenuID = GameData.StagesDictionary[LandMarkNum].StageFoodMenuItemList[i].FoodMenuItemID;
            FoodMarkInfo.Sprite = ResourcesLoadingManager.Instance().LoadingDynaGameObject<Sprite>(GameConfig.FoofSpriteResource, FoodMenuID);
            FoodMarkInfo.Name = GameData.StagesDictionary[LandMarkNum].StageFoodMenuItemList[i].Name;
            FoodMarkInfo.Content = GameData.MenuIngredientDictionary[FoodMenuID].Content;
        }
    }

    //====================== onvalueChanged

    public void Get_IconMod(object sender, IconMode e)
    {
        FoodMod = e.FoodMod;
        switch (FoodMod)
        {
            case Icon_Type.LandMark:
                image.gameObject.SetActive(true);
                image.sprite = Original;
                rect.sizeDelta = OriginalSize;
                transform.localScale = OriginalScale;
                if (animator != null)
                {
                    animator.enabled = true;
                    
                }
                break;
            case Icon_Type.FoodMark:
                image.gameObject.SetActive(true);
                // Food mode uses a fixed 100x100 size at unit scale in place of the landmark's own
                // dimensions.
                rect.sizeDelta = new Vector2(100, 100);
                transform.localScale = new Vector3(1, 1, 1);
                if (FoodMarkInfo.Sprite != null)
                {
                    image.sprite = FoodMarkInfo.Sprite;
                }
                else
                {
                    image.sprite = Resources.Load<Sprite>("Common/Sprite/ItemIcon/Unknown"); ;
                }
                if (animator != null)
                {
                    animator.enabled = false;
                    
                }
                break;
            case Icon_Type.PlayerMark:
                // Player mode hides the image's GameObject but still restores the original look,
                // so switching back to LandMark mode shows the marker unchanged.
                image.gameObject.SetActive(false);
                image.sprite = Original;
                rect.sizeDelta = OriginalSize;
                transform.localScale = OriginalScale;
                if (animator != null)
                {
                    animator.enabled = false;
                }              
                break;
        }

        // Only markers with an Animator reach this step: with the animator running the base image
        // stays transparent, otherwise it is greyed, and the LandMarkObject images are shown only
        // while the animator runs.
        if (animator != null)
        {
            if (animator.enabled)
            {
                image.color = new Color(1, 1, 1, 0);
            }
            else
            {
                image.color = new Color(0.5f, 0.5f, 0.5f);
            }

            foreach (Image Object in LandMarkObject)
                Object.enabled = animator.enabled;
        }
    }
}

public class IconMode : System.EventArgs
{
    Icon_Type _FoodMod;
    public Icon_Type FoodMod
    {
        get { return _FoodMod; }
        set
        {
            _FoodMod = value;
            // Any value cast to 3 or higher falls back to LandMark, so (Icon_Type)3 is stored as
            // LandMark.
            if ((int)_FoodMod >= 3)
                _FoodMod = Icon_Type.LandMark;
        }
    }
}
