public static class UEPrtclAuction
{
}
