/// <summary>
/// Results protocol handlers return to UESession's protocol loop, which retries only a result of 2.
/// </summary>
public static class UENetConsts
{
    public const int OP_SUCCESS = 0;
    // The reply could not be used (no session): dropped like an unhandled protocol.
    public const int ERR_SKIP_NET_ERROR = 1;
    // Handled, with no network tip to show; any value but 2 leaves the protocol handled.
    public const int OP_SUCCESS_NO_SHOW_NET = 3;
}
