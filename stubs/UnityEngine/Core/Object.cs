// Stand-in for UnityEngine.Object: the base of engine objects. A destroyed object compares equal to null and is
// false as a bool. Instantiate deep-copies a GameObject hierarchy (see Cloner); Destroy acts at the end of the frame.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        private static int lastId;

        private string objectName = "";
        internal int instanceId = Interlocked.Increment(ref lastId);
        internal bool destroyed;

        public string name
        {
            get
            {
                if (this is Component component && !ReferenceEquals(component.m_gameObject, null))
                {
                    return component.m_gameObject.objectName;
                }
                return objectName;
            }
            set
            {
                if (this is Component component && !ReferenceEquals(component.m_gameObject, null))
                {
                    component.m_gameObject.objectName = value;
                    return;
                }
                objectName = value;
            }
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override string ToString()
        {
            return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";
        }

        internal Object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.instanceId = Interlocked.Increment(ref lastId);
            return copy;
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, position, rotation, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Cloner.Clone(original, position, rotation, parent);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, position, rotation, parent);
        }

        public static void Destroy(Object obj)
        {
            EngineCore.QueueDestroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            EngineCore.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            EngineCore.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.m_gameObject;
            if (IsNull(go))
            {
                return;
            }
            if (!ReferenceEquals(go.m_transform.m_parent, null))
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.dontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in EngineCore.FindObjects(type))
            {
                return o;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return (T[])FindObjectsOfType(typeof(T));
        }

        // The array has the requested element type, so `as Serve_Action[]` works on it.
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = EngineCore.FindObjects(type);
            Array array = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++)
            {
                array.SetValue(found[i], i);
            }
            return (Object[])array;
        }
    }
}
