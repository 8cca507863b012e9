public class CampBattleConfig
{
}
