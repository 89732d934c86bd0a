/// <summary>
/// 爐子或砧板(步驟按鈕)的介面: it watches a dish (Food.AddFoodStepStatusWatcher) and shows its step and action
/// </summary>
public interface IFoodStepStatus
{
    void OnStepChangeEvent(object sender, FoodStepChangeEventArgs e);
    void OnActionChangeEvent(object sender, FoodActionChangeEventArgs e);
    void OnTableTypeChangeEvent(object sender, FoodStepChangeEventArgs e);
    void SetFoodBtnImage(FoodActionStatus FoodActionStatus);
    void SetFoodBtnActionAni(FoodActionStatus FoodActionStatus);
}
