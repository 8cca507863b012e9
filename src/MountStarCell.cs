/// <summary>
/// 坐骑天赋资料
/// </summary>
public class MountStarCell {
    public int index;
    public int star;
    public int value;
    public int addvalue;
    /// <summary>
    /// The explicit false matches the default, and nothing here changes it.
    /// </summary>
    public bool isActive = false;
    public int openLevel;
}
