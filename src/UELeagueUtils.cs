public static class UELeagueUtils
{
}
