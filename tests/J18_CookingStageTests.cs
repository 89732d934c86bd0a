/*
 * Opens stage 1 in the TW country through the CookingStage builder and plays it on the Host's
 * simulated clock. It checks the set-up, a customer sitting and leaving, starting a dish, serving
 * it by drag or keeping it in a locker, and how picky, cheapskate and angry customers behave at
 * random. The helpers chain: SeatedCustomer plays until customer 0 waits for its order, CookedDish
 * taps that customer and waits until the dish reaches its serving step, and DragDish drags that
 * step to a point. Bill rows, score, kitchen index and lost customers come from static
 * CookingManager fields, everything else from the opened stage.
 */
using Assets.Resource.MainMenu;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class J18_CookingStageTests : GameTest
{
    // ---- J18 stage set-up ----

    [Fact]
    public void J18_StageSetUpFillsTheManagerAndTheStreet()
    {
        // One Frame after Open is all these asserts wait for: by then the bill, menus, food list,
        // kitchenware, timer and guest counter are expected to be filled.
        var stage = CookingStage.Build(1, CountryCategory.TW).Open();
        Host.Frame();

        // bill rows and menus from stage 1, kitchenware from the server, the clock's start
        Stage data = GameData.StagesDictionary[1];
        // Assert.Equal on two sequences compares them item by item, so the bill rows must carry
        // stage 1's menu item IDs in the same order, not just the same set.
        Assert.Equal(data.StageFoodMenuItemList.Select(f => f.FoodMenuItemID), CookingManager.BillInfo.Select(b => (string)b.Name));
        Assert.Equal((int)data.StageFoodMenuItemList[0].Price, stage.Manager.Foodmenu[0].Price);
        Assert.Equal((int)data.StageFoodMenuItemList[0].Count, stage.Manager.FoodList.Count);
        Assert.Single(Sent("GetKitchenwareData"));
        Assert.NotEmpty(stage.Manager.KitchenwareDataList);
        Assert.Equal(data.Time, stage.Manager.TimerController.StartTimeNumber);
        // Served guests over the stage's PersonCount, e.g. "0/8" when PersonCount is 8.
        Assert.Equal("0/" + data.PersonCount, stage.Manager.GameInfo.GuestText.text);

        // TW drives on the right: the crossing starts right of the middle, the bear's car left of it
        var outDoor = stage.OutDoor;
        Assert.Equal(2.65f, outDoor.ZebraCrossingObj.transform.position.x, 3);
        Assert.True(outDoor.RepresentTransportation.transform.position.x < 0f);
        Assert.True(outDoor.CurrentLandMarkObj.transform.position.x > 0f);

        // the clock waits for the 5 s street intro; the car drives off to the right and leaves the street
        Host.Run(5.5f);
        // At 5.5 s the 5 s intro is over, so the clock must have started counting down yet still
        // be above zero.
        Assert.True(stage.Timer.TimeNow < data.Time && stage.Timer.TimeNow > 0);
        Host.Run(3f);
        Assert.True(outDoor.ZebraCrossingObj.transform.position.x < 0f);
        Host.Run(15f);
        // A destroyed Unity object compares equal to null through UnityEngine.Object's ==
        // operator, which Assert.Null does not use, so the check is written with ==.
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

    // ---- J19 customers ----

    // Plays the stage until customer 0 sits on its chair and waits for its dish.
    private static RoleControl SeatedCustomer(CookingStage stage)
    {
        // Up to 1000 frames, so a customer that never sits ends in a clear failure instead of a
        // run that never stops.
        for (int i = 0; i < 1000; i++)
        {
            Host.Frame();
            RoleControl role = stage.Customer(0);
            if (role != null && role.StepData.Step == Step_Type.WaitTime_Order)
            {
                return role;
            }
        }
        throw new Xunit.Sdk.XunitException("customer 0 never sat down");
    }

    [Fact]
    public void J19_ACustomerSitsOrdersAndLeavesWhenNotServedCostingTenSeconds()
    {
        var stage = CookingStage.Build(1, CountryCategory.TW).Open();
        RoleControl role = SeatedCustomer(stage);

        // The chair is picked by StepData.Key, so the customer must stand exactly on that chair's
        // position.
        Assert.Equal(CookingScene.Chairs[role.StepData.Key], role.transform.position);
        Assert.True(role.FoodTipsSprite.gameObject.activeSelf);
        // Stage 1's first customer is expected to order a Hamburger priced 50; the J36 bill score
        // of 50 rests on this.
        Assert.Equal("Hamburger", role.FoodData.Food_Name);
        Assert.Equal(50, role.FoodData.Price);
        Assert.Same(role.FoodData.Food_Sprite, role.FoodTipsSprite.sprite);

        // Taken as a baseline because AC_LostCustomer is static: the check below only needs it to
        // have grown, not to have any fixed value.
        int lostBefore = CookingManager.AC_LostCustomer;
        // The order wait time plus 3 s of slack, so the customer has given up and been removed.
        Host.Run(role.DataCtrl.WaitTime_Order + 3f);
        Assert.True(stage.Customer(0) == null);
        Assert.True(CookingManager.AC_LostCustomer > lostBefore);
        Assert.Equal("-10", stage.Timer.TextCtrl.text);
        Assert.Empty(Host.Errors);
    }

    // ---- J20 start a dish ----

    [Fact]
    public void J20_TappingTheOrderPutsTheDishIntoTheKitchenInFront()
    {
        var stage = CookingStage.Build(1, CountryCategory.TW).Open();
        RoleControl role = SeatedCustomer(stage);
        int kitchen = CookingManager.KitchenNum;

        role.OnMouseDown();
        Host.Frame();

        Assert.True(stage.Manager.Kitchen[kitchen].IsUse);
        Food food = stage.Manager.Kitchen[kitchen].Kitchen_Pot.GetComponentInChildren<Food>();
        Assert.NotNull(food);
        Assert.Equal(role.FoodData.Food_Type, food.FoodType);
        Assert.True(stage.Buttons[kitchen].TableType.Tables[0].activeSelf);

        // the first step (open) is done at once; Food_Action hands the dish on to its serving step
        Host.Run(1.5f);
        // After 1.5 s the dish is on step 1: step 0 is hidden, step 1 shown, and the kitchen
        // button's CurrentStep and progress fill both read 1.
        Assert.Equal(1f, food.FoodStep.CurrentStep);
        Assert.False(food.steps[0].activeSelf);
        Assert.True(food.steps[1].activeSelf);
        Assert.Equal(1f, stage.Buttons[kitchen].CurrentStep);
        Assert.Equal(1f, stage.Buttons[kitchen].SetButton.MaxStep_image.fillAmount, 2);

        // a second tap while the kitchen is busy puts no second dish in
        role.OnMouseDown();
        Host.Frame();
        Assert.Single(stage.Manager.Kitchen[kitchen].Kitchen_Pot.GetComponentsInChildren<Food>());
        Assert.Empty(Host.Errors);
    }

    // ---- J36 serve ----

    private static Food CookedDish(CookingStage stage, RoleControl role)
    {
        // Taps the customer, waits the 1.5 s that J20 shows brings the dish to its serving step,
        // and returns the Food in the kitchen now in front.
        role.OnMouseDown();
        Host.Run(1.5f);
        return stage.Manager.Kitchen[CookingManager.KitchenNum].Kitchen_Pot.GetComponentInChildren<Food>();
    }

    /// <summary>
    /// Presses the dish's serving step, drags it six times to the same target point, then releases
    /// there; with release false the dish stays held so a locker can take it.
    /// </summary>
    private static void DragDish(Food food, Vector3 to, bool release = true)
    {
        GameObject pressed = CookingScene.Press(food.steps[1].transform.position);
        // The press must land on steps[1] itself; if the serving step is hidden or not under the
        // point, this assert fails before any drag.
        Assert.Same(food.steps[1], pressed);
        for (int i = 0; i < 6; i++)
        {
            CookingScene.Drag(to);
        }
        if (release)
        {
            CookingScene.Release(pressed, to);
        }
    }

    [Fact]
    public void J36_TheDishDraggedToItsCustomerIsEatenAndPaidIntoTheBill()
    {
        var stage = CookingStage.Build(1, CountryCategory.TW).Open();
        RoleControl role = SeatedCustomer(stage);
        Food food = CookedDish(stage, role);

        DragDish(food, role.transform.position + new Vector3(0f, 0.5f, 0f));
        Host.Frame();
        Assert.True(food == null);
        Assert.False(stage.Manager.Kitchen[CookingManager.KitchenNum].IsUse);
        Assert.False(role.FoodTipsSprite.gameObject.activeSelf);
        Assert.Equal(Step_Type.Eating, role.StepData.Step);

        for (int i = 0; i < 1000 && stage.Customer(0) != null; i++)
        {
            Host.Frame();
        }
        Assert.True(stage.Customer(0) == null);
        // One dish sold on bill row 0 and a score of 50, the Hamburger's price; the guest counter
        // moves to 1 served.
        Assert.Equal(1, (int)CookingManager.BillInfo[0].Num);
        Assert.Equal(50f, (float)CookingManager.BillScore);
        Assert.Equal("1/" + GameData.StagesDictionary[1].PersonCount, stage.Manager.GameInfo.GuestText.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J36_ADishKeptInTheLockerComesBackIntoTheFreeKitchen()
    {
        var stage = CookingStage.Build(1, CountryCategory.TW).Open();
        RoleControl role = SeatedCustomer(stage);
        Food food = CookedDish(stage, role);
        int kitchen = CookingManager.KitchenNum;
        UI_Lockers locker = stage.Lockers[0];

        // while the dish is dragged the lockers light up; dropping it on one keeps it there
        DragDish(food, new Vector3(-1f, -1f, 0f), release: false);
        Assert.True(locker.Enable);
        // Drives the locker's EventTrigger directly with a pointer entering at the locker's own
        // position.
        locker.GetComponent<EventTrigger>().OnPointerEnter(new PointerEventData { position = locker.transform.position });
        Host.Frame();
        Assert.True(food == null);
        Assert.False(stage.Manager.Kitchen[kitchen].IsUse);
        Assert.Same(role.FoodData.Food_Sprite, locker.Imager_Child.sprite);

        // a tap on the locker puts the dish back into the kitchen, ready to serve
        Host.SendMouse(locker.gameObject, "OnMouseDown");
        Host.Frame();
        Food back = stage.Manager.Kitchen[kitchen].Kitchen_Pot.GetComponentInChildren<Food>();
        Assert.NotNull(back);
        Assert.True(stage.Manager.Kitchen[kitchen].IsUse);
        Assert.True(back.steps[1].activeSelf);
        Assert.False(locker.Enable);
        Assert.Empty(Host.Errors);
    }

    // A picky customer, once served, either runs off without paying (leaving the chair to the assistant) or pays.
    [Fact]
    public void J19_AServedPickyCustomerSometimesPaysAndSometimesRunsOff()
    {
        var outcomes = new HashSet<string>();
        for (int seed = 1; seed <= 8; seed++)
        {
            // Host.Reset starts each seed afresh and InitState fixes UnityEngine.Random, so each
            // seed replays the same random choices.
            Host.Reset();
            UnityEngine.Random.InitState(seed);
            var stage = CookingStage.Build(1, CountryCategory.TW, "Role_Picky", Role_Type.PICKY_CUSTOMER).Open();
            bool ranOff = false;
            // |= keeps ranOff true once any Send_SomeOneOrder event carries Order_Type.Picky, even
            // if later events carry other types.
            stage.Roles.Send_SomeOneOrder += (sender, e) => ranOff |= e.OrderType == Order_Type.Picky;
            RoleControl role = SeatedCustomer(stage);
            DragDish(CookedDish(stage, role), role.transform.position + new Vector3(0f, 0.5f, 0f));
            for (int i = 0; i < 1000 && !ranOff && CookingManager.BillInfo[0].Num == 0; i++)
            {
                Host.Frame();
            }
            outcomes.Add(ranOff ? "ran off" : CookingManager.BillInfo[0].Num == 1 ? "paid" : "none");
            Assert.Empty(Host.Errors);
        }
        // OrderBy makes the check order-free: the 8 seeds together must show both "paid" and "ran
        // off" and nothing else, so a "none" fails it.
        Assert.Equal(new[] { "paid", "ran off" }, outcomes.OrderBy(o => o));
    }

    // A served cheapskate may run off without paying (a MoneyBack order) and pays only once tapped; an angry
    // customer left unserved throws its plate, breaking the glass, and then leaves costing 10 s.
    [Theory]
    [InlineData(Role_Type.CHEAPSKATE)]
    [InlineData(Role_Type.ANGRY_CUSTOMER)]
    public void J19_ACheapskateRunsOffUntilTappedAndAnAngryCustomerThrowsItsPlate(Role_Type kind)
    {
        // For the angry customer the first seed decides, since its branch returns; for the
        // cheapskate, seeds that end in plain payment move on to the next one.
        for (int seed = 1; seed <= 8; seed++)
        {
            Host.Reset();
            UnityEngine.Random.InitState(seed);
            var stage = CookingStage.Build(1, CountryCategory.TW, "Role_" + kind, kind).Open();
            var orders = new List<Order_Type>();
            stage.Roles.Send_SomeOneOrder += (sender, e) => orders.Add(e.OrderType);
            RoleControl role = SeatedCustomer(stage);
            if (kind == Role_Type.ANGRY_CUSTOMER)
            {
                // Up to 2000 frames of waiting unserved until the thrown plate shows the Glass
                // object.
                for (int i = 0; i < 2000 && !stage.Manager.ScenesCtrl.Glass.activeSelf; i++)
                {
                    Host.Frame();
                }
                Assert.True(stage.Manager.ScenesCtrl.Glass.activeSelf);
                Host.Run(5f);
                Assert.True(stage.Customer(0) == null);
                Assert.False(stage.Manager.ScenesCtrl.Glass.activeSelf);
                Assert.Equal("-10", stage.Timer.TextCtrl.text);
                Assert.Empty(Host.Errors);
                return;
            }
            DragDish(CookedDish(stage, role), role.transform.position + new Vector3(0f, 0.5f, 0f));
            for (int i = 0; i < 1000 && !orders.Contains(Order_Type.MoneyBack) && CookingManager.BillInfo[0].Num == 0; i++)
            {
                Host.Frame();
            }
            if (orders.Contains(Order_Type.MoneyBack))
            {
                // A runaway cheapskate is in RunAwake and has not paid; tapping it and waiting 2.5
                // s should make it pay for one dish and leave.
                Assert.Equal(Step_Type.RunAwake, role.StepData.Step);
                Assert.Equal(0, (int)CookingManager.BillInfo[0].Num);
                role.OnMouseDown();
                Host.Run(2.5f);
                Assert.True(stage.Customer(0) == null);
                Assert.Equal(1, (int)CookingManager.BillInfo[0].Num);
                Assert.Empty(Host.Errors);
                return;
            }
        }
        // Reached only when none of seeds 1 to 8 made the cheapskate send a MoneyBack order.
        Assert.Fail("the cheapskate never ran off");
    }
}
