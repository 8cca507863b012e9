namespace BelraVex
{
    /// <summary>
    /// Convex collision data of a dynamic model (UEModelDynCov).
    /// </summary>
    public class UEDynCollideData
    {
    }
}
