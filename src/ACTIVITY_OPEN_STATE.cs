/// <summary>Open state of an activity as its cells show it.</summary>
public enum ACTIVITY_OPEN_STATE
{
    LOCK = 0,
    OPEN = 1,
    FINISH = 2,
}
