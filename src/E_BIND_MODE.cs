/// <summary>
/// Whether the player is bound to another: not at all, holding one, or held.
/// </summary>
public enum E_BIND_MODE
{
    E_BIND_MODE_NORMAL = 0,
    E_BIND_MODE_HUG = 1,
    E_BIND_MODE_HUGGED = 2,
}
