namespace BelraVex
{
    /// <summary>
    /// PK rule of a scene region, stored as a number.
    /// </summary>
    public enum REGION_PKTYPE
    {
    }
}
