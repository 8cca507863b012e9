public class UEGrowthyLog
{
}
