/// <summary>
/// How a flying attack moves; its name is the attack's fly type.
/// </summary>
public enum UEMoveMode
{
    enumLinearMove = 0,
}
