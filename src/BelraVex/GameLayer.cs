namespace BelraVex
{
    /// <summary>
    /// Render layers of the engine objects.
    /// </summary>
    public enum GameLayer
    {
        LayerEffect = 14,
    }
}
