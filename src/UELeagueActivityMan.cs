public class UELeagueActivityMan
{
}
