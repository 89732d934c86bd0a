// Stand-in for UnityEngine.AnimationState: the playback speed of a legacy Animation's clip; no clip runs.
namespace UnityEngine
{
    public class AnimationState
    {
        public float speed { get; set; } = 1f;
    }
}
