using System;
using System.Collections.Generic;

/// <summary>Exchanges left today per cost item (EXCHANGE_LIMIT_INFO command).</summary>
public class UEDailyExchangeLimitMan
{
    private Dictionary<uint, int> mRestTimes = new Dictionary<uint, int>();

    public bool Init()
    {
        return true;
    }

    /// <summary>False when the item has no daily limit.</summary>
    public bool GetItemRestTimes(uint itemId, out int restTimes)
    {
        return mRestTimes.TryGetValue(itemId, out restTimes);
    }

    public void SetItemRestTimes(uint itemId, int restTimes)
    {
        mRestTimes[itemId] = restTimes;
    }

    /// <summary>The counts the server sent replace the ones held for those items; open shops show them.</summary>
    public void On_GSCmd_Daily_Exchange_Limit_DATA(UEGSS2CExchangeLimitItemInfo cmd)
    {
        if (cmd.items != null)
        {
            for (int i = 0; i < cmd.items.Length; i++)
            {
                SetItemRestTimes(cmd.items[i].item_id, cmd.items[i].rest_times);
            }
        }
        DlgExchange exchange = UEGlobal.GetUIMan().GetDialog<DlgExchange>();
        if (exchange != null)
        {
            exchange.Refresh();
        }
    }
}
