// The host surface of the engine stand-in, shared by stubs/Player and the tests:
//   Reset()                          fresh engine: all objects and registered assets gone, time 0, timeScale 1,
//                                    no input, scene "", Errors/OpenedUrls cleared, PlayerPrefs read again from
//                                    its file, then ResetHooks (other stand-ins clear their statics there)
//   Frame() / Frames(n) / Run(secs)  play frames of 0.02 s
//   RegisterAsset(key, obj)          a Resources path or "<bundle>/<name>"; a GameObject leaves the scene and is
//                                    kept inactive as a prefab (Instantiate gives it its activeSelf back)
//   SetMouse(pos, held)              Input.mousePosition and button 0; Down/Up edges show in the next frame
//   SendMouse(go, message)           OnMouseDown/OnMouseDrag/OnMouseUp/OnMouseExit to its behaviours; the object
//                                    that got OnMouseDown gets OnMouseDrag each frame while the button is held,
//                                    and OnMouseUp when go is null
//   SetTouches(...) / PressKey(key)  touches / a held key for the next frame only
//   SetAcceleration(v)               Input.acceleration
//   SendMessageToAll(message, args)  a message to every behaviour on active objects (e.g. OnApplicationFocus, true)
//   Hit(a, b)                        the trigger (or collision) enter messages between two objects, now
//   ActivateTogether(states)         objects of a loading scene: every activeSelf first, then Awake/OnEnable
//   Find(path) / AllObjects          scene objects by "Root/Child" path, inactive ones included
//   SceneName                        the active scene
//   events SceneLoaded(name), ResetHooks; Errors (exceptions game code threw in messages and
//   coroutines), OpenedUrls (Application.OpenURL), QuitRequested (Application.Quit)
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        public static event Action ResetHooks;

        public static event Action<string> SceneLoaded;

        public static readonly List<Exception> Errors = new List<Exception>();

        public static readonly List<string> OpenedUrls = new List<string>();

        public static bool QuitRequested { get; internal set; }

        public static string SceneName
        {
            get { return EngineCore.sceneName; }
        }

        public static IEnumerable<GameObject> AllObjects
        {
            get { return EngineCore.objects.ToArray(); }
        }

        public static void Reset()
        {
            EngineCore.Reset();
            lock (Errors)
            {
                Errors.Clear();
            }
            lock (OpenedUrls)
            {
                OpenedUrls.Clear();
            }
            QuitRequested = false;
            PlayerPrefs.Reload();
            ResetHooks?.Invoke();
        }

        public static void Frame()
        {
            EngineCore.Frame();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                EngineCore.Frame();
            }
        }

        public static void Run(float seconds)
        {
            Frames((int)Math.Ceiling(seconds / Time.Step - 1e-6));
        }

        public static void RegisterAsset(string key, Object asset)
        {
            if (asset is GameObject go)
            {
                bool wasActive = go.activeInHierarchy;
                EngineCore.SetAssetTree(go, true);
                if (!ReferenceEquals(go.m_transform.m_parent, null))
                {
                    go.m_transform.SetParent(null, true);
                }
                EngineCore.ActiveChanged(go, wasActive);
            }
            EngineCore.assets[key] = asset;
        }

        public static void SetMouse(Vector3 position, bool held)
        {
            Input.SetMouse(position, held);
        }

        public static void SendMouse(GameObject target, string message)
        {
            target = target ?? (message == "OnMouseUp" ? EngineCore.mouseTarget : null);
            if (target != null && target.activeInHierarchy)
            {
                EngineCore.SendToObject(target, message);
            }
            if (message == "OnMouseDown" || message == "OnMouseUp")
            {
                EngineCore.mouseTarget = message == "OnMouseDown" ? target : null;
            }
        }

        // As a scene loads, all its objects are active before the first Awake runs; an Awake that hides another
        // object keeps it hidden.
        public static void ActivateTogether(IList<KeyValuePair<GameObject, bool>> states)
        {
            bool[] wasActive = new bool[states.Count];
            for (int i = 0; i < states.Count; i++)
            {
                wasActive[i] = states[i].Key.activeInHierarchy;
                states[i].Key.m_activeSelf = states[i].Value;
            }
            for (int i = 0; i < states.Count; i++)
            {
                EngineCore.ActiveChanged(states[i].Key, wasActive[i]);
            }
        }

        public static void SetTouches(params Touch[] touches)
        {
            Input.SetTouches(touches);
        }

        public static void SetAcceleration(Vector3 acceleration)
        {
            Input.acceleration = acceleration;
        }

        public static void PressKey(KeyCode key)
        {
            Input.PressKey(key);
        }

        public static void SendMessageToAll(string message, params object[] args)
        {
            foreach (GameObject go in EngineCore.objects.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    EngineCore.SendToObject(go, message, args);
                }
            }
        }

        // Trigger messages when either collider is a trigger (or one is missing), else collision messages.
        public static void Hit(GameObject a, GameObject b)
        {
            Collider2D ca = a.GetComponent<Collider2D>();
            Collider2D cb = b.GetComponent<Collider2D>();
            bool trigger = ca == null || cb == null || ca.isTrigger || cb.isTrigger;
            Physics2D.SendPair(a, ca, b, cb, trigger, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
        }

        public static GameObject Find(string path)
        {
            return EngineCore.FindByPath("/" + (path ?? "").TrimStart('/'), true);
        }

        internal static void RaiseSceneLoaded(string name)
        {
            SceneLoaded?.Invoke(name);
        }
    }
}
