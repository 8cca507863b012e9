/// <summary>Element of a wing quenching point.</summary>
public enum QuenchingPointAttr
{
    None = 0,
    Water = 1,
    Fire = 2,
    Wind = 3,
    Light = 4,
    Dark = 5,
}
