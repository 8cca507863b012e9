namespace BelraVex
{
    /// <summary>
    /// Kind of a scene region event, stored as a number; the code names no value.
    /// </summary>
    public enum REGION_EVENT_TYPE
    {
    }
}
