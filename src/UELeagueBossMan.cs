public class UELeagueBossMan
{
}
