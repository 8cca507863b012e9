/// <summary>Ids of precached effects.</summary>
public enum GAME_PRECACHE_DEFINE
{
    DUNGEON_END_UI_EFFECT_ID,
}
