// Stand-in for Unity's Input: no devices; the host sets keys, mouse, touches and acceleration,
// and Engine.Step calls EndFrame so "down"/"up" flags last exactly one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Moved (1) and Canceled (4) are absent, so the host cannot report them.
    /// </summary>
    public enum TouchPhase { Began = 0, Stationary = 2, Ended = 3 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
        public float pressure { get; set; }
        public float maximumPossiblePressure { get; set; }
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Vector3 gravity { get; } = new Vector3(0, -1, 0);
    }

    public class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static bool mouseHeld, mouseDown, mouseUp;
        static Touch[] touchList = new Touch[0];

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Only button 0 is modelled, so buttons 1 and 2 always give false here; Unity reports
        /// them.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        public static int touchCount => touchList.Length;
        public static Touch GetTouch(int index) => touchList[index];
        // Host-settable: with false the game falls back to hold time instead of pressure.
        public static bool touchPressureSupported { get; set; }

        public static Vector3 acceleration { get; private set; } = new Vector3(0, -1, 0);
        public static Gyroscope gyro { get; private set; } = new Gyroscope();

        // ---- host side ----
        public static void SetKey(KeyCode k, bool isDown)
        {
            if (isDown) { if (held.Add(k)) down.Add(k); }
            else held.Remove(k);
        }

        public static void SetMouse(Vector3 position, bool buttonDown)
        {
            mousePosition = position;
            if (buttonDown && !mouseHeld) mouseDown = true;
            if (!buttonDown && mouseHeld) mouseUp = true;
            mouseHeld = buttonDown;
        }

        public static void SetTouches(params Touch[] touches) { touchList = touches ?? new Touch[0]; }
        public static void SetAcceleration(Vector3 a) { acceleration = a; }

        internal static void EndFrame()
        {
            down.Clear();
            mouseDown = mouseUp = false;
        }

        internal static void Reset()
        {
            held.Clear(); EndFrame();
            mouseHeld = false; mousePosition = Vector3.zero;
            touchList = new Touch[0];
            touchPressureSupported = false;
            acceleration = new Vector3(0, -1, 0);
            gyro = new Gyroscope();
        }
    }
}
