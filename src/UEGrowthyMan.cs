public static class UEGrowthyMan
{
}
