/*
 * Drives the hunting mini-game menu. In Awake it subscribes to notepad changes and picks a random
 * car style for the hunt. In Start it starts the sky, shows the recipe notepad only when the
 * server reports no mini-game recipes, and fills the notepad buttons from the player's stored
 * recipe IDs. Later changes from RecipeNotepadController redraw the buttons through the same
 * handler.
 */
using Assets.Resource.Common.Script;
using Assets.Resource.Common.Script.DataAccess.BearClient;
using Assets.Resource.MainMenu;
using Assets.Resource.MiniGame;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;
using UnityEngine.UI;

public class MiniGameMenuController : MonoBehaviour
{
    [Header("[天空Controller]")]
    public SkyController SkyController;
    [Header("[食譜筆記本]")]
    public RecipeNotepadComponent RecipeNotepad;
    [Header("[打獵按鈕]")]
    public ButtonStatus HunterBtnStatus;

    private ObscuredInt playerPlayTimes;
    private DateTime nextUpdateTime;

    public RecipeNotepadChangeEventArgs RecipeNotepadEventArgs;

    void Awake()
    {
        RecipeNotepad.RecipeNotepadObj.GetComponent<RecipeNotepadController>().OnRecipeNotepadChange += RefreshRecipeNotepadBtn;
        SetButtonStatus();
    }

    private void Start()
    {
        SkyController.StartSkyController();
        RecipeNotepad.RecipeNotepadObj.SetActive(isInitMiniGameRecipe());
        GetPlayerRecipeInfo();
    }

    private void SetButtonStatus()
    {
        // The int overload of Random.Range excludes 4, so the style is 0 to 3. The value goes into
        // the static SetHunterPlayer.CarStyle and also picks the matching button sprite, so
        // TypeSpriteArray needs four entries.
        int randomType = UnityEngine.Random.Range(0, 4);
        SetHunterPlayer.CarStyle = randomType;

        HunterBtnStatus.TypeImage.sprite = HunterBtnStatus.TypeSpriteArray[randomType];
    }

    private void GetPlayerRecipeInfo()
    {
        RecipeNotepadEventArgs.RecipeIDList = PlayerData.Instance.MiniGameRecipeIDs;

        // A null list means no recipes are stored, and the buttons are left as they are.
        if (RecipeNotepadEventArgs.RecipeIDList != null)
        {
            RefreshRecipeNotepadBtn(this, RecipeNotepadEventArgs);
        }
    }

    /// <summary>
    /// Clears every image first so removed recipes disappear, then fills slots in list order.
    /// Example: IDs [A, B] with four images set slots 0 and 1 and leave slots 2 and 3 empty.
    /// </summary>
    private void RefreshRecipeNotepadBtn(object sender, RecipeNotepadChangeEventArgs e)
    {
        foreach (Image item in RecipeNotepad.CurrentPlayerRecipeImageArray)
        {
            item.sprite = null;
        }

        int _changeIdx = 0;
        foreach (string item in e.RecipeIDList)
        {
            RecipeNotepad.CurrentPlayerRecipeImageArray[_changeIdx].sprite = ResourcesLoadingManager.Instance().LoadingDynaGameObject<Sprite>(GameConfig.FoofSpriteResource, item);
            _changeIdx += 1;
        }
    }

    /// <summary>
    /// Returns true, which shows the notepad, when the POST gives back a null response or a
    /// response with no recipe IDs. The response is used as soon as POST returns.
    /// </summary>
    bool isInitMiniGameRecipe()
    {
        GetMiniGameRecipeRequest request = new GetMiniGameRecipeRequest();

        GetMiniGameRecipeResponse resp = BearClient.POST<GetMiniGameRecipeRequest, GetMiniGameRecipeResponse>(request);

        if (resp != null)
        {
            if (resp.RecipeIDs == null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return true;
        }
    }

    public void OpenRefrigerator(GameObject refrigeratorObj)
    {
        // The refrigerator UI opens from the recipe refresh callback, so it waits until
        // RefreshRecipeDataAsync invokes the callback; the ingredient refresh is not tied to that
        // callback.
        Action _action = () => {UIManager.instance.UI_Open(refrigeratorObj); };
        PlayerData.Instance.RefreshIngredientDataAsync();
        PlayerData.Instance.RefreshRecipeDataAsync(_action);
    }

    [Serializable]
    public struct RecipeNotepadComponent
    {
        public GameObject RecipeNotepadObj;
        public Image[] CurrentPlayerRecipeImageArray;
    }

    [Serializable]
    public struct ButtonStatus
    {
        public Image TypeImage;
        public Sprite[] TypeSpriteArray;
    }
}
