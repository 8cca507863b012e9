public class UETeam
{
}
