/*
 * Shared audio helpers. They keep music and sound-effect volumes in PlayerPrefs, and provide
 * one-shot effect players, a looping effect player attached under a given parent, one music player
 * kept across scene loads, and one shared sound player. Players are plain GameObjects created
 * under fixed names, and later calls find them again by those names. The names are the state that
 * links separate calls.
 */
using UnityEngine;

/// <summary>
/// Event payload that carries a single clip.
/// </summary>
public class SoundPack : System.EventArgs
{
    public AudioClip clip { get; set; }
}

public class SoundPlayer : MonoBehaviour
{
    public static GameObject Sound_Player;
    public static AudioSource Sound_Player_Source;
    public static GameObject BGM_Player;
    public static AudioSource BGM_Player_Source;

    static float _Volume = 1.0f;
    static float _VolumeSFX;

    /// <summary>
    /// Every read goes through PlayerPrefs, and the first access stores a default of 0.5. Setting
    /// the value saves it and applies it at once to the music player if one exists.
    /// </summary>
    public static float Volume
    {
        get
        {
            if (!PlayerPrefs.HasKey("Volume"))
            {
                PlayerPrefs.SetFloat("Volume", 0.5f);
            }
            _Volume = PlayerPrefs.GetFloat("Volume");
            return _Volume;
        }

        set
        {
            PlayerPrefs.SetFloat("Volume", value);
            _Volume = value;
            if (BGM_Player_Source != null)
            {
                BGM_Player_Source.volume = _Volume;
            }
        }
    }

    /// <summary>
    /// Saved like Volume, but read only when a player starts, so a change does not reach effects
    /// already playing.
    /// </summary>
    public static float VolumeSFX
    {
        get
        {
            if (!PlayerPrefs.HasKey("VolumeSFX"))
            {
                PlayerPrefs.SetFloat("VolumeSFX", 0.5f);
            }
            _VolumeSFX = PlayerPrefs.GetFloat("VolumeSFX");
            return _VolumeSFX;
        }

        set
        {
            PlayerPrefs.SetFloat("VolumeSFX", value);
            _VolumeSFX = value;
        }
    }

    public static void ButtonSFX()
    {
        string str = "Common/Audio/UI/Button";
        AudioClip clip = Resources.Load<AudioClip>(str);
        PlaySFX(clip);
    }

    public static void Cash()
    {
        string str = "Cooking/Audio/Cashier";
        AudioClip clip = Resources.Load<AudioClip>(str);
        PlaySFX(clip);
    }

    //-- 建立一個音效撥放器，放上後會在播放完畢後自動刪除
    public static void PlaySFX(AudioClip clip)
    {
        GameObject Player_Node = new GameObject();
        Player_Node.name = "SFX_Player";
        AudioSource Player = Player_Node.AddComponent<AudioSource>();
        Player.playOnAwake = false;

        if (clip != null)
        {
            Player.clip = clip;
            Player.volume = VolumeSFX;
            Player.Play();
            Destroy(Player.gameObject, clip.length + 0.5f);
        }
        else
        {
            Destroy(Player.gameObject, 0.5f);
        }
    }

    //-- 用在爛頭蟹產生者上 在還沒播放時會 持續生成小王八點音效 結果會無限蹲玩 
    public static void PlaySFX(AudioClip clip, Transform Parent, bool Stop = false)
    {
        // The looping player is a child named after the parent, so each parent has at most one. A
        // repeat call while it exists does nothing, and a call with Stop true destroys it 0.5 s
        // later if it is playing.
        if (Parent.FindChild("SFX_Player_" + Parent.gameObject.name))
        {
            if (Stop)
            {
                GameObject Player_Node = Parent.FindChild("SFX_Player_" + Parent.gameObject.name).gameObject;
                AudioSource Player = Player_Node.GetComponent<AudioSource>();
                if (Player.isPlaying)
                {
                    Destroy(Player.gameObject, 0.5f);
                }
                return;
            }
            else
            {
                return;
            }
        }

        // This name check searches the whole scene, so an object with the same name anywhere else
        // also prevents a new player.
        if (!GameObject.Find("SFX_Player_" + Parent.gameObject.name) && Stop == false)
        {
            GameObject Player_Node = new GameObject();
            Player_Node.name = "SFX_Player_" + Parent.gameObject.name;
            Player_Node.transform.SetParent(Parent);
            AudioSource Player = Player_Node.AddComponent<AudioSource>();

            Player.playOnAwake = false;

            if (clip != null)
            {
                Player.clip = clip;
                Player.volume = VolumeSFX;
                Player.loop = true;
                Player.Play();
            }
            else
            {
                Destroy(Player.gameObject, 0.5f);
            }
        }
        else
        {
            if (Stop && Parent.FindChild("SFX_Player_" + Parent.gameObject.name))
            {
                GameObject Player_Node = Parent.FindChild("SFX_Player_" + Parent.gameObject.name).gameObject;
                AudioSource Player = Player_Node.GetComponent<AudioSource>();
                if (Player.isPlaying)
                {
                    Destroy(Player.gameObject, 0.5f);
                }
                else
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// The first call creates a looping player that survives scene loads and stores it in the
    /// static fields. Later calls reuse the stored player and restart it with the new clip, even if
    /// it is the same clip, without applying Volume again.
    /// </summary>
    public static void PlayBGM(AudioClip clip)
    {
        if (!GameObject.Find("BGM_Player"))
        {
            GameObject Player_Node = new GameObject();
            Player_Node.name = "BGM_Player";
            BGM_Player = Player_Node;
            BGM_Player_Source = BGM_Player.AddComponent<AudioSource>();

            BGM_Player_Source.playOnAwake = false;
            BGM_Player_Source.loop = true;
            BGM_Player_Source.clip = clip;
            BGM_Player_Source.volume = Volume;
            BGM_Player_Source.Play();
            DontDestroyOnLoad(BGM_Player);
        }
        else
        {
            BGM_Player_Source = BGM_Player.GetComponent<AudioSource>();
            BGM_Player_Source.clip = clip;
            BGM_Player_Source.Play();
        }
    }

    /// <summary>
    /// One shared non-looping source, so a new clip cuts off whatever was playing. The node is not
    /// kept across scene loads, so a new one is created after a load.
    /// </summary>
    public static void PlaySound(AudioClip clip)
    {
        if (!GameObject.Find("Sound_Player"))
        {
            GameObject Player_Node = new GameObject();
            Player_Node.name = "Sound_Player";
            Sound_Player = Player_Node;
            Sound_Player_Source = Sound_Player.AddComponent<AudioSource>();
            Sound_Player_Source.playOnAwake = false;

            Sound_Player_Source.clip = clip;
            Sound_Player_Source.volume = VolumeSFX;
            Sound_Player_Source.Play();
        }
        else
        {
            Sound_Player_Source.clip = clip;
            Sound_Player_Source.volume = VolumeSFX;
            Sound_Player_Source.Play();
        }
    }
}
