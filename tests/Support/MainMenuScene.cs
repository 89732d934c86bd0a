/*
 * Builds a working copy of the MainMenu scene in code for tests and returns the main components
 * for inspection. Build first sets the static root, which every helper parents under, and keeps it
 * inactive while RegisterPrefabs hands Host the Resources objects the menu loads. It then creates
 * the sky, balloons, traffic and carousel and fills their Inspector fields, and only then
 * activates the objects. LocalHour repeats the menu's local-time sum so tests can predict which
 * time of day the menu picks.
 */
using Assets.Resource.Common;
using Assets.Resource.Common.Script.DataAccess.AD_Log;
using Assets.Resource.MainMenu;
using Assets.Resource.UserInfo;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// The MainMenu scene as it holds the country carousel, the sky, the street traffic, the hot-air balloons and the
// daily prize, with the Resources prefabs they load (cars, balloons, the gift stacker, the reward panel).
public class MainMenuScene
{
    public MainMenuController Menu;
    public MenuScroll Scroll;
    public ScrollRect ScrollRect;
    public SkyController Sky;
    public TransportationController Traffic;
    public HotAirBalloonController Balloons;
    /// <summary>
    /// Two named road sprites that are handed to the traffic controller's RoadImageArray, so a test
    /// can check which one the road image ends up showing.
    /// </summary>
    public Sprite[] Roads = { new Sprite { name = "RoadRight" }, new Sprite { name = "RoadLeft" } };

