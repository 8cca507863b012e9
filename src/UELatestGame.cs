public class UELatestGame
{
}
