public static class UEEqiupForgeMan
{
}
