/// <summary>
/// The functions the server switches on or off: FuncMask comes from the login answer and from
/// FunctionSwitchNotify, one bit per FUNC_TYPE (bit n = 1 &lt;&lt; n). Until a mask arrives every
/// function is off.
/// </summary>
public class UEFunctionSwtich
{
    /// <summary>
    /// Bit numbers in FuncMask.
    /// </summary>
    public enum FUNC_TYPE
    {
        FUNC_ACCOUNT_FRIEND = 0,
        FUNC_BATTLE,
        FUNC_CASHPAY_DOUBLECHECK,
        FUNC_CLIENT_SERVICE,
        FUNC_GIFT_CARD,
        FUNC_GRAB_RANKLIST,
        FUNC_GSCMD_NO_STATE_CHECK,
        FUNC_OPEN_3DTOUCH,
        FUNC_OPEN_CHARGE,
        FUNC_OPEN_SDK_WINDOW,
        FUNC_OPEN_SPREAD,
        FUNC_OPEN_VIP,
        FUNC_SHOW_6YUAN_WELFARE,
    }

    static UEFunctionSwtich msInstance;

    public ulong FuncMask { get; set; }

    public static UEFunctionSwtich Get()
    {
        if (msInstance == null)
        {
            msInstance = new UEFunctionSwtich();
        }
        return msInstance;
    }

    /// <summary>
    /// True when the server has switched the function on.
    /// </summary>
    public bool CheckFuncSwitch(FUNC_TYPE type)
    {
        return (FuncMask & (1UL << (int)type)) != 0;
    }
}
