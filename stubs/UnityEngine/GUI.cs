// Plain stand-in for the Unity engine's immediate GUI and gizmos (no renderer here): what is drawn
// in a frame is kept for the host to show, and a button answers the click that the host gives.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FontStyle
    {
        Normal,
        Bold
    }

    public class Texture2D : Object
    {
    }

    public class GUIStyleState
    {
        public Color textColor;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();
        public FontStyle fontStyle;
        public int fontSize;
    }

    /// <summary>Text on the screen, its anchor placed by its transform in screen fractions.</summary>
    public class GUIText : Behaviour
    {
        public string text = string.Empty;
        public int fontSize;

        /// <summary>A plain measure with no font: each character half the font size wide.</summary>
        public Rect GetScreenRect()
        {
            return new Rect(transform.position.x * Screen.width, transform.position.y * Screen.height, text.Length * fontSize * 0.5f, fontSize);
        }
    }

    public static class GUI
    {
        /// <summary>One thing drawn: a label's text, or the picture of a button or texture.</summary>
        public sealed class Drawn
        {
            public string kind;
            public Rect rect;
            public string text;
        }

        /// <summary>What OnGUI drew in the last frame.</summary>
        public static readonly List<Drawn> drawn = new List<Drawn>();

        /// <summary>The mouse click of this frame, in GUI points (origin top left).</summary>
        public static Vector2? click;

        private static bool Draw(string kind, Rect position, string text)
        {
            drawn.Add(new Drawn { kind = kind, rect = position, text = text });
            return click.HasValue && position.Contains(click.Value);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Texture2D picture = style.normal.background;
            return Draw("button", position, picture ? picture.name : text);
        }

        public static bool Button(Rect position, Texture2D image)
        {
            return Draw("button", position, image ? image.name : string.Empty);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Draw("label", position, text);
        }

        public static void DrawTexture(Rect position, Texture2D image)
        {
            Draw("texture", position, image ? image.name : string.Empty);
        }
    }

    public static class Gizmos
    {
        public sealed class Drawn
        {
            public string kind;
            public Vector3 from;
            public Vector3 to;
            public Color color;
        }

        public static readonly List<Drawn> drawn = new List<Drawn>();

        public static Color color { get; set; }

        public static void DrawSphere(Vector3 center, float radius)
        {
            drawn.Add(new Drawn { kind = "sphere", from = center, to = center + Vector3.up * radius, color = color });
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            drawn.Add(new Drawn { kind = "line", from = from, to = to, color = color });
        }
    }
}
