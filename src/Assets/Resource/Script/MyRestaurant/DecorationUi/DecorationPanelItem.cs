using Assets.Resource.Common;
using Assets.Resource.Common.Script.DataAccess.BearClient;
using Assets.Resource.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 裝飾品的類別
/// Sell為販賣用，另有此類別(類似代幣櫃介面)
/// Bag已擁有(想逛逛商店)
/// Current此為當前安裝項
/// </summary>
public class DecorationPanelItem : MonoBehaviour
{
    /// <summary>
    /// 裝飾品的圖片
    /// 用這個名稱取得裝飾品道具資料(加入快取)及裝飾品歸屬(是否已經擁有)
    /// </summary>
    [Header("裝飾品的圖片")]
    public Image DecoImage;

    /// <summary>
    /// 裝飾品本體按鈕
    /// 裝飾品圖片本體是按鈕，按下去啟動試穿功能
    /// </summary>
    [Header("裝飾品本體按鈕")]
    [Tooltip("裝飾品圖片本體是按鈕，按下去啟動試穿功能")]
    public Button WearTest;
    /// <summary>
    /// 在未定義區域可拖曳裝飾品以啟動試穿功能，並回到預設裝飾圖片
    /// </summary>
    [Header("未定義按鈕")]
    [Tooltip("下方的按鈕")]
    public Button ButtonUnassign;
    /// <summary>
    /// 按下這個按鈕得到GetImageName並回傳名字給scroll作為後續操作
    /// </summary>
    public Button ButtonImage;

    /// <summary>
    /// 數量文字
    /// 面板種類Bag所使用，需要設定數量文字
    /// </summary>
    [Header("數量文字")]
    [Tooltip("TypeBag必填")]
    public TextMeshProUGUI Num;

    /// <summary>
    /// 價格文字
    /// 面板種類Sell所使用，需要設定數量文字
    /// </summary>
    [Header("價格文字")]
    [Tooltip("TypeSell必填")]
    public TextMeshProUGUI Price;

    /// <summary>
    /// 面板種類
    /// Sell為販賣用，另有此類別(類似代幣櫃介面)
    /// Bag已擁有(想逛逛商店)
    /// Current此為當前安裝項
    /// </summary>
    [Header("面板種類")]
    [Tooltip("Sell為販賣用，Bag為已擁有，Current為當前安裝項")]
    [SerializeField]
    public PanelItemType Type;

    /// <summary>
    /// 若為Sell版本才需要的數量文字物件
    /// </summary>
    public Text NumText;

    /// <summary>
    /// 若還有錢購買裝飾品，文字顏色為
    /// </summary>
    public Color MoneyLimitTextColor;

    /// <summary>
    /// 若還有位置放置裝飾品，文字顏色為
    /// </summary>
    public Color ChairCountTextColor;

    /// <summary>
    /// 設置裝飾品圖片路徑
    /// </summary>
    /// <param name="name">圖片</param>
    public void SetImage(string name)
    {
        // A null name hides the image instead of loading a sprite. Any other name is looked up
        // under the MyRestaurant/Sprite folder.
        if (name == null)
        {
            DecoImage.gameObject.SetActive(false);
            return;
        }
        DecoImage.gameObject.SetActive(true);
        // If no sprite exists at that path, Resources.Load returns null and the image is left
        // active with no sprite.
        DecoImage.sprite = Resources.Load<Sprite>("MyRestaurant/Sprite/" + name);
    }
    
    /// <summary>
    /// 設置fullname圖片路徑
    /// </summary>
    /// <param name="name">圖片</param>
    public void SetImage_Root(string name)
    {
        // Unlike SetImage, the name here is a full Resources path with no folder prefix added.
        if (name == null)
        {
            DecoImage.gameObject.SetActive(false);
            return;
        }
        DecoImage.gameObject.SetActive(true);
        DecoImage.sprite = Resources.Load<Sprite>(name);
    }

    /// <summary>
    /// 設置該裝飾品的數量
    /// </summary>
    /// <param name="num">數量</param>
    public void SetNum(int num)
    {
        // Num must be assigned, which the Bag panel type requires. For example, 3 becomes "x3".
        Num.text = "x" + num;
    }

    /// <summary>
    /// 設置裝飾品的數量文字，並決定Text文字顏色
    /// </summary>
    /// <param name="text">要設置的文字</param>
    /// <param name="moneyLimit">是否是金錢限制文字</param>
    public void SetItemNumText(string text, bool moneyLimit)
    {
        NumText.text = text;

        // moneyLimit picks MoneyLimitTextColor; any other call uses ChairCountTextColor. NumText
        // must be assigned.
        if (moneyLimit)
        {
            NumText.color = MoneyLimitTextColor;
        }
        else
        {
            NumText.color = ChairCountTextColor;
        }
    }

    /// <summary>
    /// 設置裝飾品販賣時的價格
    /// </summary>
    /// <param name="price">裝飾品價格</param>
    public void SetPrice(int price)
    {
        // Appending string.Empty turns the int into its plain text, so 250 becomes "250".
        Price.text = price + string.Empty;
    }
}