    public static MainMenuScene Build(bool withRewardSystem = true)
    {
        var s = new MainMenuScene();
        // The root must be set before RegisterPrefabs and every Obj call, because they all parent
        // under it; it is static, so each Build replaces the previous scene's root.
        root = new GameObject("MainMenu").transform;
        root.gameObject.SetActive(false);
        RegisterPrefabs();
        var camera = Obj("Main Camera").AddComponent<Camera>();
        camera.gameObject.tag = "MainCamera";
        var tutorial = Obj("TutorialSystem").AddComponent<TutorialSystem_Manager>();
        tutorial.TeachKey = "J06_NoTutorial";

        // The sky, under a parent away from the origin.
        var skyRoot = Obj("SkyRoot");
        // With worldPositionStays false in Obj, children of this parent keep local zero and sit at
        // world (3, 7, 0), so local and world positions differ.
        skyRoot.transform.position = new Vector3(3f, 7f, 0f);
        s.Sky = Child<SkyController>("SkyController", skyRoot.transform);
        s.Sky.Sky.SkyObj = Obj("Sky");
        s.Sky.Sky.SkyObj.transform.SetParent(skyRoot.transform, false);
        s.Sky.Cloud.CloudObj = Obj("Cloud");
        s.Sky.Cloud.CloudObj.AddComponent<Animator>();
        // A null parent falls back to the scene root in Obj, so this cloud sprite is not under the
        // sky parent.
        s.Sky.Cloud.CloudObjList = new List<GameObject> { Child<SpriteRenderer>("Cloud1", null).gameObject };
        s.Sky.Cloud.StarObj = Obj("Star");

        // The hot-air balloons and the street.
        s.Balloons = Obj("HotAirBalloonController").AddComponent<HotAirBalloonController>();
        s.Balloons.Main.BoundSpawnPos_LeftTopList = new List<Transform> { At("BalloonLeftTop", -6f, 4f) };
        // The right-bottom side gets two spawn points and the left-top side one, so the lists have
        // different lengths.
        s.Balloons.Main.BoundSpawnPos_RightBottomList = new List<Transform> { At("BalloonRightBottom", 6f, 1f), At("BalloonRightBottom2", 6f, 2f) };
        s.Balloons.Main.HotAirBalloonVideoObj = Prefab("HotAirBalloon_Video");
        // The same object serves as the controller's field and as the asset loaded by that path.
        Host.RegisterAsset("J06/HotAirBalloon_Video", s.Balloons.Main.HotAirBalloonVideoObj);
        s.Traffic = Obj("TransportationController").AddComponent<TransportationController>();
        s.Traffic.TransportationSpawn.SpawnPos_Bottom_L = At("Bottom_L", -8f, -3f);
        s.Traffic.TransportationSpawn.SpawnPos_Bottom_R = At("Bottom_R", 8f, -3f);
        s.Traffic.TransportationSpawn.SpawnPos_M = At("M", 0f, 0f);
        s.Traffic.TransportationSpawn.SpawnPos_Top_L = At("Top_L", -8f, -1f);
        s.Traffic.TransportationSpawn.SpawnPos_Top_R = At("Top_R", 8f, -1f);
        var plane = Prefab("Airplane");
        plane.AddComponent<Animator>();
        // The flight path runs from the lower right through the origin to the upper left.
        plane.AddComponent<TransportationAirplane>().TransportationAirPathList = new List<Vector3> { new Vector3(6f, -3f, 0f), new Vector3(0f, 0f, 0f), new Vector3(-9f, 5f, 0f) };
        s.Traffic.TransportationAirObjList = new List<GameObject> { plane };
        Host.RegisterAsset("J06/Airplane", plane);
        s.Traffic.RoadImage = Obj("Road").AddComponent<Image>();
        s.Traffic.RoadImageArray = s.Roads;
        s.Traffic.HotAirBalloonController = s.Balloons;

        // The carousel: three countries on the screen, one prefab per country.
        var menu = Obj("MainMenuController");
        // The menu object is made inactive on its own so MainMenuController does not wake before
        // its fields are filled, even though the root is still inactive as well.
        menu.SetActive(false);
        s.Menu = menu.AddComponent<MainMenuController>();
        s.Menu.SkyController = s.Sky;
        s.Menu.TransportationController = s.Traffic;
        s.ScrollRect = Child<ScrollRect>("MenuScroll", null);
        s.Scroll = s.ScrollRect.gameObject.AddComponent<MenuScroll>();
        s.Menu.MenuScrollObj = s.ScrollRect.gameObject;
        s.Menu.CountryGroup = Obj("CountryGroup");
        s.Menu.CountryGroup.transform.SetParent(s.ScrollRect.transform, false);
        s.Menu.CountryItemObjList = new List<GameObject>();
        // One prefab per CountryCategory value, each registered under "J06/Country/<value>" and
        // kept in CountryItemObjList; the three items built below are the ones already on the
        // screen under CountryGroup.
        foreach (CountryCategory country in Enum.GetValues(typeof(CountryCategory)))
        {
            GameObject item = CountryItem(country.ToString(), null);
            Host.RegisterAsset("J06/Country/" + country, item);
            s.Menu.CountryItemObjList.Add(item);
        }
        s.Menu.CountryItemList = new List<GameObject>
        {
            CountryItem("UK_Winter", s.Menu.CountryGroup.transform),
            CountryItem("TW", s.Menu.CountryGroup.transform),
            CountryItem("UK", s.Menu.CountryGroup.transform),
        };
        s.Menu.MenuStore = Obj("MenuStore");
        s.Menu.MenuStore.AddComponent<EasingFunc>();
        var map = Obj("BtnMap");
        map.AddComponent<Image>();
        map.AddComponent<Animator>();
        var mapButton = map.AddComponent<ButtonAction>();
        // Sprites gives names with the index appended, so this list holds Map0 to Map3.
        mapButton.ButtonSpriteList = Sprites("Map", 4).ToList();
        mapButton.ButtonPromptImage = Obj("MapPrompt").AddComponent<Image>();
        mapButton.ButtonPromptSpriteList = Sprites("MapPrompt", 4).ToList();
        s.Menu.BtnMapObj = map;
        s.Menu.LogoBear = Obj("LogoBear");
        s.Menu.LogoTips = Obj("LogoTips");
        s.Menu.LogoCountry = Obj("LogoCountry").AddComponent<Image>();
        s.Menu.LogoCountySpriteList = Sprites("Logo", 4);
        s.Menu.LogoCountryName = Obj("LogoCountryName").AddComponent<Text>();
        s.Menu.SystemIcon = new MainMenuController.SystemIconComponent
        {
            GiftImage = Obj("Gift").AddComponent<Image>(),
            FriendImage = Obj("Friend").AddComponent<Image>(),
            MailImage = Obj("Mail").AddComponent<Image>(),
            SettingImage = Obj("Setting").AddComponent<Image>(),
            GiftSpriteArray = Sprites("Gift", 3),
            FriendSpriteArray = Sprites("Friend", 3),
            MailSpriteArray = Sprites("Mail", 3),
            SettingSpriteArray = Sprites("Setting", 3),
        };
        s.Menu.MorningSoundBGM = Clip("MainMenu/Audio/BGM_Morning");
        s.Menu.DaySoundBGM = Clip("MainMenu/Audio/BGM_Day");
        s.Menu.NightSoundBGM = Clip("MainMenu/Audio/BGM_Night");
        s.Menu.Taipei_TipSoundList = new[] { Clip("MainMenu/Audio/Taipei_Morning"), Clip("MainMenu/Audio/Taipei_Day"), Clip("MainMenu/Audio/Taipei_Night") };
        s.Menu.London_TipSoundList = new[] { Clip("MainMenu/Audio/London_Morning"), Clip("MainMenu/Audio/London_Day"), Clip("MainMenu/Audio/London_Night") };
        // Passing false leaves the scene without a RewardSystemController.
        if (withRewardSystem)
        {
            Obj("RewardSystem").AddComponent<RewardSystemController>();
        }
        // The menu becomes active again while the root is still inactive; it wakes only once the
        // root is turned on in the next step.
        menu.SetActive(true);
        root.gameObject.SetActive(true);
        return s;
    }

