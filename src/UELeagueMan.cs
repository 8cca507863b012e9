public class UELeagueMan
{
}
