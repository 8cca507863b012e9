public static class UEPrtclCampBattle
{
}
