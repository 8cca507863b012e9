namespace BelraVex
{
    /// <summary>
    /// Part of an entity a load message is about; each value is also a bit of the model skip
    /// flags (UEActorEntity.AddModelSkipFlag), so values stay below 32.
    /// </summary>
    public enum UEMODEL_TYPE
    {
        NONE = 0,
        ENTITY = 1,
        SKIN = 2,
        ATTACH = 3,
    }
}
