using UnityEngine;
using Xunit;

public class J37_StageTests : GameTest
{
    static RoleControl[] Customers()
    {
        return UnityEngine.Object.FindObjectsOfType<RoleControl>();
    }

    // A customer spawned by RoleManager, walked in and seated, waiting for the order.
    static RoleControl SeatedCustomer(StageScene.Stage stage)
    {
        var before = Customers();
        stage.Roles.Create_Role();
        RoleControl role = null;
        Assert.True(Until(() => (role = Customers().Except(before).FirstOrDefault()) != null
            && role.StepData.Step == Step_Type.WaitTime_Order, 30));
        return role;
    }

    [Fact]
    public void J37_AssistantBringsWaterToAWaitingCustomer()
    {
        var stage = StageScene.Build();
        Host.Frame();
        var assistant = stage.Assistant;
        int energy = assistant.assistantControl.GetAssistantEnergyValue();
        SeatedCustomer(stage);

        Assert.True(Until(() => (int)CookingManager.AC_ServeTeaCount == 1, 40));

        Assert.Equal(energy - 1, assistant.assistantControl.GetAssistantEnergyValue());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J37_VIPMealIsTakenFromTheServerAndPaidWithTheVIPBonus()
    {
        var stage = StageScene.Build();
        Host.Frame();
        var role = SeatedCustomer(stage);
        // The customer asks for a VIP meal (as VIP_Order_Event sets it when the dice say so); the player taps it.
        Set(role, "VIPOrder_Model", true);
        role.OnMouseDown();

        Assert.True(Until(() => role == null, 30));

        Assert.Single(Sent("SubPlayerVIPMeal"));
        Assert.Equal(PlayerData.Instance.VIPData.VIP_LV * 250, (int)(float)CookingManager.BillScore);
        Assert.Equal(2, (int)PlayerData.Instance.VIPData.VIP_Amount);
        Assert.Empty(Host.Errors);
    }

    // Bullying a picky customer leaves the assistant tired until the player taps it.
    [Fact]
    public void J37_AssistantBulliesEachPickyCustomerAway()
    {
        var stage = StageScene.Build();
        Host.Frame();
        var assistant = stage.Assistant;
        var touch = assistant.GetComponent<TouchOnAssistant>();
        for (int i = 0; i < 2; i++)
        {
            var role = SeatedCustomer(stage);
            // What a picky customer sends when it runs off without paying (RoleControl.Checkout_Event_PickyCustomer).
            role.Send_OrderEvent(100, Order_Type.Picky);
            Assert.True(Until(() => role == null, 30));
            Assert.True(Until(() => touch.enabled, 20));
            Assert.True(Until(() => !stage.BlackMask.activeSelf, 8));
            Assert.Equal(0, assistant.assistantControl.GetAssistantEnergyValue());
            Host.Frame();
            Host.SendMouse(assistant.gameObject, "OnMouseDown");
            Assert.True(Until(() => assistant.assistantControl.GetAssistantEnergyValue() > 0, 5));
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J37_TiredAssistantIsRevivedByATap()
    {
        var stage = StageScene.Build();
        Host.Frame();
        var assistant = stage.Assistant;
        assistant.assistantControl.SetAssistantState_EnergyValueZero();
        SeatedCustomer(stage);
        var touch = assistant.GetComponent<TouchOnAssistant>();
        Assert.True(Until(() => touch.enabled, 40));
        Assert.Equal(0, (int)CookingManager.AC_ServeTeaCount);

        Host.Frame();
        Host.SendMouse(assistant.gameObject, "OnMouseDown");
        Assert.True(Until(() => assistant.effect_Heart.activeSelf, 2));
        Assert.Equal(10, assistant.assistantControl.GetAssistantEnergyValue());
        // After the heart, the assistant takes missions again.
        Assert.True(Until(() => !assistant.effect_Heart.activeSelf, 4));
        Assert.True(Until(() => assistant.currentMissionEvent != null, 2));
        Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
    }
}
