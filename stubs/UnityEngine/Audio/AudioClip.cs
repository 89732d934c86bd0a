// Stand-in for UnityEngine.AudioClip: an asset with a length in seconds (0 for a blank placeholder); no sound.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        private AudioClip()
        {
        }

        public float length { get; internal set; }
    }
}
