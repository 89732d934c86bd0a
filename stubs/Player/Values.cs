// The Player's reading of command words: object paths (NAME[N] for the N-th of same-named children), types by
// simple or full name (game assembly and stand-ins), member paths through struct fields and indexes (Main.Title,
// Items[2]), values as a scene holds them, and printing.
// As in the Inspector, setting an index past the end of an array or list grows it (new elements are a struct's
// default or a new serialised class instance), and a null serialised class or event on the way is made.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Object = UnityEngine.Object;

namespace PlayerHost
{
    internal static class Values
    {
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

        private static List<Type> types;

        // TYPE.MEMBER on an object (Owner is its GameObject or component) or, for the path "-", a static member.
        internal sealed class Member
        {
            public object Owner;
            public Type Type;
            public string Path;
        }

        // Words split at white space; "quoted text" stays one word (quotes kept; Unquote takes them off for a path
        // or a key); # outside quotes ends the line.
        internal static List<string> Split(string line)
        {
            List<string> words = new List<string>();
            foreach (Match m in Regex.Matches(line, @"(?:""(?:\\.|[^""\\])*""|[^\s""#])+|#.*|"""))
            {
                if (m.Value == "\"")
                {
                    throw new CommandException("a quote is not closed");
                }
                if (m.Value.StartsWith("#"))
                {
                    break;
                }
                words.Add(m.Value);
            }
            return words;
        }

        internal static string Unquote(string word)
        {
            Match quoted = Regex.Match(word, @"^""(.*)""$");
            return quoted.Success ? Regex.Replace(quoted.Groups[1].Value, @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value) : word;
        }

        // A scene object by path, else a prefab registered under that key.
        internal static GameObject Find(string path)
        {
            path = Unquote(path);
            return Host.Find(path) ?? Resources.Load(path, typeof(GameObject)) as GameObject ?? Nth(path) ?? throw new CommandException("no object " + path);
        }

        // A path whose part NAME[N], where no object has that name, is the N-th (from 0) of the same-named
        // children (Instantiate's copies share a name).
        private static GameObject Nth(string path)
        {
            Transform at = null;
            foreach (string part in path.Trim('/').Split('/'))
            {
                Match m = Regex.Match(part, @"^(.*)\[(\d+)\]$");
                List<Transform> level = at == null ? Host.AllObjects.Select(o => o.transform).Where(t => t.parent == null).ToList()
                    : Enumerable.Range(0, at.childCount).Select(at.GetChild).ToList();
                at = level.FirstOrDefault(t => t.name == part) ?? (m.Success ? level.Where(t => t.name == m.Groups[1].Value).ElementAtOrDefault(int.Parse(m.Groups[2].Value)) : null);
                if (at == null)
                {
                    return null;
                }
            }
            return at.gameObject;
        }

        // The game's types first, then the stand-ins'.
        private static List<Type> Types
        {
            get
            {
                if (types == null)
                {
                    types = typeof(GameObject).Assembly.GetTypes().ToList();
                    try
                    {
                        types.InsertRange(0, Assembly.Load(new AssemblyName("Assembly-CSharp")).GetTypes());
                    }
                    catch (Exception e)
                    {
                        types.InsertRange(0, (e as ReflectionTypeLoadException)?.Types.Where(t => t != null) ?? new Type[0]);
                    }
                }
                return types;
            }
        }

        internal static Type FindType(string name, bool required = true)
        {
            List<Type> found = Types.Where(t => FullName(t) == name).ToList();
            found = found.Count > 0 ? found : Types.Where(t => t.Name == name).ToList();
            if (found.Count > 1)
            {
                throw new CommandException("type " + name + " is ambiguous (" + string.Join(", ", found.Select(FullName)) + "): write the full name");
            }
            return found.Count == 0 && required ? throw new CommandException("no type " + name) : found.FirstOrDefault();
        }

        private static string FullName(Type t)
        {
            return (t.FullName ?? t.Name).Replace('+', '.');
        }

