// Stand-in for Unity's rendering, audio and IMGUI: state only, nothing is drawn. Each control or
// texture adds one line to Host.Drawn; buttons and toggles answer Host.Click, GUI.tooltip answers
// Host.Hover. Not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return (Camera)Host.Live.Where(g => g.tag == "MainCamera").Select(g => g.GetComponent(typeof(Camera))).FirstOrDefault(c => c); }
        }
    }

    public class Light : Behaviour { public float intensity = 1f; }
    public class Renderer : Component { public bool enabled = true; }
    public class TrailRenderer : Renderer { public float startWidth = 1f; }
    public class ParticleSystem : Component { public float emissionRate; public float startSize = 1f; }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { if (enabled) isPlaying = true; }
        public void Pause() { isPlaying = false; }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { public Texture2D(int width, int height) { } }

    public class Material : Object
    {
        internal Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
    }

    public enum EventType { Repaint = 7, repaint = 7 }
    public class Event
    {
        public EventType type = EventType.Repaint;
        /// <summary>
        /// One shared event whose type stays Repaint; in Unity, Event.current changes with each GUI
        /// event, such as layout and input.
        /// </summary>
        public static Event current = new Event();
    }

    public class GUIStyle { public string name = ""; public int fontSize; }
    public class GUIContent
    {
        public Texture image;
        public string tooltip;
        public GUIContent(Texture image, string tooltip) { this.image = image; this.tooltip = tooltip; }
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle(), box = new GUIStyle(), button = new GUIStyle(), toggle = new GUIStyle();
        public GUIStyle[] customStyles = new GUIStyle[0];
        public GUIStyle GetStyle(string styleName) { return customStyles.FirstOrDefault(s => s.name == styleName); }
    }

    public class GUILayoutOption { }

    public static class Graphics
    {
        public static void DrawTexture(Rect screenRect, Texture texture, Material mat) { GUI.Draw("Texture", texture?.name, null); }
    }

    public static class GUI
    {
        public static GUISkin skin;
        internal static HashSet<string> tooltips = new HashSet<string>();

        public static string tooltip { get { return Host.Hovered != null && tooltips.Contains(Host.Hovered) ? Host.Hovered : ""; } }

        internal static void Draw(string kind, string text, string tip, string state = null)
        {
            Host.Drawn.Add(kind + ": " + text + (tip != null ? " [" + tip + "]" : "") + (state != null ? " = " + state : ""));
            if (tip != null) tooltips.Add(tip);
        }

        internal static bool Clicked(string text)
        {
            if (Host.Clicked == null || Host.Clicked != text) return false;
            Host.Clicked = null;
            return true;
        }

        public static void Label(Rect position, string text) { Draw("Label", text, null); }
        public static void Label(Rect position, string text, GUIStyle style) { Draw("Label", text, null); }
        public static void Label(Rect position, Texture image) { Draw("Label", image?.name, null); }
        public static void Box(Rect position, string text) { Draw("Box", text, null); }
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { GUI.Draw("Label", text, null); }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Draw("Label", text, null); }
        public static void Label(Texture image, params GUILayoutOption[] options) { GUI.Draw("Label", image?.name, null); }
        public static void Label(GUIContent content, params GUILayoutOption[] options) { GUI.Draw("Label", content.image?.name, content.tooltip); }
        public static void Box(string text, params GUILayoutOption[] options) { GUI.Draw("Box", text, null); }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            GUI.Draw("Button", text, null);
            return GUI.Clicked(text);
        }

        public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
        {
            if (GUI.Clicked(text)) value = !value;
            GUI.Draw("Toggle", text, null, value.ToString());
            return value;
        }

        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static void Space(float pixels) { }
        /// <summary>
        /// Areas and layout groups do nothing here, so an unmatched Begin or End goes unnoticed,
        /// where Unity reports a layout error.
        /// </summary>
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
    }
}
