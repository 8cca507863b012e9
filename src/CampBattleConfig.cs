/// <summary>
/// Camp battle template; its callers only check that it exists.
/// </summary>
public class CampBattleConfig : DATA_CONFIG
{
}
