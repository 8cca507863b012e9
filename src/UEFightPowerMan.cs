public class UEFightPowerMan
{
}
