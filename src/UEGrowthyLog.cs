/// <summary>
/// Base of the growth (analytics) log records: the shared fields (tag, server, time, account key)
/// written as quoted JSON pairs; each record type appends its own after them.
/// </summary>
public class UEGrowthyLog
{
    public string mLTag = string.Empty;
    public int mServerID;
    public int mAccountVipLevel;
    /// <summary>Account key of the sign-in provider.</summary>
    public string ProviderKey = string.Empty;

    public UEGrowthyLog()
    {
        UESession session = UEGlobal.GetSession();
        if (session != null)
        {
            if (session.curSever != null)
            {
                mServerID = session.curSever.ServerClusterId;
            }
            if (session.AccountName != null)
            {
                ProviderKey = UEDataUtil.UnmarshalString(session.AccountName);
            }
        }
        mAccountVipLevel = UEGlobal.GetHostVipLevel();
    }

    public string GetQuotationMark(string value)
    {
        return "\"" + (value ?? string.Empty) + "\"";
    }

    /// <summary>Local time of the record, yyyy-MM-dd HH:mm:ss.</summary>
    public string GetLocalTimeStr()
    {
        return System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    }

    /// <summary>The shared fields; ends with a comma, ready for the record's own fields.</summary>
    public virtual string GetGrowthyStr()
    {
        System.Text.StringBuilder str = new System.Text.StringBuilder();
        str.Append(GetQuotationMark("L_TAG") + ":" + GetQuotationMark(mLTag) + ",");
        str.Append(GetQuotationMark("L_SVR") + ":" + GetQuotationMark(mServerID.ToString()) + ",");
        str.Append(GetQuotationMark("L_CDT") + ":" + GetQuotationMark(GetLocalTimeStr()) + ",");
        str.Append(GetQuotationMark("L_MID") + ":" + GetQuotationMark(ProviderKey) + ",");
        return str.ToString();
    }
}
