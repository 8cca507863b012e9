/// <summary>How an activity opens (the openType of its table row).</summary>
public enum ACTIVITY_TYPE
{
    NONE = 0,
    ARENA_OFFLINE = 1,
    ARENA_3V3 = 2,
    CAMP_BATTLE = 3,
    CHAOS_BATTLE = 4,
    LEAGUE_ACTIVITY = 5,
    ACTIVITY_BATTLE = 6,
    ACTIVITY_CHAOS_BATTLE = 7,
    ACTIVITY_CHAOSMAZE = 8,
    ACTIVITY_PLAYERTRANSFORM = 9,
}
