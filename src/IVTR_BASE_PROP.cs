/// <summary>
/// Base properties of an equipment that reinforcing raises; COUNT is the number of them.
/// </summary>
public enum IVTR_BASE_PROP
{
    HP = 0,
    DMAGE,
    DEFENCE,
    HIT,
    DODGE,
    COUNT,
}
