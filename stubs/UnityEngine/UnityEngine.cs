// Stand-in for the Unity engine, which these machines do not have. It holds only the members
// that src/ calls, plus a settable Event.current for handing in input. It renders nothing:
// during a Repaint event each draw call prints one line to standard output instead.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height)
        {
            this.x = x; this.y = y; this.width = width; this.height = height;
        }
        public float xMax => x + width;
        public float yMax => y + height;
        public bool Contains(Vector2 p) => p.x >= x && p.x < xMax && p.y >= y && p.y < yMax;
        public override string ToString() => $"({x}, {y}, {width}, {height})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1f, 1f, 1f);
        public override string ToString() => $"rgba({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
    }

    public static class Mathf
    {
        public static float Clamp01(float v) => v < 0f ? 0f : v > 1f ? 1f : v;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float InverseLerp(float a, float b, float v) => a == b ? 0f : Clamp01((v - a) / (b - a));
    }

    public static class Time
    {
        private static readonly Stopwatch _clock = Stopwatch.StartNew();
        public static float realtimeSinceStartup => (float)_clock.Elapsed.TotalSeconds;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 in this stub, unlike Unity, where Screen.width is the current screen or
        /// window width in pixels.
        /// </summary>
        public static int width => 1920;
    }

    // Used comes first, so a new Event is one that every control ignores.
    public enum EventType { Used, MouseDown, MouseUp, MouseDrag, KeyDown, Repaint }

    public class Event
    {
        public static Event current = new Event();
        public EventType type;
        public Vector2 mousePosition;
        public char character;
        public void Use() { type = EventType.Used; }
    }

    public class Texture { }

    public class Texture2D : Texture
    {
        /// <summary>
        /// These bodies are empty and store no pixels, unlike Unity, where the constructor creates
        /// the texture and SetPixel and Apply write and upload its colour.
        /// </summary>
        public Texture2D(int width, int height) { }
        public void SetPixel(int x, int y, Color color) { }
        public void Apply() { }
    }

    public enum TextAnchor { MiddleLeft, MiddleCenter, MiddleRight }

    public class GUIStyleState
    {
        public Color textColor;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public static readonly GUIStyle none = new GUIStyle();
        public GUIStyleState normal = new GUIStyleState();
        public TextAnchor alignment;
        public int fontSize;
    }

    public class GUIContent
    {
        public static readonly GUIContent none = new GUIContent();
    }

    public static class GUI
    {
        public static Color color = Color.white;

        private static void Print(string call, Rect r, string text, string extra = "")
        {
            if (Event.current.type == EventType.Repaint) Console.WriteLine($"{call} {r} \"{text}\" {extra}");
        }

        public static void DrawTexture(Rect r, Texture t) => Print("DrawTexture", r, "", color.ToString());

        public static void Label(Rect r, string text, GUIStyle style) => Print("Label", r, text, style.normal.textColor.ToString());

        public static bool Button(Rect r, GUIContent content, GUIStyle style) => Button(r, "", style);

        public static bool Button(Rect r, string text, GUIStyle style)
        {
            Print("Button", r, text);
            Event e = Event.current;
            // This stub reports a press on MouseDown, whereas Unity's GUI.Button reports the click
            // when the mouse is released over it.
            if (e.type != EventType.MouseDown || !r.Contains(e.mousePosition)) return false;
            e.Use();
            return true;
        }

        // The mouse inside the field stands for keyboard focus.
        public static string TextField(Rect r, string text, int maxLength)
        {
            Print("TextField", r, text);
            Event e = Event.current;
            if (e.type == EventType.KeyDown && r.Contains(e.mousePosition))
            {
                text += e.character;
                e.Use();
            }
            return text.Length > maxLength ? text.Substring(0, maxLength) : text;
        }
    }
}
