/*
 * A storage slot that holds one finished dish. Get_Serve_Event enables the slot and records the
 * dish while the slot is empty. SaveFood, when the slot is enabled and empty and the current
 * kitchen is busy, shows the dish, ends the serve, frees the kitchen and destroys the food object.
 * Tapping a full, enabled slot while the current kitchen is free empties the slot and rebuilds the
 * dish in that kitchen's pot through Create_Food. The Enable setter tints both images.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Lockers : MonoBehaviour {

    public ServeModel_Data_EventArgs FoodData;
    public Image Imager, Imager_Child;

    /// <summary>
    /// enable means the slot can take or give a dish right now, and Using means it currently holds
    /// one.
    /// </summary>
    private bool enable, Using;

    public bool Enable
    {
        get
        {
            return enable;
        }

        set
        {
            enable = value;
            // Fully opaque when enabled, and a dimmed grey at 0.6 alpha when disabled.
            if (enable == true)
            {
                Imager.color = new Color(1f, 1f, 1f, 1f);
                Imager_Child.color = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                Imager.color = new Color(0.9f, 0.9f, 0.9f, 0.6f);
                Imager_Child.color = new Color(0.9f, 0.9f, 0.9f, 0.6f);
            }

        }
    }

    // Use this for initialization
    void Start ()
    {
        // The white sprite marks an empty slot.
        Imager_Child.sprite = (Sprite)Resources.Load<Sprite>("Cooking/UI/White");
        Enable = false;
        Using = false;
    }

    private void OnMouseDown()
    {
        int kitchenNum = CookingManager.KitchenNum;
        // Both the tap and the save act on the kitchen that is current when they run.
        bool isUse = CookingManager.instance.Kitchen[kitchenNum].IsUse;

        if (Enable)     // 可以使用儲藏食物
        {
            // 取出食物
            if (Using == true && isUse == false)
            {
                Using = false;
                // After a dish is taken out the slot stays disabled until the next
                // Get_Serve_Event.
                Enable = false;
                Imager_Child.sprite = Resources.Load<Sprite>("Cooking/UI/White");
                Create_Food();
            }
        }
        else { Debug.Log(">>> 無法使用儲藏庫"); }
    }

    public void SaveFood()
    {
        int kitchenNum = CookingManager.KitchenNum;
        bool isUse = CookingManager.instance.Kitchen[kitchenNum].IsUse;

        if (Enable)     // 可以使用儲藏食物
        {
            // 儲存
            if (Using == false)
            {
                if (isUse == true)   // 判斷廚房是否有使用到
                {
                    // Using is set first, so Get_ServeOver_Event, which clears Enable only while
                    // Using is false, leaves the slot enabled.
                    Using = true;
                    Imager_Child.sprite = FoodData.FoodSprite;
                    FoodData.ServeCtrl.Send_Serve_Over();
                    // The kitchen is marked free and its food object destroyed, so the dish now
                    // lives only in FoodData.
                    CookingManager.instance.Kitchen[kitchenNum].IsUse = false;
                    Destroy(FoodData.ServeCtrl.food.gameObject);
                }
            }
        }
        else { Debug.Log(">>> 無法使用儲藏庫"); }
    }

    #region 取得接口的命令 
    /// <summary>
    /// 取得一個完成的食物
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void Get_Serve_Event(System.Object sender, ServeModel_Data_EventArgs e) {
        // A new dish is ignored while the slot already holds one, so the stored FoodData is not
        // replaced.
        if (Using == false)
        {
            Enable = true;
            FoodData = e;
        }
    }

    /// <summary>
    /// 取得一個結束的食物
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void Get_ServeOver_Event(System.Object sender, System.EventArgs e) {
        if(Using == false) Enable = false;
        
    }
    #endregion

    #region 食物相關
    public void Create_Food() {
        int kitchenNum = CookingManager.KitchenNum;
        bool isUse = CookingManager.instance.Kitchen[kitchenNum].IsUse;
        if (isUse == false)
        {
            // Marked busy before anything is spawned, so a second tap cannot place a dish in the
            // same kitchen.
            CookingManager.instance.Kitchen[kitchenNum].IsUse = true;              // 讓其他廚房知道這邊已經被使用了
            GameObject GO = Instantiate(FoodData.FoodPrefab);
            // The new food is parented to the pot and placed at its position.
            GO.transform.parent = CookingManager.instance.Kitchen[kitchenNum].Kitchen_Pot.transform;
            GO.transform.position = CookingManager.instance.Kitchen[kitchenNum].Kitchen_Pot.transform.position;
            Food food = GO.GetComponent<Food>();
            food.Food_Sprite = FoodData.FoodSprite;
            food.Food_Prefab = FoodData.FoodPrefab;
            // 被滿足的部分
            food.AddFoodStepStatusWatcher(CookingManager.instance.Kitchen[kitchenNum].FoodStep_Btn);

            // 數字部分
            for (int i = 0; i < food.steps.Length; i++)
            {
                // All step objects are hidden and then only the last is shown, so steps must not
                // be empty.
                food.steps[i].SetActive(false);
            }
            int lenght = food.steps.Length - 1;
            food.steps[lenght].SetActive(true);

        }
        else { Debug.Log(">>> 廚房已被使用"); }

    }
    #endregion
}
