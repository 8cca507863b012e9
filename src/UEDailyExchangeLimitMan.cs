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

    public void On_GSCmd_Daily_Exchange_Limit_DATA(UEGSS2CExchangeLimitItemInfo cmd)
    {
        throw new NotImplementedException();
    }
}
