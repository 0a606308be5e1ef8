// Plain stand-in for the Unity engine's input (no engine and no device here): keys, axes, tilt and
// touches, all fed by the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        A,
        D,
        I,
        S,
        U,
        W,
        UpArrow,
        DownArrow
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly List<Touch> fingers = new List<Touch>();

        /// <summary>The device's tilt.</summary>
        public static Vector3 acceleration { get; set; }

        public static Touch[] touches
        {
            get { return fingers.ToArray(); }
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKey(string name)
        {
            return GetKey(Key(name));
        }

        /// <summary>True only in the frame that the key went down.</summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        /// <summary>A KeyCode name, or the engine's key names "up" and "down".</summary>
        private static KeyCode Key(string name)
        {
            return name == "up" ? KeyCode.UpArrow : name == "down" ? KeyCode.DownArrow : Enum.Parse<KeyCode>(name, true);
        }

        public static void Press(string key)
        {
            KeyCode code = Key(key);
            if (held.Add(code))
                down.Add(code);
        }

        public static void Release(string key)
        {
            held.Remove(Key(key));
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        /// <summary>A finger held at that screen point (origin bottom left).</summary>
        public static void BeginTouch(Vector2 position)
        {
            fingers.Clear();
            fingers.Add(new Touch { position = position, phase = TouchPhase.Began });
        }

        /// <summary>The finger lifts: its touch ends in the next frame.</summary>
        public static void EndTouch()
        {
            for (int i = 0; i < fingers.Count; i++)
                fingers[i] = new Touch { position = fingers[i].position, phase = TouchPhase.Ended };
        }

        internal static void EndFrame()
        {
            down.Clear();
            fingers.RemoveAll(t => t.phase == TouchPhase.Ended);
            for (int i = 0; i < fingers.Count; i++)
                fingers[i] = new Touch { position = fingers[i].position, phase = TouchPhase.Stationary };
            GUI.click = null;
        }

        internal static void Reset()
        {
            held.Clear();
            down.Clear();
            axes.Clear();
            fingers.Clear();
            acceleration = Vector3.zero;
            GUI.click = null;
        }
    }
}
