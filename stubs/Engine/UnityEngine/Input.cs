// Stand-in for UnityEngine.Input: keys, mouse and touches that the console feeds in for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keys and touches fed in by PressKey and PressAt are queued and appear only at the next
    /// BeginFrame: there GetKeyDown and GetKey are true for them, and a PressAt also presses Mouse0
    /// and lists a Began touch. The BeginFrame after that moves every held key into GetKeyUp and
    /// adds an Ended touch at mousePosition. Unlike Unity, a press therefore lasts exactly one
    /// frame. Reset clears all of this state.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Mouse0 = 323
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> queuedDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        static readonly List<Touch> touches = new List<Touch>();
        static bool queuedTouch;
        static Vector3 queuedPosition;
        static bool releaseNextFrame;

        public static Vector3 mousePosition { get; private set; }
        public static bool multiTouchEnabled { get; set; }

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return keysHeld.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keysUp.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetKeyUp(KeyCode.Mouse0 + button);
        }

        // The key is down in the next frame and up in the one after.
        public static void PressKey(KeyCode key)
        {
            queuedDown.Add(key);
        }

        // A touch (and left mouse button) goes down at the point in the next frame and up in the one after.
        public static void PressAt(float x, float y)
        {
            queuedTouch = true;
            queuedPosition = new Vector3(x, y, 0f);
        }

        internal static void BeginFrame()
        {
            keysUp.Clear();
            keysDown.Clear();
            touches.Clear();
            if (releaseNextFrame)
            {
                releaseNextFrame = false;
                keysUp.UnionWith(keysHeld);
                if (keysHeld.Contains(KeyCode.Mouse0))
                {
                    touches.Add(new Touch { position = mousePosition, phase = TouchPhase.Ended });
                }
                keysHeld.Clear();
            }
            if (queuedTouch)
            {
                queuedTouch = false;
                mousePosition = queuedPosition;
                queuedDown.Add(KeyCode.Mouse0);
                touches.Add(new Touch { position = queuedPosition, phase = TouchPhase.Began });
            }
            if (queuedDown.Count > 0)
            {
                keysDown.UnionWith(queuedDown);
                keysHeld.UnionWith(queuedDown);
                queuedDown.Clear();
                releaseNextFrame = true;
            }
        }

        internal static void Reset()
        {
            queuedDown.Clear();
            keysDown.Clear();
            keysHeld.Clear();
            keysUp.Clear();
            touches.Clear();
            queuedTouch = false;
            releaseNextFrame = false;
            mousePosition = Vector3.zero;
        }
    }
}