        // TYPE is the first dotted prefix of TYPE.MEMBER that names a component of the object (or a type, for "-").
        internal static Member Resolve(string path, string typeMember)
        {
            GameObject go = path == "-" ? null : Find(path);
            for (int dot = typeMember.IndexOf('.'); dot > 0; dot = typeMember.IndexOf('.', dot + 1))
            {
                string name = typeMember.Substring(0, dot);
                object owner = go == null ? null : new object[] { go }.Concat(go.components).FirstOrDefault(o => Named(o.GetType(), name));
                Type type = go == null ? FindType(name, false) : owner?.GetType();
                if (type != null)
                {
                    return new Member { Owner = owner, Type = type, Path = typeMember.Substring(dot + 1) };
                }
            }
            if (!typeMember.Contains('.'))
            {
                throw new CommandException("expected TYPE.MEMBER, got " + typeMember);
            }
            string[] parts = typeMember.Split('.');
            string[] prefixes = parts.Select((_, i) => string.Join(".", parts.Take(i + 1))).ToArray();
            string wanted = go == null ? parts[0] : prefixes.FirstOrDefault(p => Types.Any(t => t.Name == p || FullName(t) == p)) ?? parts[0];
            throw new CommandException(go == null ? "no type " + wanted : path + " has no component " + wanted + " (it has " + string.Join(", ", go.components.Select(c => c.GetType().Name)) + ")");
        }

        private static bool Named(Type t, string name)
        {
            return t != null && (t.Name == name || FullName(t) == name || Named(t.BaseType, name));
        }

        internal static object Get(Member m)
        {
            object value = m.Owner;
            Type type = m.Type;
            string[] parts = m.Path.Split('.');
            for (int i = 0; i < parts.Length; i++)
            {
                if (i > 0 && value == null)
                {
                    throw new CommandException(parts[i - 1] + " is null");
                }
                MemberInfo info = FindMember(type, parts[i], value, out int index);
                value = index < 0 ? Read(info, value) : ElementAt(Read(info, value), index, parts[i]);
                type = value?.GetType();
            }
            return value;
        }

        internal static void Set(Member m, string text)
        {
            Change(m, (current, type) => Convert(text, type));
        }

        // Replaces the member's value by change(its value, its type).
        internal static void Change(Member m, Func<object, Type, object> change)
        {
            SetIn(m.Owner, m.Type, m.Path.Split('.'), 0, change);
        }

        // Changes the member at parts[i..] under owner; a struct on the way is written back to its holder.
        private static object SetIn(object owner, Type type, string[] parts, int i, Func<object, Type, object> change)
        {
            MemberInfo info = FindMember(type, parts[i], owner, out int index);
            bool last = i == parts.Length - 1;
            if (index < 0 && last)
            {
                Write(info, owner, change(Read(info, owner), ValueType(info)));
                return owner;
            }
            object current = Read(info, owner) ?? New(ValueType(info)) ?? throw new CommandException(info.Name + " is null");
            if (index >= 0)
            {
                current = Grow(current, index);
                Type element = ElementType(current.GetType());
                object item = ((IList)current)[index];
                ((IList)current)[index] = last ? change(item, element)
                    : SetIn(item ?? throw new CommandException(parts[i] + " is null"), item.GetType(), parts, i + 1, change);
                Write(info, owner, current);
            }
            else
            {
                object child = SetIn(current, current.GetType(), parts, i + 1, change);
                Write(info, owner, child);
            }
            return owner;
        }

        // A new serialised value as the Inspector makes it: the serializer's default (Cloner.NewDefault) or a
        // struct's default, filled.
        private static object New(Type t)
        {
            object value = Cloner.NewDefault(t, 0) ?? (t.IsValueType ? Activator.CreateInstance(t) : null);
            if (value != null)
            {
                Cloner.FillDefaults(value, 1);
            }
            return value;
        }

        // The array or list with at least index + 1 elements (an array grows into a new one).
        private static object Grow(object list, int index)
        {
            Type element = ElementType(list.GetType()) ?? throw new CommandException(list.GetType().Name + " is not an array or list");
            if (list is Array array && array.Length <= index)
            {
                Array grown = Array.CreateInstance(element, index + 1);
                Array.Copy(array, grown, array.Length);
                list = grown;
            }
            IList items = (IList)list;
            // Each added element is a fresh default here, unlike the Inspector, which copies the
            // last element into every new one.
            while (!items.IsFixedSize && items.Count <= index)
            {
                items.Add(New(element));
            }
            for (int i = 0; i < items.Count; i++)
            {
                items[i] = items[i] ?? New(element);
            }
            return list;
        }

