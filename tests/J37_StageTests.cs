/*
 * Builds a stage and runs it frame by frame to check how the assistant handles seated customers.
 * It serves water at the cost of one energy point, drops the water orders of customers who leave,
 * chases off picky customers, and comes back from being tired when tapped. Each test builds the
 * stage, runs one frame, and seats customers through SeatedCustomer, which finds the new
 * RoleControl by comparing scene snapshots. It then waits on Until for the state it checks and
 * ends by requiring an empty Host.Errors.
 */
using UnityEngine;
using Xunit;

public class J37_StageTests : GameTest
{
    /// <summary>
    /// Returns a snapshot of every RoleControl in the scene. SeatedCustomer compares one taken
    /// before Create_Role with later ones to pick out the new customer.
    /// </summary>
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
        // The new customer is the one missing from the earlier snapshot. The assignment inside the
        // lambda keeps it for the return, but only once its step is WaitTime_Order.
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
        // The energy is read before the customer arrives, so the later check sees exactly one
        // point spent on the one serve.
        int energy = assistant.assistantControl.GetAssistantEnergyValue();
        SeatedCustomer(stage);

        // With a single customer, the serve counter must reach exactly 1, with a bound of 40.
        Assert.True(Until(() => (int)CookingManager.AC_ServeTeaCount == 1, 40));

        Assert.Equal(energy - 1, assistant.assistantControl.GetAssistantEnergyValue());
        Assert.Empty(Host.Errors);
    }

    // Two customers ask for water; the one whose water waits in the queue leaves, then the one the assistant
    // walks to: both waters are dropped and the assistant goes on to other work.
    [Fact]
    public void J37_WaterOfCustomersWhoLeaveIsDropped()
    {
        var stage = StageScene.Build();
        Host.Frame();
        var assistant = stage.Assistant;
        SeatedCustomer(stage);
        SeatedCustomer(stage);
        Order_Data_EventArgs walkedTo = null;
        // The wait needs two things: the assistant's current mission is a water order, and a
        // second, different order is still in missionEventList.
        Assert.True(Until(() => (walkedTo = assistant.currentMissionEvent) != null && walkedTo.OrderType == Order_Type.Water
            && assistant.missionEventList.Any(m => m.Order_No != walkedTo.Order_No), 30));

        var queued = assistant.missionEventList.First(m => m.Order_No != walkedTo.Order_No);
        foreach (var leaving in new[] { queued.Target_Cs, walkedTo.Target_Cs })
        {
            // Setting WaitTime to WaitTime_Order runs out the customer's wait. The queued customer
            // goes first, and two frames pass before the next one, so each departure is handled on
            // its own.
            leaving.DataCtrl.WaitTime = leaving.DataCtrl.WaitTime_Order;
            Host.Frames(2);
        }
        Host.Run(3);

        // A serve count of zero means neither dropped water reached a customer.
        Assert.Equal(0, (int)CookingManager.AC_ServeTeaCount);
        Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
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
            // A destroyed Unity object compares equal to null, so this waits until the picky
            // customer is gone.
            Assert.True(Until(() => role == null, 30));
            Assert.True(Until(() => touch.enabled, 20));
            Assert.True(Until(() => !stage.BlackMask.activeSelf, 8));
            Assert.Equal(0, assistant.assistantControl.GetAssistantEnergyValue());
            Host.Frame();
            // The tap comes only after the black mask is off and one more frame has run. The loop
            // then seats a second picky customer with the energy restored.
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
        // Energy is set to zero before any customer comes, so the seated customer's water is never
        // brought and the serve count stays 0.
        assistant.assistantControl.SetAssistantState_EnergyValueZero();
        SeatedCustomer(stage);
        var touch = assistant.GetComponent<TouchOnAssistant>();
        Assert.True(Until(() => touch.enabled, 40));
        Assert.Equal(0, (int)CookingManager.AC_ServeTeaCount);

        Host.Frame();
        Host.SendMouse(assistant.gameObject, "OnMouseDown");
        Assert.True(Until(() => assistant.effect_Heart.activeSelf, 2));
        // After the tap, energy reads exactly 10 while the heart effect is showing.
        Assert.Equal(10, assistant.assistantControl.GetAssistantEnergyValue());
        // After the heart, the assistant takes missions again.
        Assert.True(Until(() => !assistant.effect_Heart.activeSelf, 4));
        Assert.True(Until(() => assistant.currentMissionEvent != null, 2));
        Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
    }
}
