namespace BelraVex
{
    /// <summary>
    /// Kind of a scene region event, stored as a number.
    /// </summary>
    public enum REGION_EVENT_TYPE
    {
    }
}
