/// <summary>
/// Whether a mine can be gathered now.
/// </summary>
public enum GATHER_CHECK
{
    _GC_SUCCESS = 0,
}
