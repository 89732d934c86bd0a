// Stand-in for UnityEngine.Transform: position, rotation and scale relative to the parent, the children in order,
// Find/FindChild by "A/B" paths (inactive children included). Reparenting runs the activation messages it implies.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 m_localPosition = Vector3.zero;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;
        internal Transform m_parent;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_localRotation; }
            set { m_localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        public Vector3 position
        {
            get { return ReferenceEquals(m_parent, null) ? m_localPosition : m_parent.PointToWorld(m_localPosition); }
            set { m_localPosition = ReferenceEquals(m_parent, null) ? value : m_parent.PointToLocal(value); }
        }

        public Quaternion rotation
        {
            get { return ReferenceEquals(m_parent, null) ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = ReferenceEquals(m_parent, null) ? value : TransformMath.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 right
        {
            get { return rotation * new Vector3(1f, 0f, 0f); }
            set { rotation = TransformMath.FromToRotation(new Vector3(1f, 0f, 0f), value); }
        }

        internal Vector3 lossyScale
        {
            get { return ReferenceEquals(m_parent, null) ? m_localScale : TransformMath.Scale(m_parent.lossyScale, m_localScale); }
        }

        public Transform root
        {
            get { return ReferenceEquals(m_parent, null) ? this : m_parent.root; }
        }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            // An index out of range throws the List indexer's ArgumentOutOfRangeException here;
            // Unity throws a UnityException ("Transform child out of bounds").
            return children[index];
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, m_parent))
            {
                return;
            }
            if (!ReferenceEquals(parent, null) && (ReferenceEquals(parent, this) || parent.IsBelow(this)))
            {
                Debug.LogError("SetParent: a transform cannot become a child of itself or of its own child.");
                return;
            }
            GameObject go = m_gameObject;
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            bool wasActive = go.activeInHierarchy;
            bool keptOnLoad = !ReferenceEquals(m_parent, null) && Root().m_gameObject.dontDestroyOnLoad;

            if (!ReferenceEquals(m_parent, null))
            {
                m_parent.children.Remove(this);
            }
            m_parent = parent;
            if (!ReferenceEquals(parent, null))
            {
                parent.children.Add(this);
            }
            else if (keptOnLoad)
            {
                go.dontDestroyOnLoad = true;
            }

            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                localScale = ReferenceEquals(parent, null) ? worldScale : TransformMath.Divide(worldScale, parent.lossyScale);
            }

            bool asset = ReferenceEquals(parent, null) ? go.isAsset : parent.m_gameObject.isAsset;
            if (asset != go.isAsset)
            {
                EngineCore.SetAssetTree(go, asset);
            }
            EngineCore.ActiveChanged(go, wasActive);
        }

        internal bool IsBelow(Transform ancestor)
        {
            for (Transform t = m_parent; !ReferenceEquals(t, null); t = t.m_parent)
            {
                if (ReferenceEquals(t, ancestor))
                {
                    return true;
                }
            }
            return false;
        }

        internal Transform Root()
        {
            Transform t = this;
            while (!ReferenceEquals(t.m_parent, null))
            {
                t = t.m_parent;
            }
            return t;
        }

        // "A/B/C": each step is the first child of that name, active or not.
        public Transform Find(string n)
        {
            if (n == null)
            {
                return null;
            }
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        // Legacy name of Find (quirk 2).
        public Transform FindChild(string n)
        {
            return Find(n);
        }

        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        public void Translate(Vector3 translation, Transform relativeTo)
        {
            position = position + (ReferenceEquals(relativeTo, null) ? translation : relativeTo.rotation * translation);
        }

        public void Rotate(Vector3 eulers)
        {
            m_localRotation = m_localRotation * Quaternion.Euler(eulers);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle));
        }

        public void SetSiblingIndex(int index)
        {
            // A root transform keeps its place in this stub; Unity reorders it among the scene's
            // root objects.
            if (ReferenceEquals(m_parent, null))
            {
                return;
            }
            List<Transform> siblings = m_parent.children;
            siblings.Remove(this);
            siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
        }

        internal Vector3 PointToWorld(Vector3 local)
        {
            Vector3 p = m_localPosition + m_localRotation * TransformMath.Scale(m_localScale, local);
            return ReferenceEquals(m_parent, null) ? p : m_parent.PointToWorld(p);
        }

        internal Vector3 PointToLocal(Vector3 world)
        {
            Vector3 p = ReferenceEquals(m_parent, null) ? world : m_parent.PointToLocal(world);
            return TransformMath.Divide(TransformMath.Inverse(m_localRotation) * (p - m_localPosition), m_localScale);
        }
    }
}
