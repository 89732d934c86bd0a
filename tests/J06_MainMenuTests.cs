using Assets.Resource.MainMenu;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class J06_MainMenuTests : GameTest
{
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

    static string Bgm(int hour)
    {
        return hour >= 6 && hour < 11 ? "BGM_Morning" : hour >= 11 && hour < 20 ? "BGM_Day" : "BGM_Night";
    }

    [Fact]
    public void J06_CarouselTurnsToTheNextCountryWithItsSkyRoadAndMusic()
    {
        var scene = MainMenuScene.Build();
        Host.Frame();

        Assert.Equal(CountryCategory.TW, MainMenuController._CountryCategory);
        Assert.Equal(SkyTime(MainMenuScene.LocalHour(CountryCategory.TW)), MainMenuController._SkyTimeEnum);
        Assert.Equal(Bgm(MainMenuScene.LocalHour(CountryCategory.TW)), SoundPlayer.BGM_Player_Source.clip.name);

        // The arrow button turns the carousel one country to the right: UK, left-hand traffic, London time.
        scene.Scroll.ChangeMenuCountry("Right");
        Host.Run(0.6f);

        Assert.Equal(CountryCategory.UK, MainMenuController._CountryCategory);
        Assert.Equal(new[] { "TW", "UK", "TW_Winter" }, scene.Menu.CountryItemList.Select(c => c.name.Replace("(Clone)", "")));
        Assert.Equal(scene.Roads[1], scene.Traffic.RoadImage.sprite);
        int hour = MainMenuScene.LocalHour(CountryCategory.UK);
        Assert.Equal(SkyTime(hour), MainMenuController._SkyTimeEnum);
        Assert.Equal(Bgm(hour), SoundPlayer.BGM_Player_Source.clip.name);
        Assert.Equal(hour >= 20 || hour < 6 ? "London_Night" : hour >= 11 ? "London_Day" : "London_Morning", SoundPlayer.Sound_Player_Source.clip.name);
        Assert.Empty(Host.Errors);
    }
}
