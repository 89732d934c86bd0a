// Stand-in for UnityEngine.Animation (legacy): keeps one AnimationState per clip name asked for; Play() reports
// that the default clip started; no clip runs and no animation event fires by itself.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState state))
                {
                    state = new AnimationState();
                    states[name] = state;
                }
                return state;
            }
        }

        public bool Play()
        {
            return true;
        }
    }
}