        private static MemberInfo FindMember(Type type, string part, object owner, out int index)
        {
            Match match = Regex.Match(part, @"^([A-Za-z_]\w*)(?:\[(\d+)\])?$");
            if (!match.Success)
            {
                throw new CommandException("cannot read the member " + part);
            }
            string name = match.Groups[1].Value;
            index = match.Groups[2].Success ? int.Parse(match.Groups[2].Value) : -1;
            for (Type t = type; t != null; t = t.BaseType)
            {
                MemberInfo found = (MemberInfo)t.GetField(name, All) ?? t.GetProperties(All).FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
                if (found != null && owner == null && !((found as FieldInfo)?.IsStatic ?? ((PropertyInfo)found).GetAccessors(true)[0].IsStatic))
                {
                    throw new CommandException(type.Name + "." + name + " is not static");
                }
                if (found != null)
                {
                    return found;
                }
            }
            throw new CommandException(type.Name + " has no field or property " + name);
        }

        private static Type ValueType(MemberInfo info)
        {
            return (info as FieldInfo)?.FieldType ?? ((PropertyInfo)info).PropertyType;
        }

        private static object Read(MemberInfo info, object owner)
        {
            return info is FieldInfo f ? f.GetValue(owner) : ((PropertyInfo)info).GetValue(owner);
        }

        private static void Write(MemberInfo info, object owner, object value)
        {
            if (!ValueType(info).IsValueType && ReferenceEquals(Read(info, owner), value))
            {
                return;
            }
            if (info is FieldInfo f && !f.IsLiteral)
            {
                f.SetValue(owner, value);
            }
            else if (info is PropertyInfo p && p.CanWrite)
            {
                p.SetValue(owner, value);
            }
            else
            {
                throw new CommandException(info.Name + " is read-only");
            }
        }

        private static object ElementAt(object list, int index, string part)
        {
            IList items = list as IList ?? throw new CommandException(part + " is not an array or list");
            return index < items.Count ? items[index] : throw new CommandException(part + ": there are " + items.Count + " elements");
        }

