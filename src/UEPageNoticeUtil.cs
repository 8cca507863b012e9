public static class UEPageNoticeUtil
{
}
