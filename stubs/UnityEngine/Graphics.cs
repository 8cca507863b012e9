// Stands in for the Unity engine: Graphics, render and light-map settings, immediate GUI (nothing is drawn).
namespace UnityEngine
{
    public static class Graphics
    {
        // Nothing is drawn by the stand-in: blits leave the target as it is.
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
        public static void Blit(Texture source, Material mat) { }
        public static void Blit(Texture source, Material mat, int pass) { }
        public static void BlitMultiTap(Texture source, RenderTexture dest, Material mat, params Vector2[] offsets) { }
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = Color.gray;
        public static float fogDensity { get; set; } = 0.01f;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static float ambientIntensity { get; set; } = 1f;
        public static Material skybox { get; set; }
    }

    public sealed class LightmapData
    {
        public Texture2D lightmapColor { get; set; }
        public Texture2D lightmapDir { get; set; }
        public Texture2D lightmapLight { get { return lightmapColor; } set { lightmapColor = value; } }
        public Texture2D lightmapFar { get { return lightmapColor; } set { lightmapColor = value; } }
        public Texture2D lightmapNear { get { return lightmapDir; } set { lightmapDir = value; } }
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
        public Texture2D background { get; set; }
    }

    public class GUIStyle
    {
        public GUIStyle() { }

        /// <summary>
        /// Only these fields and the normal state's colour and background are copied, and hover and
        /// active start as fresh states, whereas Unity's copy constructor copies the whole style.
        /// </summary>
        public GUIStyle(GUIStyle other)
        {
            alignment = other.alignment;
            fontSize = other.fontSize;
            fontStyle = other.fontStyle;
            wordWrap = other.wordWrap;
            richText = other.richText;
            normal.textColor = other.normal.textColor;
            normal.background = other.normal.background;
        }

        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public bool wordWrap { get; set; }
        public bool richText { get; set; } = true;
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public GUIStyleState hover { get; set; } = new GUIStyleState();
        public GUIStyleState active { get; set; } = new GUIStyleState();
    }

    // Immediate-mode GUI: OnGUI is not called by the stand-in's frame loop, and nothing is drawn.
    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static int depth { get; set; }
        public static bool enabled { get; set; } = true;

        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void DrawTexture(Rect position, Texture image) { }
        public static void Box(Rect position, string text) { }

        // No pointer reaches the immediate GUI, so no button is ever pressed.
        public static bool Button(Rect position, string text) { return false; }
        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
    }
}
