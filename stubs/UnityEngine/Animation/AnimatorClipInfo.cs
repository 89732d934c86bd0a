// Stand-in for UnityEngine.AnimatorClipInfo: one entry per clip of the current state; only the count is read.
namespace UnityEngine
{
    public struct AnimatorClipInfo
    {
    }
}
