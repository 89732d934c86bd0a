// Stand-in for the Unity player: a console host that builds a scene from typed commands and plays it on the engine
// stand-in (`dotnet run --project stubs/Player -- FILE`, or commands on standard input; one a line, `#` starts a
// comment; the commands are listed in DESIGN.md "The start: stubs/Player"). It prints each Debug.Log line (the
// engine does), each scene change ("scene: NAME") and what `print` asks for; a wrong command prints
// "error: line N: ..." and the next command runs. As a scene loads, objects made by `new` come alive together
// (all active first, then Awake, OnEnable) after their fields are set: at the first command that is not
// new/add/set/wire/pos/active/prefab. A quoted path, key or scene name may hold spaces ("Main Camera").
// The exit code is 1 when a command failed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace PlayerHost
{
    internal sealed class CommandException : Exception
    {
        public CommandException(string message) : base(message)
        {
        }
    }

    internal static class Program
    {
        private static readonly string[] BuildCommands = { "new", "add", "set", "wire", "pos", "active", "prefab" };

        // Objects made by `new` that are not alive yet, with the active state they get.
        private static readonly List<KeyValuePair<GameObject, bool>> pending = new List<KeyValuePair<GameObject, bool>>();

        private static int Main(string[] args)
        {
            TextReader input = Console.In;
            if (args.Length > 0 && args[0] != "-")
            {
                if (!File.Exists(args[0]))
                {
                    Console.WriteLine("error: no command file " + args[0]);
                    return 2;
                }
                input = File.OpenText(args[0]);
            }
            Host.Reset();
            Host.SceneLoaded += name => Console.WriteLine("scene: " + name);
            int errors = 0;
            int number = 0;
            string line;
            while ((line = input.ReadLine()) != null && !Host.QuitRequested)
            {
                number++;
                try
                {
                    List<string> words = Values.Split(line);
                    if (words.Count == 0)
                    {
                        continue;
                    }
                    if (!BuildCommands.Contains(words[0]))
                    {
                        Wake();
                    }
                    Run(words);
                }
                catch (CommandException e)
                {
                    Console.WriteLine("error: line " + number + ": " + e.Message);
                    errors++;
                }
                catch (TargetInvocationException e)
                {
                    EngineCore.ReportException(e);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: line " + number + ": " + e.GetType().Name + ": " + e.Message);
                    errors++;
                }
            }
            Wake();
            if (Host.QuitRequested)
            {
                Console.WriteLine("quit");
            }
            return errors == 0 ? 0 : 1;
        }

        private static void Run(List<string> w)
        {
            switch (w[0])
            {
                case "new":
                    Need(w, 2, 3);
                    New(Values.Unquote(w[1])).tag = w.Count > 2 ? Values.Unquote(w[2]) : "Untagged";
                    break;
                case "add":
                    Need(w, 3, 3);
                    Values.Find(w[1]).AddComponent(Values.FindType(w[2]));
                    break;
                case "set":
                    Need(w, 4, int.MaxValue);
                    Values.Member target = Values.Resolve(w[1], w[2]);
                    Values.Set(target, string.Join(" ", w.Skip(3)));
                    break;
                case "wire":
                    Need(w, 5, 6);
                    Wire(Values.Resolve(w[1], w[2]), Values.Resolve(w[3], w[4]), w.Skip(5).ToList());
                    break;
                case "pos":
                    Need(w, 4, 5);
                    Transform t = Values.Find(w[1]).transform;
                    t.position = new Vector3(Values.Number(w[2]), Values.Number(w[3]), w.Count > 4 ? Values.Number(w[4]) : t.position.z);
                    break;
                case "active":
                    Need(w, 3, 3);
                    SetActive(Values.Find(w[1]), (bool)Values.Convert(w[2], typeof(bool)));
                    break;
                case "prefab":
                    Need(w, 3, 3);
                    Prefab(Values.Unquote(w[1]), Values.Find(w[2]));
                    break;
                case "run":
                    Need(w, 2, 2);
                    Host.Run(Values.Number(w[1]));
                    break;
                case "frames":
                    Need(w, 2, 2);
                    Host.Frames((int)Values.Convert(w[1], typeof(int)));
                    break;
                case "wait":
                    Need(w, 2, 2);
                    Wait(Values.Number(w[1]));
                    break;
                case "mouse":
                    Mouse(w);
                    break;
                case "touch":
                    Need(w, 4, 4);
                    TouchPhase phase = (TouchPhase)Values.Convert(w[1], typeof(TouchPhase));
                    Host.SetTouches(new Touch { fingerId = 0, position = new Vector2(Values.Number(w[2]), Values.Number(w[3])), phase = phase });
                    break;
                case "tilt":
                    Need(w, 4, 4);
                    Host.SetAcceleration(new Vector3(Values.Number(w[1]), Values.Number(w[2]), Values.Number(w[3])));
                    break;
                case "key":
                    Need(w, 2, 2);
                    Host.PressKey((KeyCode)Values.Convert(w[1], typeof(KeyCode)));
                    break;
                case "pointer":
                    Pointer(w);
                    break;
                case "click":
                    Need(w, 2, 2);
                    Click(Values.Find(w[1]), w[1]);
                    break;
                case "hit":
                    Need(w, 3, 3);
                    Host.Hit(Values.Find(w[1]), Values.Find(w[2]));
                    break;
                case "call":
                    Need(w, 3, int.MaxValue);
                    Call(Values.Resolve(w[1], w[2]), w.Skip(3).ToList());
                    break;
                case "print":
                    Need(w, 2, 3);
                    Console.WriteLine(w.Count == 2 ? Values.Describe(w[1]) : w[1] + " " + w[2] + " = " + Values.Format(Values.Get(Values.Resolve(w[1], w[2]))));
                    break;
                case "app":
                    Need(w, 2, 2);
                    App(w[1]);
                    break;
                case "scene":
                    Need(w, 2, 2);
                    SceneManager.LoadScene(Values.Unquote(w[1]));
                    break;
                default:
                    throw new CommandException("unknown command " + w[0]);
            }
        }

        private static void Need(List<string> w, int min, int max)
        {
            if (w.Count < min || w.Count > max)
            {
                string count = min == max ? (min - 1).ToString() : max == int.MaxValue ? "at least " + (min - 1) : (min - 1) + " to " + (max - 1);
                throw new CommandException(w[0] + " takes " + count + (max == 2 ? " argument" : " arguments") + ", got " + (w.Count - 1));
            }
        }

        // Creates the object and the parents it needs; they stay inactive until Wake.
        private static GameObject New(string path)
        {
            if (Host.Find(path) != null)
            {
                throw new CommandException("object " + path + " exists already");
            }
            string[] parts = path.Trim('/').Split('/');
            GameObject parent = null;
            for (int i = 0; i < parts.Length; i++)
            {
                GameObject go = Host.Find(string.Join("/", parts, 0, i + 1));
                if (go == null)
                {
                    go = new GameObject(parts[i]);
                    go.SetActive(false);
                    pending.Add(new KeyValuePair<GameObject, bool>(go, true));
                    if (parent != null)
                    {
                        go.transform.SetParent(parent.transform, false);
                    }
                }
                parent = go;
            }
            return parent;
        }

        private static void Wake()
        {
            KeyValuePair<GameObject, bool>[] waking = pending.Where(p => p.Key != null).ToArray();
            pending.Clear();
            Host.ActivateTogether(waking);
        }

        private static void SetActive(GameObject go, bool value)
        {
            int i = pending.FindIndex(p => ReferenceEquals(p.Key, go));
            if (i >= 0)
            {
                pending[i] = new KeyValuePair<GameObject, bool>(go, value);
            }
            else
            {
                go.SetActive(value);
            }
        }

        // The prefab leaves the scene without coming alive; its objects keep the active state they were given.
        private static void Prefab(string key, GameObject go)
        {
            Host.RegisterAsset(key, go);
            for (int i = pending.Count - 1; i >= 0; i--)
            {
                GameObject part = pending[i].Key;
                if (InTree(part.transform, go.transform))
                {
                    part.SetActive(pending[i].Value);
                    pending.RemoveAt(i);
                }
            }
        }

        private static bool InTree(Transform t, Transform root)
        {
            for (; t != null; t = t.parent)
            {
                if (t == root)
                {
                    return true;
                }
            }
            return false;
        }

        // Frames of 0.02 s played at the wall clock's pace for SECONDS, as a device plays them while a worker thread
        // or a download of the game runs.
        private static void Wait(float seconds)
        {
            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            for (int frame = 1; clock.Elapsed.TotalSeconds < seconds && !Host.QuitRequested; frame++)
            {
                Host.Frame();
                System.Threading.Thread.Sleep(Math.Max(0, frame * 20 - (int)clock.ElapsedMilliseconds));
            }
        }

        // `mouse up` alone lifts the finger where it is: OnMouseUp goes to the object pressed, if it is still there.
        private static void Mouse(List<string> w)
        {
            if (w.Count == 2 && w[1] == "up")
            {
                Host.SetMouse(Input.mousePosition, false);
                Host.SendMouse(null, "OnMouseUp");
                return;
            }
            Need(w, 3, 5);
            int kind = Array.IndexOf(new[] { "down", "drag", "up" }, w[1]);
            if (kind < 0)
            {
                throw new CommandException("mouse takes down, drag or up, not " + w[1]);
            }
            GameObject go = Values.Find(w[2]);
            Host.SetMouse(Where(w, go), kind != 2);
            if (kind != 1)
            {
                Host.SendMouse(go, kind == 0 ? "OnMouseDown" : "OnMouseUp");
            }
        }

        private static Vector3 Where(List<string> w, GameObject go)
        {
            if (w.Count == 4)
            {
                throw new CommandException(w[0] + " takes a point as x y");
            }
            return w.Count == 5 ? new Vector3(Values.Number(w[3]), Values.Number(w[4]), 0f) : go.transform.position;
        }

        // The handlers of the object's active behaviours, as the EventSystem calls them. The pointer entering an
        // object keeps the button as it is (a dragged dish stays held).
        private static void Pointer(List<string> w)
        {
            Need(w, 3, 5);
            Type[] handlers = { typeof(IPointerEnterHandler), typeof(IPointerDownHandler), typeof(IPointerUpHandler), typeof(IPointerClickHandler), typeof(IBeginDragHandler), typeof(IDragHandler), typeof(IEndDragHandler) };
            Type handler = handlers.FirstOrDefault(h => h.Name.ToLowerInvariant() == "i" + w[1] + "handler" || h.Name.ToLowerInvariant() == "ipointer" + w[1] + "handler");
            if (handler == null)
            {
                throw new CommandException("pointer takes enter, down, up, click, begindrag, drag or enddrag, not " + w[1]);
            }
            GameObject go = Values.Find(w[2]);
            PointerEventData data = new PointerEventData { position = Where(w, go) };
            Host.SetMouse(data.position, w[1] == "enter" ? Input.GetMouseButton(0) : w[1] == "down" || w[1] == "begindrag" || w[1] == "drag");
            Component[] targets = go.components.Where(c => handler.IsInstanceOfType(c) && (!(c is Behaviour b) || b.isActiveAndEnabled)).ToArray();
            if (targets.Length == 0)
            {
                throw new CommandException(w[2] + " has no active " + handler.Name);
            }
            foreach (Component c in targets)
            {
                handler.GetMethods()[0].Invoke(c, new object[] { data });
            }
        }

        private static void Click(GameObject go, string path)
        {
            Selectable selectable = (Selectable)go.GetComponent<Button>() ?? go.GetComponent<Toggle>();
            if (selectable == null)
            {
                throw new CommandException(path + " has no Button or Toggle");
            }
            if (!selectable.IsClickable())
            {
                throw new CommandException(path + "'s " + selectable.GetType().Name + " is not interactable or not active");
            }
            try
            {
                ((IPointerClickHandler)selectable).OnPointerClick(new PointerEventData { position = go.transform.position });
            }
            catch (Exception e)
            {
                EngineCore.ReportException(e);
            }
        }

        // The app going to the background and coming back, as Unity tells every active behaviour.
        private static void App(string change)
        {
            if (change == "pause")
            {
                Host.SendMessageToAll("OnApplicationFocus", false);
                Host.SendMessageToAll("OnApplicationPause", true);
            }
            else if (change == "resume")
            {
                Host.SendMessageToAll("OnApplicationPause", false);
                Host.SendMessageToAll("OnApplicationFocus", true);
            }
            else
            {
                throw new CommandException("app takes pause or resume, not " + change);
            }
        }

        // A call wired in the scene to the event member (made when null): the target's method with its argument or,
        // for an event with one (Toggle.onValueChanged) and no ARG, a method taking the event's value, else one
        // without parameters.
        private static void Wire(Values.Member ev, Values.Member target, List<string> args)
        {
            if (!(target.Owner is UnityEngine.Object owner))
            {
                throw new CommandException("a wired call needs an object's method");
            }
            Values.Change(ev, (current, type) =>
            {
                Type value = type.BaseType != null && type.BaseType.IsGenericType ? type.BaseType.GetGenericArguments()[0] : null;
                object[] values = null;
                MethodInfo method = args.Count == 0 && value != null ? target.Type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    .FirstOrDefault(m => m.Name == target.Path && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsAssignableFrom(value)) : null;
                method = method ?? Values.FindMethod(target, args, out values);
                current = current ?? Activator.CreateInstance(type);
                MethodInfo add = type.GetMethod("AddPersistentCall", BindingFlags.NonPublic | BindingFlags.Instance)
                    ?? throw new CommandException(ev.Path + " is not an event");
                add.Invoke(current, new object[] { new UnityEngine.Events.PersistentCall { target = owner, method = method, arguments = values } });
                return current;
            });
        }

        // A method returning IEnumerator runs as a coroutine of its behaviour, as Unity's animation events do.
        private static void Call(Values.Member target, List<string> args)
        {
            object[] values;
            MethodInfo method = Values.FindMethod(target, args, out values);
            object result = method.Invoke(method.IsStatic ? null : target.Owner, values);
            if (result is IEnumerator routine && target.Owner is MonoBehaviour behaviour)
            {
                behaviour.StartCoroutine(routine);
            }
        }
    }
}
