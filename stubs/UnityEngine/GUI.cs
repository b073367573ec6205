// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI. Each control drawn in OnGUI is
// recorded (kind, screen rect after GUI.matrix, text) for the host to read; a click the host makes
// at a point is taken by the first clickable control under it, as Unity's IMGUI acts on a click.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUISkin : Object { }

    public class GUILayoutOption { }

    public class GUIStyle
    {
        internal string styleName;
        public static implicit operator GUIStyle(string str) { return new GUIStyle { styleName = str }; }
    }

    /// <summary>Host side: one control drawn in a frame.</summary>
    public class GuiRecord
    {
        public string kind;
        public string text;
        public Rect rect;
        public Color color;
        public MonoBehaviour owner;

        public override string ToString() { return kind + " \"" + text + "\" " + rect; }
    }

    public static class GUI
    {
        internal static Color guiColor = Color.white;
        internal static Matrix4x4 guiMatrix;

        public static GUISkin skin { get; set; }
        public static Color color { get { return guiColor; } set { guiColor = value; } }
        public static int depth { get; set; }
        public static Matrix4x4 matrix { get { return guiMatrix; } set { guiMatrix = value; } }

        internal static GuiRecord Record(string kind, Rect position, string text)
        {
            Vector3 a = guiMatrix.MultiplyPoint(new Vector3(position.x, position.y, 0));
            Vector3 b = guiMatrix.MultiplyPoint(new Vector3(position.x + position.width, position.y + position.height, 0));
            var r = new GuiRecord
            {
                kind = kind, text = text, color = guiColor, owner = Host.guiOwner,
                rect = new Rect(a.x, a.y, b.x - a.x, b.y - a.y),
            };
            Host.guiBuilding.Add(r);
            return r;
        }

        private static bool Clicked(GuiRecord r)
        {
            if (Host.click.HasValue && r.rect.Contains(Host.click.Value.x, Host.click.Value.y))
            {
                Host.click = null;
                return true;
            }
            return false;
        }

        public static void Box(Rect position, string text) { Record("Box", position, text); }
        public static void Box(Rect position, string text, GUIStyle style) { Record("Box", position, text); }
        public static bool Button(Rect position, string text) { return Clicked(Record("Button", position, text)); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text); }

        /// <summary>True on a click and on every frame the host holds the mouse on it.</summary>
        public static bool RepeatButton(Rect position, string text)
        {
            GuiRecord r = Record("RepeatButton", position, text);
            return Clicked(r) || (Host.mouseHeld.HasValue && r.rect.Contains(Host.mouseHeld.Value.x, Host.mouseHeld.Value.y));
        }

        public static bool Toggle(Rect position, bool value, string text)
        {
            GuiRecord r = Record("Toggle", position, text);
            return Clicked(r) ? !value : value;
        }

        public static void DrawTexture(Rect position, Texture image) { Record("DrawTexture", position, null); }
    }

    public static class GUILayout
    {
        private static readonly Stack<Rect> areas = new Stack<Rect>();
        private static float cursor;

        public static void BeginArea(Rect screenRect) { areas.Push(screenRect); cursor = 0; }

        public static void EndArea() { if (areas.Count > 0) areas.Pop(); }

        /// <summary>Takes what the host typed (a backspace removes a letter), up to maxLength.</summary>
        public static string TextField(string text, int maxLength, params GUILayoutOption[] options)
        {
            Rect area = areas.Count > 0 ? areas.Peek() : new Rect(0, 0, Screen.width, Screen.height);
            string typed = Host.typed;
            Host.typed = "";
            foreach (char ch in typed)
            {
                if (ch == '\b') { if (text.Length > 0) text = text.Substring(0, text.Length - 1); }
                else if (text.Length < maxLength) text += ch;
            }
            GUI.Record("TextField", new Rect(area.x, area.y + cursor, area.width, 20), text);
            cursor += 20;
            return text;
        }
    }
}
