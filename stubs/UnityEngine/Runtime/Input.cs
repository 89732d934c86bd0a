// Stand-in for UnityEngine.Input, Touch, TouchPhase and KeyCode: what the host sets (Host.SetMouse, SetTouches,
// PressKey, SetAcceleration). Button and key edges, touches and pressed keys hold for the next frame only.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        A = 97,
        D = 100,
        S = 115,
        W = 119,
        Home = 278,
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4,
    }

    public struct Touch
    {
        public int fingerId { get; set; }

        public Vector2 position { get; set; }

        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static Vector3 mouse;
        private static bool held;
        private static bool pendingDown;
        private static bool pendingUp;
        private static bool down;
        private static bool up;
        private static Touch[] pendingTouches = new Touch[0];
        private static Touch[] frameTouches = new Touch[0];
        private static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> frameKeys = new HashSet<KeyCode>();

        public static Vector3 mousePosition
        {
            get { return mouse; }
        }

        public static Vector3 acceleration { get; internal set; }

        public static Touch[] touches
        {
            get { return (Touch[])frameTouches.Clone(); }
        }

        public static bool GetKey(KeyCode key)
        {
            return frameKeys.Contains(key);
        }

        /// <summary>
        /// Same test as GetKey, since a key sent by the host counts only in the one frame after
        /// PressKey; in Unity GetKey stays true while the key is held.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return frameKeys.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            // Only button 0 is tracked, so buttons 1 and 2 always give false here, unlike Unity.
            return button == 0 && held;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && up;
        }

        internal static void SetMouse(Vector3 position, bool buttonHeld)
        {
            mouse = position;
            if (buttonHeld && !held)
            {
                pendingDown = true;
            }
            if (!buttonHeld && held)
            {
                pendingUp = true;
            }
            held = buttonHeld;
        }

        internal static void SetTouches(Touch[] next)
        {
            pendingTouches = next ?? new Touch[0];
        }

        internal static void PressKey(KeyCode key)
        {
            pendingKeys.Add(key);
        }

        internal static void BeginFrame()
        {
            down = pendingDown;
            up = pendingUp;
            pendingDown = false;
            pendingUp = false;
            frameTouches = pendingTouches;
            pendingTouches = new Touch[0];
            frameKeys = pendingKeys;
            pendingKeys = new HashSet<KeyCode>();
        }

        internal static void Reset()
        {
            mouse = Vector3.zero;
            held = pendingDown = pendingUp = down = up = false;
            pendingTouches = new Touch[0];
            frameTouches = new Touch[0];
            pendingKeys = new HashSet<KeyCode>();
            frameKeys = new HashSet<KeyCode>();
            acceleration = Vector3.zero;
        }
    }
}
