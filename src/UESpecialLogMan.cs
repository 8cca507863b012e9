public static class UESpecialLogMan
{
}
