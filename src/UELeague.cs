public class UELeague
{
}
