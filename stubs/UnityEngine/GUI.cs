// Stand-in for the engine's immediate-mode GUI (UnityEngine GUI, GUILayout, GUISkin, GUIStyle,
// GUITexture, GUIText). No layout sizes are computed: each OnGUI pass records what it draws, and
// the start program presses a Button, Toggle or Toolbar item by its text or style name.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GUISkin : Object { }

    public class GUIStyle
    {
        public string name;
        public static implicit operator GUIStyle(string name) => new GUIStyle { name = name };
    }

    public sealed class GUILayoutOption { }

    /// <summary>One control drawn in an OnGUI pass.</summary>
    public sealed class Drawn
    {
        public string kind, text, style, value;
        public bool enabled;
        public float alpha = 1;

        public override string ToString()
        {
            string line = kind + " \"" + text.Replace("\n", "\\n") + "\"";
            if (!string.IsNullOrEmpty(style)) line += " [" + style + "]";
            if (value != null) line += " = " + value;
            if (kind == "Box") line += " alpha " + alpha.ToString("0.00");
            if (!enabled) line += " (disabled)";
            return line;
        }
    }

    public class GUI
    {
        public static GUISkin skin;
        public static bool enabled = true;
        public static Color color = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;

        internal static List<Drawn> drawn = new List<Drawn>();
        /// <summary>What the last frame's OnGUI passes drew, in order.</summary>
        public static IReadOnlyList<Drawn> LastFrame { get; private set; } = new List<Drawn>();
        static string pressText;
        static int pressIndex, pressSeen;

        internal static void Reset()
        {
            drawn = new List<Drawn>();
            LastFrame = drawn;
            pressText = null;
        }

        internal static void BeginFrame()
        {
            drawn = new List<Drawn>();
            pressSeen = 0;
        }

        internal static void EndFrame()
        {
            LastFrame = drawn;
            pressText = null;
        }

        internal static void BeginPass()
        {
            enabled = true;
            color = Color.white;
            matrix = Matrix4x4.identity;
        }

        /// <summary>Presses, in the next frame, the Nth control (from 1) shown with this text or style name.</summary>
        public static string Press(string text, int n = 1)
        {
            var match = LastFrame.Where(d => d.kind == "Button" || d.kind == "Toggle" || d.kind == "Toolbar")
                .Where(d => d.text == text || d.style == text).ElementAtOrDefault(n - 1);
            if (match == null) return "no control \"" + text + "\" to press";
            if (!match.enabled) return "\"" + text + "\" is disabled";
            pressText = text;
            pressIndex = n;
            return null;
        }

        internal static Drawn Record(string kind, string text, GUIStyle style, string value = null)
        {
            var d = new Drawn { kind = kind, text = text ?? "", style = style?.name, value = value, enabled = enabled, alpha = color.a };
            drawn.Add(d);
            return d;
        }

        internal static bool Pressed(Drawn d)
        {
            if (pressText == null || (d.text != pressText && d.style != pressText)) return false;
            if (++pressSeen != pressIndex) return false;
            pressText = null;
            return d.enabled;
        }

        public static void Box(Rect position, string text, GUIStyle style) => Record("Box", text, style);
        public static void Label(Rect position, string text, GUIStyle style) => Record("Label", text, style);
        public static void DrawTexture(Rect position, Texture image) => Record("Texture", image?.name, null, position.y.ToString());
        public static void BeginGroup(Rect position) { }
        public static void EndGroup() { }
    }

    public class GUILayout
    {
        /// <summary>
        /// These options ignore their sizes, which Unity's layout applies to the control.
        /// </summary>
        public static GUILayoutOption Width(float w) => new GUILayoutOption();
        public static GUILayoutOption Height(float h) => new GUILayoutOption();
        public static GUILayoutOption MaxHeight(float h) => new GUILayoutOption();

        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        /// <summary>
        /// The scroll position comes back unchanged; Unity returns the position the user scrolled
        /// to.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
        public static void EndScrollView() { }
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }

        public static void Label(string text, params GUILayoutOption[] options) => GUI.Record("Label", text, null);
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Record("Label", text, style);
        public static void Label(Texture image, params GUILayoutOption[] options) => GUI.Record("Texture", image?.name, null);

        public static bool Button(string text, params GUILayoutOption[] options) => GUI.Pressed(GUI.Record("Button", text, null));
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Pressed(GUI.Record("Button", text, style));

        public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) =>
            GUI.Pressed(GUI.Record("Toggle", text, style, value ? "on" : "off")) ? !value : value;

        public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options)
        {
            int result = selected;
            for (int i = 0; i < texts.Length; i++)
                if (GUI.Pressed(GUI.Record("Toolbar", texts[i], null, i == selected ? "selected" : null))) result = i;
            return result;
        }

        /// <summary>
        /// Returns the value unchanged; in Unity, dragging the slider returns a new one.
        /// </summary>
        public static float HorizontalSlider(float value, float left, float right, params GUILayoutOption[] options)
        {
            GUI.Record("Slider", "", null, value.ToString("0.##"));
            return value;
        }

        /// <summary>
        /// Returns the text unchanged and ignores maxLength, unlike Unity, where typing edits the
        /// text.
        /// </summary>
        public static string TextField(string text, int maxLength, params GUILayoutOption[] options)
        {
            GUI.Record("TextField", text, null, text);
            return text;
        }
    }

    public class GUIElement : Behaviour { }

    public class GUITexture : GUIElement
    {
        public Texture texture;
    }

    public class GUIText : GUIElement
    {
        public string text = "";
    }
}
