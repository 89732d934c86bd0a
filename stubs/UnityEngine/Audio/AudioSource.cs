// Stand-in for UnityEngine.AudioSource: keeps its settings; nothing is heard. It plays from Play() until Stop(),
// or, without loop, until its clip's length has passed in unscaled time (never without a clip).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private float volumeValue = 1f;
        private bool playing;
        private float startTime;

        public AudioClip clip { get; set; }

        public float volume
        {
            get { return volumeValue; }
            set { volumeValue = Mathf.Clamp(value, 0f, 1f); }
        }

        public float pitch { get; set; } = 1f;

        public bool loop { get; set; }

        public bool playOnAwake { get; set; } = true;

        public bool isPlaying
        {
            get
            {
                if (!playing || clip == null)
                {
                    return false;
                }
                return loop || Time.realtimeSinceStartup - startTime < clip.length;
            }
        }

        public void Play()
        {
            playing = true;
            startTime = Time.realtimeSinceStartup;
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
