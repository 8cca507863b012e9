/// <summary>Display categories of the mount pages; Count bounds them.</summary>
public enum MountDisPlayType
{
    All = 0,
    Count = 1,
}
