/// <summary>Parent tab of an activity (the parentType of its table row).</summary>
public enum ACTIVITY_PARENT_TYPE
{
    NONE = 0,
    NORMAL = 1,
    PVP = 2,
}
