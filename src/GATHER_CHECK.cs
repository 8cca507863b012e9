/// <summary>
/// Whether a mine can be gathered now.
/// </summary>
public enum GATHER_CHECK
{
    _GC_SUCCESS = 0,
    _GC_GATHERING = 0x1,    // the host gathers already
    _GC_DISAPPEAR = 0x2,    // the matter leaves the world
    _GC_HOST_DEAD = 0x4,    // no living host
}
