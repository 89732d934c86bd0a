/*
 * Manages one decoration slot through three data fields: the installed item
 * (DecorationDataOnSpace), a trial item (DecorationDataOnTry), and the installed item that was
 * there before editing, stashed in DecorationDataOnRemove when something replaces it. TryOn,
 * WearOn and RemoveDecoration move data between these fields and report each change to the shared
 * MyRestaurantShopList dictionary. Instantiate_Decoration and RemoveDecorationObj keep at most one
 * spawned prefab, held in DecorationOnSpace. RecoverDecoration uses the stash to return the slot
 * to its state before editing. InitDecorationSpace must run first, because TryOn, WearOn and
 * RemoveDecoration call ShowScroll, which it looks up.
 */
using Assets.Resource.Common;
using Assets.Resource.Common.Script.DataAccess.BearClient;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class DecorationSpace : MonoBehaviour
{
    /// <summary>
    /// 此空位的編號
    /// 以左下為0，越往回移越大，越往前則越小(負數)
    /// </summary>
    [Header("此空位的編號")]
    public int SpaceIndex;

    /// <summary>
    /// 此空位為哪種裝飾品所能夠裝飾的樣式，對應到分類
    /// </summary>
    [Header("格子種類")]
    [Tooltip("只有相同DecorateSetType的裝飾品才能放置於其上")]
    public int DecorateSetType;

    /// <summary>
    /// 此空位是否有放置物件，包含試穿中的物件
    /// </summary>
    [Header("已放置物件")]
    [Tooltip("True:上面已放置東西\nFalse未放置東西")]
    public bool Filled;

    /// <summary>
    /// 該空位的定位物件，在捲軸中此物件將會排序到第一
    /// </summary>
    [Header("擺放定位物件")]
    public GameObject PositionItem;

    /// <summary>
    /// 此空位所屬的樓層，代表當玩家的樓層不夠時此位置無法使用
    /// </summary>
    [Header("此位置所屬樓層")]
    [Tooltip("只有在玩家確實擁有所屬樓層的時候才能夠開放此位置")]
    public int FloorLevel;

    /// <summary>
    /// 此空位所屬於哪個餐廳
    /// </summary>
    [Header("此位置所屬餐廳")]
    public RestaurantData CurrentRestaurant;

    /// <summary>
    /// 顯示左方捲軸面板的物件
    /// </summary>
    private MyRestaurantShopList ShowScroll;

    /// <summary>
    /// 放置檢視裝飾品的的位置媒介
    /// </summary>
    private GameObject ImageObj;

    /// <summary>
    /// 目前放置物件，該物件也是在事件觸發時控制的
    /// </summary>
    public Decoration DecorationOnSpace;

    /// <summary>
    /// 放置在此空位上的裝飾物件
    /// </summary>
    public DecorationData DecorationDataOnSpace;

    /// <summary>
    /// 放置在此空位準備脫下來的裝飾物件
    /// </summary>
    [SerializeField]
    public DecorationData DecorationDataOnRemove;
    
    /// <summary>
    /// 暫時放置在此空位上的裝飾物件，裝飾物件將還原到DecorationDataOnSpace
    /// </summary>
    public DecorationData DecorationDataOnTry;
    
    /// <summary>
    /// 該裝飾位置按鈕
    /// </summary>
    private Toggle SpaceToggle;

    /// <summary>
    /// 在此位置的東西圖層要在房屋前或房屋後
    /// 可在Prefab中改由
    /// </summary>
    [SerializeField]
    [Tooltip("在此位置的東西圖層要在房屋前或房屋後")]
    public DecorationLayerType Layer;
    
    /// <summary>
    /// Runs the setup when the object starts, so the Toggle listener exists before the player can
    /// click the slot.
    /// </summary>
    public void Start()
    {
        InitDecorationSpace();
    }

    /// <summary>
    /// 初始化該裝飾格，
    /// 將上方能夠看到的Toggle按鈕的事件進行設定
    /// </summary>
    public void InitDecorationSpace()
    {
        SpaceToggle = GetComponent<Toggle>();
        ImageObj = transform.GetChild(0).gameObject;
        // GameObject.Find only sees active objects, so the panel named DecorationScrollPanel must
        // be active when this runs, or GetComponent is called on null and throws.
        ShowScroll = GameObject.Find("DecorationScrollPanel").GetComponent<MyRestaurantShopList>();

        // Turning the toggle on opens the shared scroll panel for this slot. Turning it off
        // destroys every item the panel had spawned, so the next slot starts with an empty list.
        SpaceToggle.onValueChanged.AddListener(active =>
        {
            if (active)
            {
                /// 開啟捲軸
                if (DecorationDataOnTry != null)
                {
                    ShowScroll.ShowScrollPanel(this, false);
                }
                else if (DecorationDataOnSpace != null)
                {
                    ShowScroll.ShowScrollPanel(this, false);
                }
                else
                {
                    ShowScroll.ShowScrollPanel(this, false);
                }
            }
            else
            {
                /// 關閉捲軸
                for (int i = 0; i < ShowScroll.Items.ItemCollection.transform.childCount; i++)
                {
                    // Destroy is deferred to the end of the frame, so childCount and the child
                    // indexes stay stable while the loop walks through all of them.
                    Destroy(ShowScroll.Items.ItemCollection.transform.GetChild(i).gameObject);
                }
            }
        });
    }

    /// <summary>
    /// 設定此空位的裝飾品圖片以及資料
    /// -顯示裝飾品物件
    /// </summary>
    /// <param name="temp">裝飾品資料</param>
    public void SetDecoration(DecorationData temp)
    {
        RemoveDecorationObj();

        // Unlike WearOn, this neither stashes the old data in DecorationDataOnRemove nor reports
        // the change to ShowScroll.
        DecorationDataOnSpace = temp;

        if (DecorationOnSpace!=null)
        {
        }

        Instantiate_Decoration(temp);
    }

    /// <summary>
    /// 試穿該裝飾品
    /// 顯示，但是不計入資料
    /// </summary>
    /// <param name="temp">裝飾品資料</param>
    public void TryOn(DecorationData temp)
    {
        RemoveDecorationObj();

        if (DecorationDataOnSpace != null)
        {
            // Only the first replaced item is stashed. If an original is already held, the current
            // installed data is just dropped. Example: with original A, WearOn(B) stashes A and
            // installs B; a later TryOn(C) clears B and keeps A stashed.
            if (DecorationDataOnRemove == null)
            {
                MoveDecorationData(ref DecorationDataOnSpace, ref DecorationDataOnRemove);
            }
            else
            {
                DecorationDataOnSpace = null;
            }
        }

        DecorationDataOnTry = temp;
        // The trial item is registered with ShowScroll in the same way as a worn item.
        ShowScroll.DataMove_AddToDic(this, temp);

        Instantiate_Decoration(DecorationDataOnTry);
    }

    /// <summary>
    /// 將試穿物件去除
    /// </summary>
    public void WearOn(DecorationData tempData)
    {
        if (DecorationDataOnTry != null)
        {
            DecorationDataOnTry = null;
        }

        if (DecorationDataOnSpace != null)
        {
            // With an original already stashed, the installed item's dictionary entry is dropped
            // instead. Otherwise the installed item becomes the stash, so RecoverDecoration can
            // bring it back.
            if (DecorationDataOnRemove != null)
            {
                ShowScroll.DataMove_RemoveDic(this);
            }
            else
            {
                MoveDecorationData(ref DecorationDataOnSpace, ref DecorationDataOnRemove);
            }
        }

        Debug.Log("點擊的餐廳為" + CurrentRestaurant.RestaurantType + "位置" + SpaceIndex+"裝上物品");
        DecorationDataOnSpace = tempData;

        ShowScroll.DataMove_AddToDic(this, tempData);

        Instantiate_Decoration(tempData);
    }

    /// <summary>
    /// 將裝飾品自目前裝飾位置拆除
    /// </summary>
    public void RemoveDecoration()
    {
        if (DecorationDataOnSpace != null)
        {
            // Installed data goes to the stash and overwrites anything stashed earlier. A trial
            // item is simply discarded.
            MoveDecorationData(ref DecorationDataOnSpace, ref DecorationDataOnRemove);
            DecorationDataOnSpace = null;
        }
        else if (DecorationDataOnTry != null)
        {
            DecorationDataOnTry = null;
        }
        else
        {
            Debug.LogWarning("出現了預料外的欄位狀況");
        }

        // The dictionary entry and the spawned object are cleared in every branch, including the
        // unexpected empty state.
        ShowScroll.DataMove_RemoveDic(this);
        RemoveDecorationObj();
    }
    
    /// <summary>
    /// 實際創造裝飾品的物件
    /// </summary>
    /// <param name="temp">裝飾品的資料</param>
    public void Instantiate_Decoration(DecorationData temp)
    {
        /// 若已創辦室內物件，則刪除
        RemoveDecorationObj();

        GameObject DecroationObj;

        // The prefab path is built from DecorationID; for example, ID 12 loads
        // "MyRestaurant/Prefab/Decoration/12". If that prefab is missing, Load returns null and
        // Instantiate throws.
        DecroationObj = Instantiate(Resources.Load<GameObject>("MyRestaurant/Prefab/Decoration/" + temp.DecorationID)
            , Vector2.zero, Quaternion.identity);

        DecroationObj.transform.parent = this.PositionItem.transform;
        // Setting transform.parent keeps the world scale by rewriting localScale, so localScale is
        // reset to 1 to take on the parent's scale. The object is then snapped onto PositionItem.
        DecroationObj.transform.localScale = new Vector3(1, 1, 1);
        DecroationObj.transform.position = this.PositionItem.transform.position;

        DecroationObj.GetComponent<Decoration>().SetLayer(Layer);
        DecorationOnSpace = DecroationObj.GetComponent<Decoration>();
    }

    /// <summary>
    /// 移除目前的裝飾物件
    /// </summary>
    public void RemoveDecorationObj()
    {
        if (DecorationOnSpace != null)
        {
            Destroy(DecorationOnSpace.gameObject);
            DecorationOnSpace = null;
        }
    }

    /// <summary>
    /// 將裝飾物件資料移動，會直接跳過原本的資料
    /// 此暫代針對空的裝飾物件
    /// </summary>
    /// <param name="origin">被移動的物件</param>
    /// <param name="target">要被覆蓋的物件</param>
    public void MoveDecorationData(ref DecorationData origin, ref DecorationData target)
    {
        // Both parameters are passed by ref, so the caller's fields change: target takes origin's
        // reference, losing its previous value, and origin becomes null.
        DecorationData temp = origin;
        origin = null;
        target = temp;
    }

    /// <summary>
    /// 取得目前的裝飾位置資料
    /// </summary>
    /// <returns></returns>
    public DecorationData GetCurrentObj()
    {
        // A trial item takes precedence over the installed one. With trial C and installed B, this
        // returns C.
        if (DecorationDataOnTry != null)
        {
            return DecorationDataOnTry;
        }
        else if (DecorationDataOnSpace != null)
        {
            return DecorationDataOnSpace;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 恢復到裝飾模式之前，將試穿與拆除物品恢復
    /// </summary>
    public void RecoverDecoration()
    {
        if (DecorationOnSpace != null)
        {
            RemoveDecorationObj();
        }

        if (DecorationDataOnTry != null)
        {
            DecorationDataOnTry = null;
        }

        // The stashed original is put back as installed data, and the stash field keeps its value.
        // With no stash, whatever is installed, including items worn during editing, is spawned
        // again.
        if (DecorationDataOnRemove != null)
        {
            if (DecorationDataOnSpace!=null)
            {
                DecorationDataOnSpace = null;
            }
            DecorationDataOnSpace = DecorationDataOnRemove;
        }

        if (DecorationDataOnSpace != null)
        {
            Instantiate_Decoration(DecorationDataOnSpace);
        }
    }
}
