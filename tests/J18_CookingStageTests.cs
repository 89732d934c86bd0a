using Assets.Resource.MainMenu;
using UnityEngine;
using Xunit;

public class J18_CookingStageTests : GameTest
{
    // ---- J18 stage set-up ----

    [Fact]
    public void J18_StageSetUpFillsTheManagerAndTheStreet()
    {
        var stage = CookingStage.Build(1, CountryCategory.TW).Open();
        Host.Frame();

        // bill rows and menus from stage 1, kitchenware from the server, the clock's start
        Stage data = GameData.StagesDictionary[1];
        Assert.Equal(data.StageFoodMenuItemList.Select(f => f.FoodMenuItemID), CookingManager.BillInfo.Select(b => (string)b.Name));
        Assert.Equal((int)data.StageFoodMenuItemList[0].Price, stage.Manager.Foodmenu[0].Price);
        Assert.Equal((int)data.StageFoodMenuItemList[0].Count, stage.Manager.FoodList.Count);
        Assert.Single(Sent("GetKitchenwareData"));
        Assert.NotEmpty(stage.Manager.KitchenwareDataList);
        Assert.Equal(data.Time, stage.Manager.TimerController.StartTimeNumber);
        Assert.Equal("0/" + data.PersonCount, stage.Manager.GameInfo.GuestText.text);

        // TW drives on the right: the crossing starts right of the middle, the bear's car left of it
        var outDoor = stage.OutDoor;
        Assert.Equal(2.65f, outDoor.ZebraCrossingObj.transform.position.x, 3);
        Assert.True(outDoor.RepresentTransportation.transform.position.x < 0f);
        Assert.True(outDoor.CurrentLandMarkObj.transform.position.x > 0f);

        // the clock waits for the 5 s street intro; the car drives off to the right and leaves the street
        Host.Run(5.5f);
        Assert.True(stage.Timer.TimeNow < data.Time && stage.Timer.TimeNow > 0);
        Host.Run(3f);
        Assert.True(outDoor.ZebraCrossingObj.transform.position.x < 0f);
        Host.Run(15f);
        Assert.True(outDoor.RepresentTransportation == null);
        Assert.Equal(2.65f, outDoor.ZebraCrossingObj.transform.position.x, 3);

        // the kitchens slide: the right one comes to the middle
        stage.Manager.Button_ChangeTable(1);
        Host.Run(1f);
        Assert.Equal(2, CookingManager.KitchenNum);
        Assert.Equal(stage.Manager.KitchenPoint.C_Point, stage.Manager.Kitchen[2].Kitchen_Pot.transform.position);
        Assert.Equal(stage.Manager.KitchenPoint.L_Point, stage.Manager.Kitchen[1].Kitchen_Pot.transform.position);
        Assert.Equal(stage.Manager.KitchenPoint.R_Point, stage.Manager.Kitchen[0].Kitchen_Pot.transform.position);
        Assert.False(stage.Manager.IsMoveing);
        Assert.Empty(Host.Errors);
    }
}
