public class UEHomeFunitureUpgradeMan
{
}
