/// <summary>Bind mode of the host.</summary>
public enum EBindStatus
{
    NoBind = 0,
    Bind = 1,
}
