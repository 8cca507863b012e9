public class UETeamMan
{
}
