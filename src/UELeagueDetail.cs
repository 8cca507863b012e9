public class UELeagueDetail
{
}
