// Part of the plain stand-in for the Unity engine: Input, set each frame by the player or a test
// (SetMouse, SetKeyUp) and cleared by Engine.Step at the frame's end (EndFrame). No touches.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static Vector3 sMousePosition = Vector3.zero;
        private static bool sMouseDown;
        private static bool sMouseUp;
        private static readonly HashSet<KeyCode> sKeysUp = new HashSet<KeyCode>();
        private static readonly Touch[] sNoTouches = new Touch[0];

        /// <summary>Mouse position in pixels, origin at the bottom-left.</summary>
        public static Vector3 mousePosition { get { return sMousePosition; } }

        public static bool GetMouseButtonDown(int button) { return button == 0 && sMouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && sMouseUp; }

        public static bool GetKeyUp(KeyCode key) { return sKeysUp.Contains(key); }

        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return sNoTouches; } }

        /// <summary>Sets the left button's state for this frame; pixelPosition has Unity's origin at the bottom-left.</summary>
        public static void SetMouse(Vector3 pixelPosition, bool down, bool held, bool up)
        {
            sMousePosition = pixelPosition;
            sMouseDown = down;
            sMouseUp = up;
        }

        /// <summary>GetKeyUp(key) is true until the end of the frame.</summary>
        public static void SetKeyUp(KeyCode key)
        {
            sKeysUp.Add(key);
        }

        /// <summary>Clears the one-frame flags (button down and up, keys released).</summary>
        public static void EndFrame()
        {
            sMouseDown = false;
            sMouseUp = false;
            sKeysUp.Clear();
        }
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum TouchPhase
    {
        Began = 0,
        Ended = 3,
        Canceled = 4
    }

    // Unity's key codes (values as in Unity).
    public enum KeyCode
    {
        Escape = 27
    }
}
