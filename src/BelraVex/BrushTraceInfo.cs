namespace BelraVex
{
    /// <summary>
    /// A brush (swept shape) trace request passed to the managers' BrushTrace.
    /// </summary>
    public class BrushTraceInfo
    {
    }
}
