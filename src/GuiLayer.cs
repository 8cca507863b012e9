namespace UnityEngine.SocialPlatforms
{
    /// <summary>Render layers of the water marks put on screenshots (Unity layers 0-31).</summary>
    public enum GuiLayer
    {
        GL_WATER_FIXED = 30,
        GL_WATER_FLEX = 31,
    }
}
