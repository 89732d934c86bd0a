/*
 * Persistent audio singleton with one looping music source on its own object and one reusable
 * source for tip sounds. It also makes a new short-lived object for each one-shot effect, so
 * effects can overlap.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : UnitySingleton<SoundManager> {

	public AudioSource MusicSource;                  
	private AudioSource tipSource;
	public AudioSource EfxSource;
	public AudioClip TestSound;

    public float lowPitchRange = .95f;
	public float highPitchRange = 1.05f;

    public override void Awake()
    {
        DontDestroyOnLoad(gameObject);
        gameObject.name = "SoundManager";
        // Uses the AudioSource that RequireComponent guarantees on this object as the looping
        // music channel.
        MusicSource = GetComponent<AudioSource>();
        MusicSource.loop = true;
    }
  
  
  	// Use this for initialization
  	void Start ()
	{
	}

	public void PlaySingleSound (AudioClip clip)
	{
		MusicSource.clip = clip;
		MusicSource.Play ();
    }

	public void StopSound ()
	{
		MusicSource.Stop ();
	}

	public void PlayOnceSound(AudioClip clip)
	{
		// Created on first use and then reused, so a new tip sound cuts off the one still playing.
		// The object is not kept across loads; after a scene change the destroyed source compares
		// equal to null and is rebuilt.
		if(tipSource == null)
		{
			GameObject tipSoundGo = new GameObject("TipSound");

            tipSource = tipSoundGo.AddComponent<AudioSource>();
		}

		tipSource.clip = clip;
		tipSource.Play ();
	}

	public void PlayOnceSFX(AudioClip clip)
	{
		GameObject SFX = new GameObject("SFX");
		AudioSource instance = SFX.AddComponent<AudioSource>();
		
		instance.clip = clip;
		instance.Play ();
		
		// Destroyed once the clip's length has passed.
		Destroy(SFX, clip.length);
    }
    
    /// <summary>
    /// The clip index is drawn from 0 to clips.Length - 1, and the pitch from 0.95 to 1.05. With no
    /// clips, clips[0] throws IndexOutOfRangeException.
    /// </summary>
    public void RandomizeSfx (params AudioClip [] clips)
	{
		// int clip
		int randomIndex = Random.Range (0, clips.Length);

		// float pitch
		float randomPitch = Random.Range (lowPitchRange, highPitchRange);

		EfxSource.pitch = randomPitch;
		EfxSource.clip = clips [randomIndex];
		EfxSource.Play ();
	}
}
