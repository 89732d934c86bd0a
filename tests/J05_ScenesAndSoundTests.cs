/*
 * Tests scene changes through Loading and the sound players. The constructor hooks
 * BuildLoadingScene to Host.SceneLoaded, so every load of Loading gets its bar and Loading
 * component. Dispose unhooks it, because Host is static and would otherwise keep the handler for
 * later tests.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class J05_ScenesAndSoundTests : GameTest
{
    public J05_ScenesAndSoundTests()
    {
        Host.SceneLoaded += BuildLoadingScene;
    }

    public override void Dispose()
    {
        Host.SceneLoaded -= BuildLoadingScene;
        base.Dispose();
    }

    // The Loading scene as it holds its objects: the bar's SpriteRenderer and the Loading component.
    private static void BuildLoadingScene(string scene)
    {
        if (scene == "Loading")
        {
            Add<SpriteRenderer>("Loading_Bar");
            Add<Loading>("Loading");
        }
    }

    /// <summary>
    /// This builds a ChangeScene button and fills its fields by name with the target scene, the
    /// trigger and the wait before leaving.
    /// </summary>
    private static ChangeScene SceneButton(string sceneName, ChangeButtonOption option, float waitTime = 0f)
    {
        var button = Add<ChangeScene>("SceneButton");
        Set(button, "SceneName", sceneName);
        Set(button, "ChangeButtonOption", option);
        Set(button, "WaitTime", waitTime);
        return button;
    }

    [Fact]
    public void J05_ChangeSceneGoesThroughLoadingAndWarmsTheFoodBundleForCooking()
    {
        // The food bundle is removed from the manager's bundle cache. The test can then see it
        // being loaded again while Loading leads to Cooking.
        var bundles = Get<Dictionary<string, AssetBundle>>(ResourcesLoadingManager.Instance(), "AssetBundleDic");
        bundles.Remove(GameConfig.FoodResource);
        var button = SceneButton("Cooking", ChangeButtonOption.OnPointerDown);
        Host.Frame();

        button.OnPointerDown(new PointerEventData());
        Assert.Equal("Loading", Host.SceneName);
        Assert.Equal("Cooking", Loading.NextScene);

        // After 20 frames, the bar shows a cucumber frame between 2 and 40 and the bundle is not
        // back yet. After 25 more, the bar shows the last frame, Cooking is active and the bundle
        // is loaded.
        Host.Frames(20);
        var bar = Host.Find("Loading_Bar").GetComponent<SpriteRenderer>();
        int shown = int.Parse(bar.sprite.name.Substring("Loading_Cucumber_".Length));
        Assert.InRange(shown, 2, 40);
        Assert.False(bundles.ContainsKey(GameConfig.FoodResource));

        Host.Frames(25);
        Assert.Equal("Loading_Cucumber_41", bar.sprite.name);
        Assert.Equal("Cooking", Host.SceneName);
        Assert.NotNull(bundles[GameConfig.FoodResource]);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(CountryCategory.TW_Winter, "LevelMap")]
    [InlineData(CountryCategory.UK, "MainMenu")]
    public void LevelMapOpensOnlyForTaiwanElseTheConditionPanelShows(CountryCategory country, string expectedScene)
    {
        CountryCategory kept = MainMenuController._CountryCategory;
        MainMenuController._CountryCategory = country;
        SceneManager.LoadScene("MainMenu");
        var panel = Make("Panel", Make("Canvas_EnterMapCondition").transform);
        panel.SetActive(false);
        var button = SceneButton("LevelMap", ChangeButtonOption.OnMouseUp, 1f);
        Host.Frame();

        Host.SendMouse(button.gameObject, "OnMouseDown");
        Host.SendMouse(button.gameObject, "OnMouseUp");
        // With a 1 s wait, the scene is still MainMenu at 0.9 s. At 1.1 s the change has begun,
        // and 45 frames let Loading finish. For a country other than Taiwan, the condition panel
        // shows instead.
        Host.Run(0.9f);
        Assert.Equal("MainMenu", Host.SceneName);
        Host.Run(0.2f);
        Host.Frames(45);
        MainMenuController._CountryCategory = kept;

        Assert.Equal(expectedScene, Host.SceneName);
        // The panel is null-checked because, after a move to LevelMap, the MainMenu objects have
        // been destroyed.
        Assert.Equal(expectedScene == "MainMenu", panel != null && panel.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void GoToScenceLoadsTheNamedSceneAtOnce()
    {
        var tools = Add<ButtonTools>("Canvas");
        var button = Add<Button>("Store", tools.transform);
        button.onClick.AddListener(() => tools.GoToScence("Store"));
        Host.Frame();

        // Invoked between frames, the load takes effect at once. The new scene and the destroyed
        // Canvas can therefore be checked without another frame.
        button.onClick.Invoke();

        Assert.Equal("Store", Host.SceneName);
        Assert.Null(GameObject.Find("Canvas"));
    }

    [Fact]
    public void J60_SoundPlaysBgmAndEffectsWithTheVolumesKeptInPlayerPrefs()
    {
        // The volumes are set before Host.Reset, and the first frame's asserts expect these values
        // on the music and effect sources.
        SoundPlayer.Volume = 0.3f;
        SoundPlayer.VolumeSFX = 0.8f;
        Host.Reset();

        var music = Add<AudioSource>("Music");
        music.gameObject.AddComponent<AudioVolumeController>();
        var effect = Add<AudioSource>("Effect");
        Set(effect.gameObject.AddComponent<AudioVolumeController>(), "AudioType", AudioVolumeController.VolumeType.SFX);
        var tools = Add<ButtonTools>("Canvas");
        Host.Frame();
        Assert.Equal(0.3f, music.volume);
        Assert.Equal(0.8f, effect.volume);

        var clip = Resources.Load<AudioClip>("MainMenu/Audio/BGM_MainMenu");
        tools.PlaySelectBGM(clip);
        tools.PlaySoundEffect();
        var bgm = GameObject.Find("BGM_Player").GetComponent<AudioSource>();
        var sfx = GameObject.Find("SFX_Player").GetComponent<AudioSource>();
        Assert.Same(clip, bgm.clip);
        Assert.True(bgm.loop && bgm.isPlaying);
        Assert.Equal(0.3f, bgm.volume);
        Assert.Equal("Button", sfx.clip.name);
        Assert.Equal(0.8f, sfx.volume);

        SoundManager.Instance.PlaySingleSound(clip);
        // The level map's settings slider, wired in the scene to LevelManager.SetBGMVolumnValue, moved by the user.
        GameObject map = Make("LevelManager");
        // The object is deactivated before LevelManager is added, so only the slider handler runs
        // and not the manager's own start-up.
        map.SetActive(false);
        var manager = map.AddComponent<LevelManager>();
        manager.ManagerObj.Slider_BGM = Add<Slider>("Slider_BGM");
        manager.ManagerObj.Slider_BGM.onValueChanged.AddListener(value => manager.SetBGMVolumnValue());
        manager.ManagerObj.Slider_BGM.value = 0.6f;
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("Volume"));
        Assert.Equal(0.6f, bgm.volume);
        // After a second on LevelMap, the effect player is gone. The BGM player keeps the slider's
        // 0.6 volume, and the SoundManager is still playing.
        SceneManager.LoadScene("LevelMap");
        Host.Run(1f);

        Assert.Null(GameObject.Find("SFX_Player"));
        Assert.Equal(0.6f, GameObject.Find("BGM_Player").GetComponent<AudioSource>().volume);
        Assert.True(GameObject.Find("SoundManager").GetComponent<AudioSource>().isPlaying);
        SoundPlayer.Volume = 0.5f;
        SoundPlayer.VolumeSFX = 0.5f;
        Assert.Empty(Host.Errors);
    }
}
