// Part of the engine stand-in: Object.Instantiate. A GameObject (or a component's GameObject) is copied with all its
// children and components; the root copy is named "X(Clone)". Fields are copied as Unity serialises them: for game
// scripts the public and [SerializeField] fields of serialisable types (not [NonSerialized], not readonly, no
// delegates, no dictionaries), for the stand-ins' own components all their fields. References to objects inside the
// copied hierarchy are re-pointed to the copies; [Serializable] classes and structs, arrays and List<> are copied
// deeply; other references are shared. The copy is active as its original was (a registered prefab keeps the
// activeSelf it had), then Awake/OnEnable run for it.
// FillDefaults gives a new game component (AddComponent) and each copy what Unity's serializer gives it: its null
// serialized fields become "" (string), a new instance ([Serializable] class with a parameterless constructor, filled
// in turn, up to 7 levels deep), or an empty array or List<>; engine objects, delegates, interfaces and dictionaries
// stay null. Fields the stand-ins declare are left alone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Instantiate runs in stages: CopyTree builds the copied GameObjects and components, recording
    /// each original-to-copy pair and a map from each original object to its copy. Clone then
    /// places and parents the root copy. Next, each pair has its fields copied through CopyValue,
    /// which swaps any reference found in the map for its copy, and FillDefaults then runs on each
    /// copy. Only after that does the root copy get its source's activeSelf, and the change is
    /// reported to EngineCore. CopiedFields and IsPlainStruct cache their reflection results per
    /// type, under a lock.
    /// </summary>
    internal static class Cloner
    {
        private const int MaxDepth = 10;
        private const int DefaultsDepth = 7;
        private static readonly Assembly StandIns = typeof(Object).Assembly;
        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        private static readonly Dictionary<Type, bool> plainStructCache = new Dictionary<Type, bool>();

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.m_gameObject;
            if (ReferenceEquals(source, null))
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyTree(source, null, map, pairs);
            root.name = source.name + "(Clone)";
            root.m_transform.m_localPosition = source.m_transform.position;
            root.m_transform.m_localRotation = source.m_transform.rotation;

            if (!ReferenceEquals(parent, null))
            {
                root.m_transform.SetParent(parent, false);
            }
            if (position.HasValue)
            {
                root.m_transform.position = position.Value;
            }
            if (rotation.HasValue)
            {
                root.m_transform.rotation = rotation.Value;
            }

            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                CopyFields(pair.Key, pair.Value, map);
                FillDefaults(pair.Value, 0);
            }

            bool wasActive = root.activeInHierarchy;
            root.m_activeSelf = source.m_activeSelf;
            EngineCore.ActiveChanged(root, wasActive);

            return (Object)map[original];
        }

        // Builds the copied objects and components; the root copy stays inactive until the fields are copied.
        private static GameObject CopyTree(GameObject source, Transform parentCopy, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject copy = new GameObject(source.name);
            copy.m_activeSelf = ReferenceEquals(parentCopy, null) ? false : source.m_activeSelf;
            copy.tag = source.tag;
            map[source] = copy;

            Transform from = source.m_transform;
            Transform to = copy.m_transform;
            map[from] = to;
            to.m_localPosition = from.m_localPosition;
            to.m_localRotation = from.m_localRotation;
            to.m_localScale = from.m_localScale;
            pairs.Add(new KeyValuePair<Component, Component>(from, to));
            if (!ReferenceEquals(parentCopy, null))
            {
                to.m_parent = parentCopy;
                parentCopy.children.Add(to);
            }

            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.m_gameObject = copy;
                copy.components.Add(cc);
                if (c is Behaviour b)
                {
                    ((Behaviour)cc).RawEnabled = b.RawEnabled;
                }
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
            }
            foreach (Transform child in from.children)
            {
                CopyTree(child.m_gameObject, to, map, pairs);
            }
            return copy;
        }

        private static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                || t == typeof(Transform) || t == typeof(object);
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            CopyFields(from, to, map, 0);
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in CopiedFields(from.GetType()))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), map, depth + 1));
            }
        }

        internal static void FillDefaults(object target, int depth)
        {
            foreach (FieldInfo f in CopiedFields(target.GetType()))
            {
                Type t = f.FieldType;
                if (f.DeclaringType.Assembly == StandIns)
                {
                    continue;
                }
                object value = f.GetValue(target);
                if (value == null)
                {
                    value = NewDefault(t, depth);
                    f.SetValue(target, value);
                }
                if (value != null && depth < DefaultsDepth && IsSerializedComposite(t) && (t.IsClass || t.Assembly != StandIns))
                {
                    FillDefaults(value, depth + 1);
                    if (t.IsValueType)
                    {
                        f.SetValue(target, value);
                    }
                }
            }
        }

        // What the serializer puts in a null serialized field: "" (string), an empty array or List<>, a new
        // [Serializable] class instance (to be filled in turn); else null.
        internal static object NewDefault(Type t, int depth)
        {
            if (t == typeof(string))
            {
                return "";
            }
            if (t.IsArray)
            {
                return Array.CreateInstance(t.GetElementType(), 0);
            }
            if (IsList(t))
            {
                return Activator.CreateInstance(t);
            }
            if (t.IsClass && depth < DefaultsDepth && IsSerializedComposite(t) && HasParameterlessConstructor(t))
            {
                return Activator.CreateInstance(t, true);
            }
            return null;
        }

        // A [Serializable] class or struct whose own serialized fields Unity serializes in turn.
        private static bool IsSerializedComposite(Type t)
        {
            return !t.IsPrimitive && !t.IsEnum && !t.IsArray && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t)
                && !InSystem(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static FieldInfo[] CopiedFields(Type type)
        {
            lock (fieldCache)
            {
                if (fieldCache.TryGetValue(type, out FieldInfo[] cached))
                {
                    return cached;
                }
                List<FieldInfo> fields = new List<FieldInfo>();
                for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
                {
                    bool standIn = t.Assembly == StandIns;
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsDefined(typeof(NonSerializedAttribute), false) || IsDelegateLike(f.FieldType))
                        {
                            continue;
                        }
                        if (standIn || (IsSerialized(f) && IsSerializableType(f.FieldType)))
                        {
                            fields.Add(f);
                        }
                    }
                }
                cached = fields.ToArray();
                fieldCache[type] = cached;
                return cached;
            }
        }

        private static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsLiteral)
            {
                return false;
            }
            if (f.IsPublic)
            {
                return true;
            }
            foreach (object a in f.GetCustomAttributes(true))
            {
                if (a is SerializeField)
                {
                    return true;
                }
            }
            return false;
        }

        // A delegate, or a collection of delegates (such as an event's listener list): never copied.
        private static bool IsDelegateLike(Type t)
        {
            if (typeof(Delegate).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return IsDelegateLike(t.GetElementType());
            }
            if (t.IsGenericType)
            {
                foreach (Type arg in t.GetGenericArguments())
                {
                    if (typeof(Delegate).IsAssignableFrom(arg))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
            }
            if (IsList(t))
            {
                return IsSerializableElement(t.GetGenericArguments()[0]);
            }
            if (t.Assembly == StandIns)
            {
                return true;
            }
            if (t.IsAbstract || t.IsInterface || t.IsPointer || InSystem(t))
            {
                return false;
            }
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static bool IsSerializableElement(Type t)
        {
            bool collection = t.IsArray || IsList(t);
            return !collection && IsSerializableType(t);
        }

        private static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        private static bool InSystem(Type t)
        {
            return t.Namespace != null && t.Namespace.StartsWith("System");
        }

        private static bool HasParameterlessConstructor(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        private static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null)
            {
                return null;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out object copy) ? copy : o;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is decimal || value is Delegate || depth > MaxDepth)
            {
                return value;
            }
            if (value is Array array)
            {
                Array result = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    result.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                }
                return result;
            }
            if (IsList(t))
            {
                IList result = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                {
                    result.Add(CopyValue(item, map, depth + 1));
                }
                return result;
            }
            if (value is IDictionary dictionary && t.GetConstructor(Type.EmptyTypes) != null)
            {
                IDictionary result = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry entry in dictionary)
                {
                    result[CopyValue(entry.Key, map, depth + 1)] = CopyValue(entry.Value, map, depth + 1);
                }
                return result;
            }
            if (InSystem(t))
            {
                if (value is IEnumerable && t.IsGenericType)
                {
                    ConstructorInfo copyCtor = t.GetConstructor(new[] { typeof(IEnumerable<>).MakeGenericType(t.GetGenericArguments()[0]) });
                    if (copyCtor != null && t.GetGenericArguments().Length == 1)
                    {
                        return copyCtor.Invoke(new[] { value });
                    }
                }
                return value;
            }
            if (t.IsValueType)
            {
                if (IsPlainStruct(t))
                {
                    return value;
                }
                object boxed = RuntimeHelpers.GetObjectValue(value);
                CopyFields(value, boxed, map, depth);
                return boxed;
            }
            if (t.Assembly == StandIns || t.IsDefined(typeof(SerializableAttribute), false))
            {
                object result = HasParameterlessConstructor(t)
                    ? Activator.CreateInstance(t, true)
                    : RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(value, result, map, depth);
                return result;
            }
            return value;
        }

        // A struct of numbers only (Vector3, Color …): the boxed value is already a copy.
        private static bool IsPlainStruct(Type t)
        {
            lock (plainStructCache)
            {
                if (plainStructCache.TryGetValue(t, out bool plain))
                {
                    return plain;
                }
                plain = true;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    Type ft = f.FieldType;
                    if (!(ft.IsPrimitive || ft.IsEnum || (ft.IsValueType && ft != t && IsPlainStruct(ft))))
                    {
                        plain = false;
                        break;
                    }
                }
                plainStructCache[t] = plain;
                return plain;
            }
        }
    }
}
