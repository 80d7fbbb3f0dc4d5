// Part of the plain stand-in for the Unity engine: GUI draws nothing. Each DrawTexture, Label and Button call adds a
// GUIRecord to GUI.records (rect moved by GUI.matrix's translation, alpha of GUI.color); Engine.Step calls
// GUI.BeginFrame() before the OnGUI phase. Also GUISkin, GUIStyle, GUIStyleState, TextAnchor and ScaleMode.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        /// <summary>What the current frame drew, in call order.</summary>
        public static List<GUIRecord> records = new List<GUIRecord>();

        public static int depth { get; set; }
        public static GUISkin skin { get; set; } = new GUISkin();
        public static Color color { get; set; } = Color.white;

        /// <summary>A property, as in Unity: GUI.matrix.SetTRS(...) changes a copy only.</summary>
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        /// <summary>Clears the records and puts color and matrix back to white and identity, as each OnGUI pass starts.</summary>
        public static void BeginFrame()
        {
            records.Clear();
            color = Color.white;
            matrix = Matrix4x4.identity;
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            if (image != null) Record("texture", image.name, position);
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
        {
            DrawTexture(position, image);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Record("label", text, position);
        }

        /// <summary>Recorded; never pressed (input goes through Input).</summary>
        public static bool Button(Rect position, string text)
        {
            Record("button", text, position);
            return false;
        }

        private static void Record(string kind, string name, Rect position)
        {
            GUIRecord r = new GUIRecord();
            r.kind = kind;
            r.name = name;
            r.rect = new Rect(position.x + matrix.m03, position.y + matrix.m13, position.width, position.height);
            r.alpha = Mathf.Clamp01(color.a); // drawn colours saturate at 1, as on screen
            records.Add(r);
        }
    }

    /// <summary>One GUI draw of a frame.</summary>
    public class GUIRecord
    {
        public string kind;   // "texture" | "label" | "button"
        public string name;   // the texture's name, or the label or button text
        public Rect rect;     // moved by GUI.matrix's translation
        public float alpha;   // GUI.color.a
    }

    public class GUISkin : Object
    {
        public GUIStyle label { get; set; }

        public GUISkin()
        {
            label = new GUIStyle();
        }
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
        public TextAnchor alignment { get; set; }
        public GUIStyleState normal { get; set; }

        public GUIStyle()
        {
            normal = new GUIStyleState();
        }

        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            alignment = other.alignment;
            normal = new GUIStyleState();
            normal.textColor = other.normal.textColor;
        }
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }

        public GUIStyleState()
        {
            textColor = Color.black;
        }
    }

    public enum TextAnchor
    {
        UpperCenter = 1,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5
    }

    public enum ScaleMode
    {
        StretchToFill = 0,
        ScaleAndCrop = 1,
        ScaleToFit = 2
    }
}
