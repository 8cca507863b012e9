namespace BelraVex
{
    /// <summary>
    /// PK rule of a scene region, stored as a number; the code names no value.
    /// </summary>
    public enum REGION_PKTYPE
    {
    }
}
