// Stand-in for the Unity engine: Input with the keys and touches that the host presses, and the KeyCode names.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        /// <summary>
        /// Members here number from 0 in order, unlike Unity's KeyCode, where each key has a fixed
        /// value of its own (Backspace is 8, Space 32), so casts between int and KeyCode give other
        /// keys.
        /// </summary>
        Backspace, Tab, Return, Escape, Space, Delete,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt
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
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static readonly List<Touch> touchList = new List<Touch>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        public static int touchCount
        {
            get { return touchList.Count; }
        }

        public static Touch[] touches
        {
            get { return touchList.ToArray(); }
        }

        public static Touch GetTouch(int index)
        {
            return touchList[index];
        }

        internal static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key))
            {
                down.Add(key);
            }
            else if (!pressed && held.Remove(key))
            {
                up.Add(key);
            }
        }

        internal static void SetTouch(int fingerId, Vector2 position, TouchPhase phase)
        {
            int index = touchList.FindIndex(t => t.fingerId == fingerId);
            Touch touch = new Touch { fingerId = fingerId, position = position, phase = phase };
            if (index < 0)
            {
                touchList.Add(touch);
            }
            else
            {
                touchList[index] = touch;
            }
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < touchList.Count; i++)
            {
                Touch touch = touchList[i];
                touch.phase = TouchPhase.Stationary;
                touchList[i] = touch;
            }
        }

        internal static void Reset()
        {
            held.Clear();
            EndFrame();
            touchList.Clear();
        }
    }
}
