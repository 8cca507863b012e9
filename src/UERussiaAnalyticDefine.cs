/// <summary>
/// Holds only compile-time constants: short event names and prefixed parameter-key strings for
/// analytics. It has no state or methods, so callers read these values directly, and editing a
/// string changes the name sent for that event or field.
/// </summary>
public class UERussiaAnalyticDefine
{
    /// <summary>
    /// Const values are copied into calling assemblies at compile time, so a change here only takes
    /// effect once callers are rebuilt.
    /// </summary>
    public const int NEWBIE_TASK_ID = 214;

    public const string AppInstallKey  = "AppInstall";
    public const string LoginKey       = "Login";
    public const string ItemKey        = "Item";
    public const string NewBieKey      = "NewBie";
    public const string BindCashKey    = "BindCash";
    public const string CashKey        = "Cash";
    public const string MoneyKey       = "Money";
    public const string LevelUpKey     = "LevelUp";
    public const string ShopKey        = "Shop";
    public const string PurchaseKey    = "Purchase";


    /// <summary>
    /// These af_-prefixed strings are parameter keys, kept separate from the event names above.
    /// </summary>
    public const string OrderIdKey = "af_order_id";
    public const string RevenueKey = "af_revenue";
    public const string ContentKey = "af_content_id";
    public const string CurrencyKey = "af_currency";
    public const string ServerKey   = "af_server";
    public const string AccountKey  = "af_account";
    public const string CharKey     = "af_char";
    public const string SuccessKey  = "af_success";

}
