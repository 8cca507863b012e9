/// <summary>A buff shown by its level rather than as an icon (BuffLevelShow config).</summary>
public class BuffLevelShowInfo
{
    public int id;
    public int level;
}
