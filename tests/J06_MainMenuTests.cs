/*
 * Checks the main menu through its built scene: the starting country with its sky, music and road,
 * the carousel turning to the next country, cars keeping that country's side of the road, hot air
 * balloons holding weekly prizes, and the daily gift. Each test builds the scene with
 * MainMenuScene.Build and advances time with Host.Frame or Host.Run. It then reads static
 * controller state, the sound player's clips, objects found in the scene and the requests recorded
 * by the stub server. SkyTime and Bgm restate the expected hour bands so the assertions hold at
 * any local hour, and every test ends by requiring Host.Errors to be empty.
 */
using Assets.Resource.MainMenu;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class J06_MainMenuTests : GameTest
{
    /// <summary>
    /// Maps a local hour (0–23) to the expected sky band using half-open ranges; 22–23 and 0–3 fall
    /// through to Night. For example, hour 16 fails the first three checks and matches 15 ≤ 16 &lt;
    /// 17, giving Noon.
    /// </summary>
    static SkyTimeCategory SkyTime(int hour)
    {
        if (hour >= 4 && hour < 6) return SkyTimeCategory.EarlyMorning;
        if (hour >= 6 && hour < 9) return SkyTimeCategory.Morning;
        if (hour >= 9 && hour < 15) return SkyTimeCategory.Day;
        if (hour >= 15 && hour < 17) return SkyTimeCategory.Noon;
        if (hour >= 17 && hour < 20) return SkyTimeCategory.Afternoon;
        if (hour >= 20 && hour < 22) return SkyTimeCategory.Nightfall;
        return SkyTimeCategory.Night;
    }

    /// <summary>
    /// Gives the expected background clip name for an hour: 6–10 Morning, 11–19 Day, anything else
    /// Night, so hour 5 and hour 20 both give BGM_Night. These bands differ from SkyTime's, so hour
    /// 10 gives a Day sky with Morning music.
    /// </summary>
    static string Bgm(int hour)
    {
        return hour >= 6 && hour < 11 ? "BGM_Morning" : hour >= 11 && hour < 20 ? "BGM_Day" : "BGM_Night";
    }

    [Fact]
    public void J06_CarouselTurnsToTheNextCountryWithItsSkyRoadAndMusic()
    {
        var scene = MainMenuScene.Build();
        // A frame is run before any state is read, because the values checked next are ones the
        // running scene sets.
        Host.Frame();

        Assert.Equal(CountryCategory.TW, MainMenuController._CountryCategory);
        // The expected band is computed from MainMenuScene.LocalHour for the country rather than
        // fixed, so the test holds at any time of day.
        Assert.Equal(SkyTime(MainMenuScene.LocalHour(CountryCategory.TW)), MainMenuController._SkyTimeEnum);
        Assert.Equal(Bgm(MainMenuScene.LocalHour(CountryCategory.TW)), SoundPlayer.BGM_Player_Source.clip.name);
        // The sky slides along its own axis from where the time of day starts (its parent is away from the origin).
        Vector3 sky = scene.Sky.Sky.SkyObj.transform.localPosition;
        // The y range accepts any point where the slide may start, so the check holds in every
        // time band.
        Assert.Equal(0f, sky.x);
        Assert.InRange(sky.y, -100f, -5f);

        // The arrow button turns the carousel one country to the right: UK, left-hand traffic, London time.
        scene.Scroll.ChangeMenuCountry("Right");
        // 0.6 s of play lets the carousel finish turning before the new country's state is read.
        Host.Run(0.6f);

        Assert.Equal(CountryCategory.UK, MainMenuController._CountryCategory);
        // After the turn the list still holds TW, UK and TW_Winter in that order; the "(Clone)"
        // suffix is stripped so instantiated items compare by prefab name.
        Assert.Equal(new[] { "TW", "UK", "TW_Winter" }, scene.Menu.CountryItemList.Select(c => c.name.Replace("(Clone)", "")));
        // Roads[1] is the road sprite expected for the UK.
        Assert.Equal(scene.Roads[1], scene.Traffic.RoadImage.sprite);
        int hour = MainMenuScene.LocalHour(CountryCategory.UK);
        Assert.Equal(SkyTime(hour), MainMenuController._SkyTimeEnum);
        Assert.Equal(Bgm(hour), SoundPlayer.BGM_Player_Source.clip.name);
        // The ambient clip uses nested bands: 20–23 and 0–5 give London_Night, 11–19 London_Day,
        // 6–10 London_Morning. For example, hour 11 fails the night test and then passes the >= 11
        // test.
        Assert.Equal(hour >= 20 || hour < 6 ? "London_Night" : hour >= 11 ? "London_Day" : "London_Morning", SoundPlayer.Sound_Player_Source.clip.name);
        Assert.Empty(Host.Errors);
    }

    // Every car on the street drives on the country's side: right-hand traffic uses the near lane to the right.
    static void AssertDriveSide(MainMenuScene scene, IEnumerable<Transportation> cars, DriveDirection side)
    {
        // For each car, the lane (a Bottom spawn is the near lane) and the drive side decide the
        // direction: goesRight is true when right-hand traffic meets the near lane or left-hand
        // traffic meets the far lane. For example, LeftDrive with a Top spawn gives false ==
        // false, which is true, so the car must target SpawnPos_Top_R, face Right and have a
        // negative x scale.
        var spawn = scene.Traffic.TransportationSpawn;
        foreach (Transportation car in cars)
        {
            var status = car.TransportationAbilityValue;
            bool nearLane = status.SpawnPos == SpawnPos.Bottom;
            bool goesRight = (side == DriveDirection.RightDrive) == nearLane;
            Transform target = nearLane ? (goesRight ? spawn.SpawnPos_Bottom_R : spawn.SpawnPos_Bottom_L) : (goesRight ? spawn.SpawnPos_Top_R : spawn.SpawnPos_Top_L);
            Assert.Equal(target.position, status.TargetPos);
            Assert.Equal(goesRight ? TargetDirection.Right : TargetDirection.Left, status.TargetDir);
            // A right-going car is expected to be mirrored, with a negative x scale.
            Assert.Equal(goesRight, car.transform.localScale.x < 0);
        }
    }

    [Fact]
    public void J07_CarsKeepTheCountrysDriveSideAndBalloonsCarryWeeklyPrizes()
    {
        // No daily prize today: the gift stacker does not hold the street.
        Answer("CheckDailyPrize", "{\"ActivityReward\": null}");
        // Seeding Unity's random generator keeps the spawned cars the same from run to run.
        UnityEngine.Random.InitState(7);
        var scene = MainMenuScene.Build();
        // Six seconds lets the street fill; after that the CheckDailyPrize override is cleared
        // with null.
        Host.Run(6f);
        Server.SetResponse("CheckDailyPrize", null);

        var taiwan = UnityEngine.Object.FindObjectsOfType<Transportation>().ToList();
        Assert.NotEmpty(taiwan);
        Assert.All(taiwan, c => Assert.Contains(c.name.Replace("(Clone)", ""), new[] { "Scooter", "Taxi_TW", "Bus_TW" }));
        AssertDriveSide(scene, taiwan, DriveDirection.RightDrive);
        // A car with a sponsor's banner logs the banner once shown.
        Assert.Contains(Server.Requests, r => r.Path == Server.LogHubPath && r.Body.Contains("\"AD_ID\":\"AD_Tea\""));

        scene.Scroll.ChangeMenuCountry("Right");
        Host.Run(8f);
        // Cars spawned after the turn are told apart by leaving out those already found for
        // Taiwan; eight seconds gives the UK street time to fill.
        var london = UnityEngine.Object.FindObjectsOfType<Transportation>().Where(c => !taiwan.Contains(c)).ToList();
        Assert.NotEmpty(london);
        Assert.All(london, c => Assert.Contains(c.name.Replace("(Clone)", ""), new[] { "DoubleDecker", "Taxi_UK" }));
        AssertDriveSide(scene, london, DriveDirection.LeftDrive);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J07_TappingABalloonInCloseUpClaimsItsWeeklyPrize()
    {
        var scene = MainMenuScene.Build();
        Host.Run(0.5f);
        // Traffic is stopped so that only the balloons are looked for and tapped.
        scene.Traffic.StopTransportationController();

        scene.Balloons.StartHotAirBalloonController();
        Host.Run(1f);
        var balloons = UnityEngine.Object.FindObjectsOfType<HotAirBalloon>();
        var prized = balloons.Where(b => b.HasPrize && !b.IsVideo).ToList();
        // The data must give exactly two prize balloons that are not video balloons, plus a video
        // balloon for activity 156.
        Assert.Equal(2, prized.Count);
        Assert.Contains(balloons, b => b.IsVideo && b.HotAirBalloonRewardData.ActivityID == 156);

        // Out of close-up a tap does nothing; in close-up it claims the prize and shows it on the reward panel.
        var balloon = prized[0];
        int activity = balloon.HotAirBalloonRewardData.ActivityID;
        // A tap before the close-up change must send no claim.
        Host.SendMouse(balloon.gameObject, "OnMouseDown");
        Host.Frame();
        Assert.Empty(Sent("ReceiveActivityReward"));
        // The balloon's change handler is called directly with a close-up lens instead of moving
        // the camera.
        balloon.OnHotAirBalloonChanged(scene.Balloons, new HotAirBalloonChangeEventArgs { isBonus = true, CameraLens = CameraLensCategory.CloseUp });
        Host.SendMouse(balloon.gameObject, "OnMouseDown");
        Host.Run(0.5f);

        Assert.Contains("\"ActivityID\":" + activity, Assert.Single(Sent("ReceiveActivityReward")));
        var panel = UnityEngine.Object.FindObjectOfType<Assets.Resource.Common.RewardInfo>();
        Assert.NotNull(panel);
        // The reward panel gets one child for each reward in the stored prize with the same
        // activity ID.
        Assert.Equal(PlayerData.Instance.HotAirBalloonPrizeList.First(p => p.ActivityID == activity).RewardList.Count, panel.RewardPanel.transform.childCount);
        Assert.False(balloon.HasPrize);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J08_DailyPrizeFliesInAsAGiftThatOpensTheRewardPanel()
    {
        var scene = MainMenuScene.Build();
        Assets.Resource.UserInfo.GiftControl gift = null;
        // Polls for the gift for up to 500 frames and stops as soon as it appears; if it never
        // appears, gift stays null and the next assert fails.
        for (int i = 0; i < 500 && gift == null; i++)
        {
            Host.Frame();
            gift = UnityEngine.Object.FindObjectOfType<Assets.Resource.UserInfo.GiftControl>();
        }
        Assert.NotNull(gift);
        // The stacker is present with the gift, and nothing is claimed before the tap.
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<StackerControl>());
        Assert.Empty(Sent("ReceiveActivityReward"));

        Host.SendMouse(gift.gameObject, "OnMouseDown");
        Host.Run(0.5f);

        Assert.Contains("\"ActivityID\":" + PlayerData.Instance.DailyPrize.ActivityID, Assert.Single(Sent("ReceiveActivityReward")));
        var panel = UnityEngine.Object.FindObjectOfType<Assets.Resource.Common.RewardInfo>();
        var rows = panel.RewardPanel.GetComponentsInChildren<Assets.Resource.Common.RewardItem>();
        // Each row's quantity text matches the daily prize's rewards, in order.
        Assert.Equal(PlayerData.Instance.DailyPrize.RewardList.Select(r => r.Qty.ToString()), rows.Select(r => r.RewardQty.text));
        // The gift object is gone once it has been claimed.
        Assert.Null(UnityEngine.Object.FindObjectOfType<Assets.Resource.UserInfo.GiftControl>());
        Assert.Empty(Host.Errors);
    }
}
