/// <summary>
/// Overlay panels of UEProfiler.
/// </summary>
public enum ProfilerType
{
    FPS = 0,
    STAT = 1,
    INFO = 2,
    GESTURE = 3,
    ASSET = 4,
    LOG = 5,
    SCNINFO = 6,
    ENTITY_STAT = 7,
}
