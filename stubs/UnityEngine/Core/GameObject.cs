// Stand-in for UnityEngine.GameObject: a named, tagged node of the scene with components; its transform is a
// RectTransform (so UI code finds one on every object). Activation runs Awake/OnEnable/OnDisable as Unity does.
// A GameObject registered by the host as an asset (a prefab) is outside the scene: never found, updated or active.
// A new component's null serialized fields get their defaults before Awake (Cloner.FillDefaults).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool isAsset;
        internal bool dontDestroyOnLoad;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            m_transform = new RectTransform();
            m_transform.m_gameObject = this;
            components.Add(m_transform);
            EngineCore.objects.Add(this);
        }

        public string tag { get; set; } = "Untagged";

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return !isAsset && !destroyed && ActiveInTree; }
        }

        // Active along the parent chain, ignoring whether the tree is an asset.
        internal bool ActiveInTree
        {
            get
            {
                for (Transform t = m_transform; !ReferenceEquals(t, null); t = t.m_parent)
                {
                    if (!t.m_gameObject.m_activeSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            m_activeSelf = value;
            EngineCore.ActiveChanged(this, wasActive);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            if (!ActiveInTree)
            {
                return default(T);
            }
            T own = GetComponent<T>();
            if (own != null)
            {
                return own;
            }
            foreach (Transform child in m_transform.children)
            {
                T found = child.m_gameObject.GetComponentInChildren<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            CollectInChildren(found);
            return found.ToArray();
        }

        private void CollectInChildren<T>(List<T> found)
        {
            if (!ActiveInTree)
            {
                return;
            }
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in m_transform.children)
            {
                child.m_gameObject.CollectInChildren(found);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_transform; !ReferenceEquals(t, null); t = t.m_parent)
            {
                if (!t.m_gameObject.ActiveInTree)
                {
                    continue;
                }
                T found = t.m_gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Awake and OnEnable run before this returns when the object is active (quirk 8).
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return m_transform;
            }
            if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
            {
                throw new ArgumentException("AddComponent: " + componentType.FullName + " is not a concrete component type.");
            }
            foreach (RequireComponent attribute in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only each attribute's first type is read here. Unity's RequireComponent can name
                // up to three types and adds every one that is missing.
                Type required = attribute.m_Type0;
                if (required != null && GetComponent(required) == null && !required.IsAbstract)
                {
                    AddComponent(required);
                }
            }
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.m_gameObject = this;
            Cloner.FillDefaults(component, 0);
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                EngineCore.AwakeAndEnable(behaviour);
            }
            return component;
        }

        // Active objects only; "A/B/C" matches an object C whose parent is B, whose parent is A.
        public static GameObject Find(string name)
        {
            return EngineCore.FindByPath(name, false);
        }

        /// <summary>
        /// A tag nobody has defined just matches no object here, so this returns null; Unity throws
        /// a UnityException for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in EngineCore.objects)
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        /// <summary>
        /// A tag nobody has defined gives an empty array here; Unity throws a UnityException for a
        /// tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in EngineCore.objects)
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }
    }
}
