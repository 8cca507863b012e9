/// <summary>
/// Builds user, character and item log records. The constructor samples cash and friend counts
/// once. GetGrowthyUserInfoStr writes those with server, time, VIP level and account key.
/// GetGrowthyCharStr and GetGrowthyItemStr wrap a one-element array, from GetCharacterString or
/// GetItemString, under L_CHAR or L_ITEM.
/// </summary>
public class UEGrowthyUserInfoLog : UEGrowthyLog
{
    /// <summary>
    /// Kept as text and written without GetQuotationMark, so the "0" defaults stay valid when the
    /// treasure or friend manager is missing.
    /// </summary>
    public string PCash   = "0";
    public string FCash   = "0";
    public string FRN     = "0";
    public string LFRN    = "0";

    /// <summary>
    /// Values are captured at construction; changes made later are not reflected in strings built
    /// from this object.
    /// </summary>
    public UEGrowthyUserInfoLog()
    {
        if (UEGlobal.GetHostTreasure() != null)
        {
            PCash = UEGlobal.GetHostTreasure().GetTotalCashStr();
            FCash = UEGlobal.GetHostTreasure().GetMoneyStr();
        }

        if (UEGlobal.GetFriendMan() != null)
        {
            FRN = UEGlobal.GetFriendMan().GetFriendCount().ToString();
            LFRN = UEGlobal.GetFriendMan().GetThirdPartyFriendCount().ToString();
        }
    }

    /// <summary>
    /// Maps the numeric profession to its log label. An unknown value, or a null host player, falls
    /// back to WARRIOR.
    /// </summary>
    public string GetProf(int prof)
    {
        GROWTHY_USERCHAR_PROFESSION rProf = GROWTHY_USERCHAR_PROFESSION.WARRIOR;
        //only use to send UserInfo,host should not be null
        if (UEGlobal.GetHostPlayer() != null)
        {
            switch (prof)
            {
                case (int)UEHostPlayer.PRO.Warrior:
                    rProf = GROWTHY_USERCHAR_PROFESSION.WARRIOR;
                    break;
                case (int)UEHostPlayer.PRO.Rogue:
                    rProf = GROWTHY_USERCHAR_PROFESSION.ROGUE;
                    break;
                case (int)UEHostPlayer.PRO.Wizard:
                    rProf = GROWTHY_USERCHAR_PROFESSION.WIZARD;
                    break;
                case (int)UEHostPlayer.PRO.Dancer:
                    rProf = GROWTHY_USERCHAR_PROFESSION.DANCER;
                    break;
                case (int)UEHostPlayer.PRO.Archer:
                    rProf = GROWTHY_USERCHAR_PROFESSION.ARCHER;
                    break;
            }
        }
        return rProf.ToString();
    }

    /// <summary>
    /// Produces "[]" when either the host player or the host user is missing, otherwise an array
    /// with one character object. The result is also written to the default log before it is
    /// returned.
    /// </summary>
    public string GetCharacterString(GROWTHY_USERCHAR_STAT state)
    {
        System.Text.StringBuilder str = new System.Text.StringBuilder();
        str.Append("[");
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        UEHostUser hostUser = UEGlobal.GetHostUser();
        if(null != hostPlayer && null != hostUser)
        {
            str.Append("{");
            str.Append(GetQuotationMark("L_SVR") + ":" + GetQuotationMark(mServerID.ToString()) + ",");    
            str.Append(GetQuotationMark("L_CDT") + ":" + GetQuotationMark(GetLocalTimeStr()) + ",");
            str.Append(GetQuotationMark("L_MID") + ":" + GetQuotationMark(ProviderKey.ToString()) + ",");
            str.Append(GetQuotationMark("L_CUID") + ":" + GetQuotationMark(string.Empty) + ",");
            str.Append(GetQuotationMark("L_CID") + ":" + GetQuotationMark(hostPlayer.CID.ToString()) + ",");
            str.Append(GetQuotationMark("L_LEV") + ":" + hostPlayer.Level + ",");
            str.Append(GetQuotationMark("L_HP") + ":" + hostPlayer.CurHP + ",");
            str.Append(GetQuotationMark("L_OFP") + ":" + hostPlayer.ExtProp.dmgLow + ",");
            str.Append(GetQuotationMark("L_DFP") + ":" + hostPlayer.ExtProp.def + ",");
            str.Append(GetQuotationMark("L_NUM1") + ":" + hostPlayer.FightPower + ",");
            str.Append(GetQuotationMark("L_STR1") + ":" + GetQuotationMark("Y") + ",");
            
            // Any nonzero league ID counts as belonging to a league ("Y").
            if (hostPlayer.GetLeagueID() != 0)
            {
                str.Append(GetQuotationMark("L_STR2") + ":" + GetQuotationMark("Y") + ",");
            }
            else
            {
                str.Append(GetQuotationMark("L_STR2") + ":" + GetQuotationMark("N") + ",");
            }
            str.Append(GetQuotationMark("L_CAT") + ":" + GetQuotationMark(GetProf(hostPlayer.Profession)) + ",");
            str.Append(GetQuotationMark("L_STAT") + ":" + GetQuotationMark(state.ToString()));
            str.Append("}");
        }
        str.Append("]");
        BelraVex.UELogMan.LogError("UserCharInfo----------" + str.ToString(), BelraVex.LoggerFile.LF_DEFAULT);
        return str.ToString();
    }

