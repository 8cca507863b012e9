/// <summary>Fatigue levels: NEVER bounds the levels of the fatigue table.</summary>
public enum FATIGUE_LEVEL
{
    REDUCE = 0,
    NEVER = 1,
}
