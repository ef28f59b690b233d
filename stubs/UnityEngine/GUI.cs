// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle): nothing is drawn; labels and buttons record
// their text for the host (GUI.Recorded), and the host presses a button by its text (GUI.Press).
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyleState
    {
        public Texture2D background { get; set; }
    }

    public class GUIStyle
    {
        public GUIStyleState normal { get; } = new GUIStyleState();
        public int fontSize { get; set; }
    }

    public class GUI
    {
        static List<string> building = new List<string>();
        static string pressed;
        static bool pressUsed;

        public static Color color { get; set; } = Color.white;

        public static bool Button(Rect position, string text) => DoButton(text);
        public static void Label(Rect position, string text, GUIStyle style) => AddLabel(text);

        internal static bool DoButton(string text)
        {
            building.Add(text);
            if (pressed == null || pressUsed || text != pressed) return false;
            pressUsed = true;   // one click reaches one button
            return true;
        }
        // A null text draws nothing, as in Unity.
        internal static void AddLabel(string text) { if (text != null) building.Add(text); }

        // ---- host side ----
        // Texts of the labels and buttons drawn in the last OnGUI pass, in drawing order.
        public static List<string> Recorded { get; private set; } = new List<string>();
        // The button with exactly this text returns true in the next OnGUI pass that draws it.
        public static void Press(string text) { pressed = text; pressUsed = false; }

        internal static void BeginFrame() { building = new List<string>(); }
        internal static void EndFrame()
        {
            Recorded = building;
            building = new List<string>();
            if (pressUsed) { pressed = null; pressUsed = false; }
        }
        internal static void Reset() { building = new List<string>(); Recorded = new List<string>(); pressed = null; pressUsed = false; color = Color.white; }
    }

    public class GUILayout
    {
        public static bool Button(string text) => GUI.DoButton(text);
        public static void Label(string text) => GUI.AddLabel(text);
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
    }
}
