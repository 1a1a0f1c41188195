// Stand-in for UnityEngine.Input and Touch: there is no touch screen here, so no touches; the mouse is the pointer that the host drives (the Unity engine is not available here).
using System;

namespace UnityEngine
{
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
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");
        public static Vector3 mousePosition { get; set; }
        // Set by the host: the left button held, pressed on this frame, and the wheel turned on this frame.
        public static bool mouseHeld { get; set; }
        public static bool mouseDown { get; set; }
        public static float mouseScrollWheel { get; set; }
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? mouseScrollWheel : 0f;
    }
}
