// Stand-in for UnityEngine.RuntimeAnimatorController: an asset reference that an Animator keeps; no states run.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        protected RuntimeAnimatorController()
        {
        }
    }
}