    // The cars, balloons, gift stacker and reward panel that the main menu loads from Resources.
    static void RegisterPrefabs()
    {
        // One set shared by cars and balloons across all countries: Where calls Add lazily, and
        // Add returns false for a name already seen, so each prefab is registered once and a
        // balloon with a car's name is skipped.
        var names = new HashSet<string>();
        foreach (CountryDataModel country in MainMenuData._CountryDictionary.Values)
        {
            foreach (TransportationItem car in country.SourceTransportationObjStrList.Where(c => names.Add(c.TransportationItemStr)))
            {
                var prefab = Prefab(car.TransportationItemStr);
                var self = prefab.AddComponent<TransportationSelf>();
                self.TransportationSprite = Child<SpriteRenderer>("Body", prefab.transform);
                // The exception sprite is only a named sprite, "<car>_Right", with no picture.
                self.ExceptionSprite = new Sprite { name = car.TransportationItemStr + "_Right" };
                self.AdSprite = Child<SpriteRenderer>("Ad", prefab.transform);
                self.AdDataList = new List<TransportationSelf.AD_DataModel>
                {
                    new TransportationSelf.AD_DataModel { AD_ID = "AD_Tea", AdSprite = new Sprite { name = "AD_Tea" } },
                };
                prefab.AddComponent<AD_Log>().enabled = false;
                Host.RegisterAsset("MainMenu/Prefab/Transportation/" + car.TransportationItemStr, prefab);
            }
            foreach (HotAirBalloonItem balloon in country.SourceHotAirBalloonObjStrList.Where(b => names.Add(b.HotAirBalloonItemStr)))
            {
                Host.RegisterAsset("MainMenu/Prefab/HotAirBalloon/" + balloon.HotAirBalloonItemStr, Prefab(balloon.HotAirBalloonItemStr));
            }
        }

        var stacker = Prefab("Gift_Stacker");
        var control = stacker.AddComponent<StackerControl>();
        // Six child renderers, Body0 to Body5, make up the stacker's body array.
        control.Body = Enumerable.Range(0, 6).Select(i => Child<SpriteRenderer>("Body" + i, stacker.transform)).ToArray();
        control.AnimCtrl = stacker.AddComponent<Animator>();
        control.MovePos = new[] { new Vector3(2f, 0f, 0f), new Vector3(-5f, 0f, 0f) };
        // The gift box is registered on its own path and also linked from the stacker, so both
        // ways of reaching it give the same object.
        var box = Prefab("GiftBox");
        Child<SpriteRenderer>("Box", box.transform).gameObject.AddComponent<GiftControl>();
        control.GiftBox = box;
        Host.RegisterAsset("J06/GiftBox", box);
        Host.RegisterAsset("MainMenu/Prefab/Transportation/Gift_Stacker", stacker);

        var panel = Prefab("Canvas_RewardPanel");
        var info = panel.AddComponent<RewardInfo>();
        info.RewardPanel = Obj("RewardPanel");
        info.RewardPanel.transform.SetParent(panel.transform, false);
        // The reward row is a separate registered object that the panel points at through
        // RewardItemPrefab.
        var row = Prefab("RewardItem");
        var item = row.AddComponent<RewardItem>();
        item.RewardImage = Child<Image>("Image", row.transform);
        item.RewardQty = Child<TextMeshProUGUI>("Qty", row.transform);
        info.RewardItemPrefab = row;
        Host.RegisterAsset("J06/RewardItem", row);
        Host.RegisterAsset("Common/Prefab/UI/Canvas_RewardPanel", panel);
    }

