// Stand-in for UnityEngine.Behaviour: a component that can be enabled; toggling it on an active object sends
// OnEnable/OnDisable to a MonoBehaviour, and only enabled behaviours get Start/Update.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                {
                    return;
                }
                m_enabled = value;
                if (this is MonoBehaviour behaviour)
                {
                    EngineCore.EnabledChanged(behaviour);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_enabled && !ReferenceEquals(m_gameObject, null) && m_gameObject.activeInHierarchy; }
        }

        internal bool RawEnabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }
    }
}
