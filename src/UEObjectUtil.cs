public static class UEObjectUtil
{
}
