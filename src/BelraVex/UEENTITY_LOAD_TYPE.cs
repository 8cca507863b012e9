namespace BelraVex
{
    /// <summary>
    /// How an entity loads: NONE and NO_WAITING move to their LOADING state on the first Load
    /// call and load on the next (UEActorEntity.Load).
    /// </summary>
    public enum UEENTITY_LOAD_TYPE
    {
        NONE = 0,
        LOADING = 1,
        NO_WAITING = 2,
        LOADING_NO_WAITING = 3,
    }
}
