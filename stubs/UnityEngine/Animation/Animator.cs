// Stand-in for UnityEngine.Animator: keeps parameters, triggers and the state last played (GetCurrentAnimatorStateInfo
// answers from it); no controller logic or clip runs and no animation event fires by itself.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly HashSet<string> triggers = new HashSet<string>();
        private string state = "";

        public float speed { get; set; } = 1f;

        public bool applyRootMotion { get; set; }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public void SetTrigger(string name)
        {
            // A trigger stays set here; in Unity, the transition that uses it resets it.
            triggers.Add(name);
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        public void SetInteger(string name, int value)
        {
            ints[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public void Play(string stateName)
        {
            state = stateName ?? "";
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // Every layer index gives the state last played; Unity keeps a state per layer.
            return new AnimatorStateInfo(state, 0f);
        }

        // No transition runs: a state played is current at once, and there is no next state.
        public bool IsInTransition(int layerIndex)
        {
            return false;
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo("", 0f);
        }

        // For the host and tests: a parameter's value (a set trigger reads true), or null when never set.
        internal object Parameter(string name)
        {
            if (bools.TryGetValue(name, out bool b))
            {
                return b;
            }
            if (ints.TryGetValue(name, out int i))
            {
                return i;
            }
            if (floats.TryGetValue(name, out float f))
            {
                return f;
            }
            return triggers.Contains(name) ? (object)true : null;
        }

        // The current state has a clip when a controller is set.
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            return runtimeAnimatorController != null ? new AnimatorClipInfo[1] : new AnimatorClipInfo[0];
        }
    }
}
