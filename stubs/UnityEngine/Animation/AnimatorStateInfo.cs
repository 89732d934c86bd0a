// Stand-in for UnityEngine.AnimatorStateInfo: the state an Animator was last told to play. No clip runs, so the
// length is 0 and the normalized time stays where the state started.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly string stateName;

        internal AnimatorStateInfo(string stateName, float normalizedTime)
        {
            this.stateName = stateName ?? "";
            this.normalizedTime = normalizedTime;
        }

        public float length
        {
            get { return 0f; }
        }

        public float normalizedTime { get; }

        // A state is named as played ("Open") or with its layer ("Base Layer.Open").
        public bool IsName(string name)
        {
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(stateName))
            {
                return false;
            }
            return name == stateName || name == "Base Layer." + stateName || "Base Layer." + name == stateName;
        }
    }
}
