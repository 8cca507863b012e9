public class UECampBattleMan
{
}
