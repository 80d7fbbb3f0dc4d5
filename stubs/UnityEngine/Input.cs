// Part of the plain stand-in for the Unity engine: Input, set each frame by the player or a test
// (SetMouse, SetKeyUp) and cleared by Engine.Step at the frame's end (EndFrame). No touches.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static Vector3 sMousePosition = Vector3.zero;
        private static bool sMouseDown;
        private static bool sMouseHeld;
        private static bool sMouseUp;
        private static readonly HashSet<KeyCode> sKeysUp = new HashSet<KeyCode>();
        private static readonly Touch[] sNoTouches = new Touch[0];

        /// <summary>Mouse position in pixels, origin at the bottom-left.</summary>
        public static Vector3 mousePosition { get { return sMousePosition; } }

        public static bool GetMouseButtonDown(int button) { return button == 0 && sMouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && sMouseHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && sMouseUp; }

        public static bool GetKeyUp(KeyCode key) { return sKeysUp.Contains(key); }

        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return sNoTouches; } }

        public static Touch GetTouch(int index)
        {
            throw new System.ArgumentException("Index out of bounds.");
        }

        /// <summary>Sets the left button's state for this frame; pixelPosition has Unity's origin at the bottom-left.</summary>
        public static void SetMouse(Vector3 pixelPosition, bool down, bool held, bool up)
        {
            sMousePosition = pixelPosition;
            sMouseDown = down;
            sMouseHeld = held;
            sMouseUp = up;
        }

        /// <summary>GetKeyUp(key) is true until the end of the frame.</summary>
        public static void SetKeyUp(KeyCode key)
        {
            sKeysUp.Add(key);
        }

        /// <summary>Clears the one-frame flags (button down and up, keys released); held stays.</summary>
        public static void EndFrame()
        {
            sMouseDown = false;
            sMouseUp = false;
            sKeysUp.Clear();
        }
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    // Unity's key codes (values as in Unity).
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Clear = 12,
        Return = 13,
        Pause = 19,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
        Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106,
        K = 107, L = 108, M = 109, N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116,
        U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Insert = 277,
        Home = 278,
        End = 279,
        PageUp = 280,
        PageDown = 281,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287,
        F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        Menu = 319,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }
}