    /// <summary>
    /// A country item holds a mountain with an animator, a 1500 by 300 landmark strip laid out
    /// horizontally and auto-scrolled, and a country mark image.
    /// </summary>
    static GameObject CountryItem(string name, Transform parent)
    {
        var go = Obj(name, parent);
        var item = go.AddComponent<MainMenuItem>();
        item.MountainObj = Obj("Mountain");
        item.MountainObj.transform.SetParent(go.transform, false);
        item.MountainObj.AddComponent<Animator>();
        var landMarks = Obj("LandMarks");
        landMarks.transform.SetParent(go.transform, false);
        landMarks.AddComponent<RectTransform>().sizeDelta = new Vector2(1500f, 300f);
        landMarks.AddComponent<HorizontalLayoutGroup>();
        item.LandMarkObj = landMarks;
        item.LandMarkAutoScroll = landMarks.AddComponent<AutoScroll>();
        item.CountryMarkObj = Obj("CountryMark");
        item.CountryMarkObj.transform.SetParent(go.transform, false);
        item.CountryMark = item.CountryMarkObj.AddComponent<Image>();
        return go;
    }

    /// <summary>
    /// Shared by every helper below; before Build sets it, objects would be parented to nothing.
    /// </summary>
    static Transform root;

    // Built under the inactive scene root, so that Awake runs once the Inspector fields are set.
    static GameObject Obj(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        // worldPositionStays false keeps the new object's local position at zero under its parent.
        go.transform.SetParent(parent ?? root, false);
        return go;
    }

    /// <summary>
    /// Prefab objects sit under the scene root like any other, so they become active along with the
    /// scene when Build turns the root on.
    /// </summary>
    static GameObject Prefab(string name)
    {
        return Obj(name);
    }

    static T Child<T>(string name, Transform parent) where T : Component
    {
        var go = Obj(name, parent);
        return go.AddComponent<T>();
    }

    static Transform At(string name, float x, float y)
    {
        var go = Obj(name);
        go.transform.position = new Vector3(x, y, 0f);
        return go.transform;
    }

    static Sprite[] Sprites(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
    }

    static AudioClip Clip(string path)
    {
        // Resources.Load returns null when no clip exists at the path, so a missing clip leaves
        // the field null.
        return Resources.Load<AudioClip>(path);
    }

    // The country's local hour, as the menu reads it from Country.json.
    public static int LocalHour(CountryCategory country)
    {
        // The hour is wrapped twice because C# % keeps the sign: at 22 UTC with +8 it gives 30 %
        // 24 = 6; at 2 UTC with -5 it gives -3 % 24 = -3, then (-3 + 24) % 24 = 21.
        return ((DateTime.UtcNow.Hour + MainMenuData._CountryDictionary[country].CountryUTCTimeDifference) % 24 + 24) % 24;
    }
}