        private static Type ElementType(Type t)
        {
            Type list = new[] { t }.Concat(t.GetInterfaces()).FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>));
            return t.IsArray ? t.GetElementType() : list?.GetGenericArguments()[0];
        }

        internal static float Number(string text)
        {
            return (float)Convert(text, typeof(float));
        }

        // A value word as a scene holds it for a member of type t.
        internal static object Convert(string text, Type t)
        {
            Type element = t == typeof(string) ? null : ElementType(t);
            if (text == "null" && !t.IsValueType)
            {
                return null;
            }
            if (element != null)
            {
                // items at commas, or at spaces when an item is itself x,y[,z…] (vectors, rects); "" for none
                string separator = NumberStruct(element) != null ? @"\s+" : @",(?=(?:[^""]*""[^""]*"")*[^""]*$)";
                object[] items = Regex.Split(text.Trim() == "\"\"" ? "" : text.Trim(), separator).Where(item => item.Length > 0).Select(item => Convert(item, element)).ToArray();
                if (t.IsArray)
                {
                    Array array = Array.CreateInstance(element, items.Length);
                    Array.Copy(items, array, items.Length);
                    return array;
                }
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in items)
                {
                    list.Add(item);
                }
                return list;
            }
            if (text.StartsWith("@"))
            {
                return ObjectAt(Unquote(text.Substring(1)), t);
            }
            if (t == typeof(string) || t == typeof(object))
            {
                return Unquote(text);
            }
            if (t == typeof(bool) && (text == "true" || text == "false"))
            {
                return text == "true";
            }
            if (t.IsEnum)
            {
                return char.IsLetter(text[0]) && Enum.TryParse(t, text, true, out object named) ? named
                    : throw new CommandException(text + " is not one of " + t.Name + " (" + string.Join(", ", Enum.GetNames(t)) + ")");
            }
            if (t.IsPrimitive && t != typeof(bool))
            {
                try
                {
                    return System.Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
                }
                catch (Exception e) when (e is FormatException || e is OverflowException)
                {
                    throw new CommandException(text + " is not a number of type " + t.Name);
                }
            }
            // x,y[,z] for a vector or colour: a constructor taking that many numbers.
            string[] parts = text.Split(',');
            ConstructorInfo ctor = parts.Length > 1 ? NumberStruct(t, parts.Length) : null;
            if (ctor != null)
            {
                return ctor.Invoke(parts.Select((part, i) => Convert(part, ctor.GetParameters()[i].ParameterType)).ToArray());
            }
            // A type that converts implicitly from a number or text (the Obscured* types).
            foreach (MethodInfo op in t.GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => m.Name == "op_Implicit" && m.ReturnType == t))
            {
                Type from = op.GetParameters()[0].ParameterType;
                if ((from.IsPrimitive || from == typeof(string)) && TryConvert(text, from, out object value))
                {
                    return op.Invoke(null, new[] { value });
                }
            }
            throw new CommandException("cannot make a " + t.Name + " of " + text);
        }

        // A struct's constructor that takes only numbers (count of them, or any count above one).
        private static ConstructorInfo NumberStruct(Type t, int count = 0)
        {
            return t.GetConstructors().FirstOrDefault(c => t.IsValueType && (count == 0 ? c.GetParameters().Length > 1 : c.GetParameters().Length == count)
                && c.GetParameters().All(p => p.ParameterType.IsPrimitive && p.ParameterType != typeof(bool)));
        }

        private static bool TryConvert(string text, Type t, out object value)
        {
            try
            {
                value = Convert(text, t);
                return true;
            }
            catch (CommandException)
            {
                value = null;
                return false;
            }
        }

        // @PATH: the scene object, its Transform or its component of type t; else an asset (Resources.Load).
        private static object ObjectAt(string path, Type t)
        {
            GameObject go = Host.Find(path) ?? Nth(path);
            object found = go == null ? Resources.Load(path, typeof(Object).IsAssignableFrom(t) ? t : typeof(Object))
                : t.IsInstanceOfType(go) ? go : go.components.FirstOrDefault(t.IsInstanceOfType);
            return t.IsInstanceOfType(found) ? found : throw new CommandException((go == null ? "no object or asset " + path : path + " has no component") + " of type " + t.Name);
        }

        // A method of the member's type by name whose parameters the argument words fit.
        internal static MethodInfo FindMethod(Member target, List<string> args, out object[] values)
        {
            List<MethodInfo> methods = new List<MethodInfo>();
            for (Type t = target.Type; t != null; t = t.BaseType)
            {
                methods.AddRange(t.GetMethods(All).Where(m => m.Name == target.Path && !m.IsGenericMethodDefinition && (m.IsStatic || target.Owner != null)));
            }
            string problem = methods.Count == 0 ? target.Type.Name + " has no " + (target.Owner == null ? "static " : "") + "method " + target.Path
                : target.Path + " does not take " + args.Count + " arguments";
            foreach (MethodInfo m in methods.OrderBy(m => m.GetParameters().Length != args.Count))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (args.Count > ps.Length || ps.Skip(args.Count).Any(p => !p.IsOptional))
                {
                    continue;
                }
                object[] converted = new object[ps.Length];
                string misfit = null;
                for (int i = 0; i < ps.Length && misfit == null; i++)
                {
                    converted[i] = ps[i].DefaultValue;
                    if (i < args.Count && !TryConvert(args[i], ps[i].ParameterType, out converted[i]))
                    {
                        misfit = target.Path + ": " + args[i] + " does not fit the " + ps[i].ParameterType.Name + " " + ps[i].Name;
                    }
                }
                if (misfit == null)
                {
                    values = converted;
                    return m;
                }
                problem = misfit;
            }
            throw new CommandException(problem);
        }

        internal static string Format(object value)
        {
            switch (value)
            {
                case null:
                    return "null";
                case Object o:
                    return o == null ? "null" : o.name + " (" + o.GetType().Name + ")";
                case string s:
                    return "\"" + s + "\"";
                case bool b:
                    return b ? "true" : "false";
                case IFormattable f:
                    return f.ToString(null, CultureInfo.InvariantCulture);
                case IEnumerable items:
                    return "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]";
                default:
                    return value.ToString();
            }
        }

        // The object's active state, tag and component types.
        internal static string Describe(string path)
        {
            GameObject go = Find(path);
            string components = string.Join(", ", go.components.Select(c => c.GetType().Name + (c is Behaviour b && !b.enabled ? " (disabled)" : "")));
            return path + ": activeSelf " + Format(go.activeSelf) + ", activeInHierarchy " + Format(go.activeInHierarchy)
                + (go.tag == "Untagged" ? "" : ", tag " + go.tag) + "; " + components;
        }
    }
}
