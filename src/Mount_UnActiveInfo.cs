/// <summary>
/// Holds an index and its activeStage value, both plain ints that default to zero.
/// </summary>
public class Mount_UnActiveInfo
{
    public int index;
    public int activeStage;
}
