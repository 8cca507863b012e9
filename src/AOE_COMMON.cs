/// <summary>Common world constants.</summary>
public enum AOE_COMMON
{
    CLAN_PVP_OCCUPIED_MAP_ID,
}
