/// <summary>Whom a return-honor row is shown to.</summary>
public enum VisibleType
{
    vtNone = 0,
    vtVisible = 1,
    vtInvisible = 2,
}
