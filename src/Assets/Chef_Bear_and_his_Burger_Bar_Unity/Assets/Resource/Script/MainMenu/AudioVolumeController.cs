/*
 * Applies SoundPlayer's BGM or SFX volume to the AudioSource on this object once, at Start. Later
 * changes to SoundPlayer's volume are not picked up.
 */
using UnityEngine;

public class AudioVolumeController : MonoBehaviour
{
    public VolumeType AudioType;

    private void Start()
    {
        switch (AudioType)
        {
            case VolumeType.BGM:
                gameObject.GetComponent<AudioSource>().volume = SoundPlayer.Volume;
                break;

            case VolumeType.SFX:
                gameObject.GetComponent<AudioSource>().volume = SoundPlayer.VolumeSFX;
                break;
        }
    }
    public enum VolumeType
    {
        BGM,
        SFX
    }
}
