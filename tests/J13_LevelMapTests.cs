using Assets.Resource.Parameter;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J13_LevelMapTests : GameTest
{
    public override void Dispose()
    {
        Server.SetResponse("GetIngredientData", null);
        base.Dispose();
    }

    // ---------- the LevelMap scene, as the scene file holds it ----------

    private class Map
    {
        public LevelManager Manager;
        public GameObject Parent;
        public GameObject BadBusinessPanel;
    }

    private static GameObject Prefab(string name)
    {
        var holder = new GameObject("Prefab");
        holder.SetActive(false);
        return Make(name, holder.transform);
    }

    // The LevelManager object (inactive while its Inspector fields are set), then woken: Awake builds the map.
    private static Map BuildMap(params int[] landMarks)
    {
        MainMenuController._CountryCategory = CountryCategory.TW;
        var map = new Map();
        GameObject root = Make("LevelManager");
        root.SetActive(false);
        Add<UIManager>("UIManager", root.transform);
        GameObject canvas = Make("Canvas_UI", root.transform);
        map.BadBusinessPanel = Make("Info_BadBusiness", canvas.transform);
        map.BadBusinessPanel.SetActive(false);
        var bad = map.BadBusinessPanel.AddComponent<BadBusinessmanManager>();

        GameObject button = Prefab("LevelButton");
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        var control = button.AddComponent<LevelControl>();
        control.LevelObj.PhotoSort = Make("PhotoSort", button.transform);
        control.LevelObj.LevelText = Add<TextMeshProUGUI>("Num", button.transform);
        control.LevelObj.Stars = new[] { Make("S1", button.transform), Make("S2", button.transform), Make("S3", button.transform) };

        GameObject cover = Prefab("CoverPhoto");
        var photo = cover.AddComponent<LevelCoverPhoto>();
        photo.CoverPhotoBG = Add<Image>("BG", cover.transform);
        photo.CoverPhoto = Add<Image>("Photo", cover.transform);
        photo.BGType = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);

        var manager = root.AddComponent<LevelManager>();
        manager.ServerModel = true;
        manager.BadBusiness = bad;
        map.Parent = Make("Levels", root.transform);
        manager.ManagerObj.LevelParent = map.Parent;
        manager.ManagerObj.LevelBtn = control;
        manager.ManagerObj.CoverPhoto = cover;
        manager.ManagerObj.InfoCheck = Make("InfoCheck", canvas.transform);
        manager.ManagerObj.InfoCheck.SetActive(false);
        manager.ManagerObj.BtnOk = Add<Button>("Ok", manager.ManagerObj.InfoCheck.transform);
        manager.ManagerObj.BtnOk.gameObject.AddComponent<Image>();
        manager.ManagerObj.BtnNO = Add<Button>("No", manager.ManagerObj.InfoCheck.transform);
        manager.ManagerObj.ImageEnergy = Add<Image>("Energy", canvas.transform);
        manager.ManagerObj.TextBlackBoardEnergy = Add<TextMeshProUGUI>("EnergyText", canvas.transform);
        manager.landMarkInfo.TourMask = Make("TourMask", canvas.transform);
        manager.landMarkInfo.TouristGuide = Make("Guide", canvas.transform);
        manager.landMarkInfo.Sprite = Add<Image>("GuideSprite", canvas.transform);
        manager.landMarkInfo.Name = Add<TextMeshProUGUI>("GuideName", canvas.transform);
        manager.landMarkInfo.Content = Add<TextMeshProUGUI>("GuideContent", canvas.transform);
        foreach (int num in landMarks)
        {
            GameObject mark = Make("LandMark" + num, map.Parent.transform);
            mark.AddComponent<Image>();
            mark.AddComponent<Button>();
            var landMark = mark.AddComponent<LevelLandMark>();
            landMark.LandMarkNum = num;
            landMark.LandMarkObject = new[] { Add<Image>("Mark", mark.transform) };
        }
        map.Manager = manager;
        root.SetActive(true);
        Host.Frame();
        return map;
    }

    private static LevelControl Level(Map map, int num)
    {
        return map.Parent.transform.Find("LEVEL_" + num).GetComponent<LevelControl>();
    }

    [Fact]
    public void J13_LevelMapShowsServerStarsUnlocksCoverAndLandMarks()
    {
        Map map = BuildMap(1, 3);

        int twStages = GameData.StagesDictionary.Values.Count(s => s.Area == "TW");
        Assert.Equal(twStages, map.Manager.levelData.Count);
        // The server: stage 1 with 3 stars, stage 2 with 2 stars: 1 and 2 unlocked, 3 locked (2 stars are not enough).
        LevelControl one = Level(map, 1), two = Level(map, 2), three = Level(map, 3);
        Assert.True(one.LevelPass && two.LevelPass);
        Assert.False(three.LevelPass);
        Assert.Equal(3, one.LevelObj.Stars.Count(s => s.activeSelf));
        Assert.Equal(2, two.LevelObj.Stars.Count(s => s.activeSelf));
        Assert.Equal(5, UnitySingleton<PlayerData>.Instance.PlayerAchievementData.StarCollect);
        Assert.Equal((Vector3)new Vector2(GameData.StagesDictionary[1].PositionX, GameData.StagesDictionary[1].PositionY), one.transform.localPosition);
        // The player's photo sits on the button after the latest stage played (index 2 = LEVEL_3).
        Assert.NotNull(three.LevelObj.PhotoSort.GetComponentInChildren<LevelCoverPhoto>());
        Assert.Null(one.LevelObj.PhotoSort.GetComponentInChildren<LevelCoverPhoto>());
        // Land marks: over their stage, bright when the stage is unlocked, the guide on a tap.
        LevelLandMark mark1 = map.Parent.transform.Find("LandMark1").GetComponent<LevelLandMark>();
        LevelLandMark mark3 = map.Parent.transform.Find("LandMark3").GetComponent<LevelLandMark>();
        Assert.Equal(one.transform.localPosition + new Vector3(0, 35, 0), mark1.transform.localPosition);
        Assert.Equal(new Color(1, 1, 1), mark1.LandMarkObject[0].color);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), mark3.LandMarkObject[0].color);
        mark1.GetComponent<Button>().onClick.Invoke();
        Assert.True(map.Manager.landMarkInfo.TourMask.activeSelf);
        Assert.Equal(GameData.LandMarkDictionary[1].Name, map.Manager.landMarkInfo.Name.text);
        Assert.Empty(Host.Errors);
    }
}