    /// <summary>
    /// Always an array holding one object with a count of 1. The character ID is filled with the
    /// host player ID only for EQUIP states and is empty for all other states.
    /// </summary>
    public string GetItemString(GROWTHY_USERITEM_CLASS itemClass,GROWTHY_USERITEM_STATETYPE itemState,string itemID,string itemLevel)
    {
        System.Text.StringBuilder str = new System.Text.StringBuilder();
        str.Append("[{");
        str.Append(GetQuotationMark("L_SVR") + ":" + GetQuotationMark(mServerID.ToString()) + ",");
        str.Append(GetQuotationMark("L_MID") + ":" + GetQuotationMark(ProviderKey.ToString()) + ",");
        str.Append(GetQuotationMark("L_CDT") + ":" + GetQuotationMark(GetLocalTimeStr()) + ",");
        str.Append(GetQuotationMark("L_IUID") + ":" + GetQuotationMark(string.Empty) + ",");
        str.Append(GetQuotationMark("L_IID") + ":" + GetQuotationMark(itemID.ToString()) + ",");
        str.Append(GetQuotationMark("L_LEV") + ":" + GetQuotationMark(itemLevel.ToString()) + ",");
        str.Append(GetQuotationMark("L_CAT") + ":" + GetQuotationMark(itemClass.ToString()) + ",");
        str.Append(GetQuotationMark("L_STAT") + ":" + GetQuotationMark(itemState.ToString()) + ",");
        if (itemState == GROWTHY_USERITEM_STATETYPE.EQUIP)
        {
            str.Append(GetQuotationMark("L_CID") + ":" + GetQuotationMark(UEGlobal.GetHostPlayerID().ToString()) + ",");            
        }
        else
        {
            str.Append(GetQuotationMark("L_CID") + ":" + GetQuotationMark(string.Empty) + ",");
        }
        str.Append(GetQuotationMark("L_CNT") + ":" + 1); 

        
        str.Append("}]");
        BelraVex.UELogMan.LogError("UserCharItemInfo----------" + str.ToString(), BelraVex.LoggerFile.LF_DEFAULT);
        return str.ToString();
    }

    /// <summary>
    /// Starts its own object instead of the base class's string, so only the fields listed here are
    /// sent.
    /// </summary>
    public string GetGrowthyUserInfoStr()
    {
        System.Text.StringBuilder str = new System.Text.StringBuilder();
        str.Append("{");
        str.Append(GetQuotationMark("L_SVR")     + ":" + GetQuotationMark(mServerID.ToString()) + ",");        
        str.Append(GetQuotationMark("L_CDT")     + ":" + GetQuotationMark(GetLocalTimeStr()) + ",");
        str.Append(GetQuotationMark("L_NUM1")     + ":" + mAccountVipLevel + ",");
        str.Append(GetQuotationMark("L_MID")     + ":" + GetQuotationMark(ProviderKey.ToString()) + ",");
        str.Append(GetQuotationMark("L_ULV")     + ":" + GetQuotationMark(string.Empty) + ",");
        str.Append(GetQuotationMark("L_PCASH")   + ":" + PCash + ",");
        str.Append(GetQuotationMark("L_FCASH")   + ":" + FCash + ",");
        str.Append(GetQuotationMark("L_FRN")     + ":" + FRN + ",");
        str.Append(GetQuotationMark("L_LFRN")    + ":" + LFRN);
        str.Append("}");
        return str.ToString();
    }

    /// <summary>
    /// Nests the array from GetItemString, which also logs it, under L_ITEM inside a new object.
    /// </summary>
    public string GetGrowthyItemStr(GROWTHY_USERITEM_CLASS itemClass, GROWTHY_USERITEM_STATETYPE itemState, string itemID, string itemLevel)
    {
        System.Text.StringBuilder str = new System.Text.StringBuilder();
        str.Append("{");
        str.Append(GetQuotationMark("L_ITEM") + ":" + GetItemString(itemClass, itemState, itemID,itemLevel));
        str.Append("}");
        return str.ToString();
    }

    /// <summary>
    /// Nests the array from GetCharacterString under L_CHAR. That array may be empty when no host
    /// is loaded.
    /// </summary>
    public string GetGrowthyCharStr(GROWTHY_USERCHAR_STAT state)
    {
        System.Text.StringBuilder str = new System.Text.StringBuilder();
        str.Append("{");
        str.Append(GetQuotationMark("L_CHAR") + ":" + GetCharacterString(state));
        str.Append("}");
        return str.ToString();
    }


}
