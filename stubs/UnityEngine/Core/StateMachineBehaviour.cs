// Stand-in for UnityEngine.StateMachineBehaviour: the base of scripts attached to Animator states. No state machine
// runs here, so nothing calls these by itself; a host or test may call them.
namespace UnityEngine
{
    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }
}
