// A stand-in for the Unity engine (not Unity itself): the immediate-mode GUI. Nothing is drawn;
// each OnGUI pass records, in order, the label texts and texture names it would draw.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        internal static readonly Dictionary<string, string> typed = new Dictionary<string, string>();
        static string nextControlName;

        static void Draw(string text)
        {
            if (!string.IsNullOrEmpty(text)) Engine.Drawn.Add(text);
        }

        public static void Label(Rect position, string text) { Draw(text); }
        public static void Label(Rect position, string text, GUIStyle style) { Draw(text); }
        public static void DrawTexture(Rect position, Texture image) { if (image != null) Draw("[" + image.name + "]"); }
        public static void BeginGroup(Rect position) { }
        public static void BeginGroup(Rect position, string text) { Draw(text); }
        public static void BeginGroup(Rect position, string text, GUIStyle style) { Draw(text); }
        public static void EndGroup() { }

        public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue, GUIStyle slider, GUIStyle thumb)
        {
            return value;
        }

        public static void SetNextControlName(string name) { nextControlName = name; }
        public static void FocusControl(string name) { }

        // Returns, once, what the host typed into this control, else the text it was given.
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
        {
            string input;
            if (nextControlName != null && typed.Remove(nextControlName, out input))
                text = input.Length > maxLength ? input.Substring(0, maxLength) : input;
            nextControlName = null;
            Draw(text);
            return text;
        }
    }
}
