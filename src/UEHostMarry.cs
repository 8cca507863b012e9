using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's marriage: the couple as SyncCoupleInfoToClient last gave it (UEPrtclMarry), and the
/// rules the marriage dialogs check before they send a request.
/// </summary>
public class UEHostMarry
{
    /// <summary>
    /// Marriage operations wait while the host rides in a wedding parade and are not offered on a
    /// cross server (the couple lives on the home server). notify shows why.
    /// </summary>
    public bool CanDoMarryOp(bool notify = false)
    {
        string refuse = null;
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null)
        {
            return false;
        }
        if (UEGlobal.IsServerCentral())
        {
            refuse = "GENERAL_OP_FORBID";
        }
        else if (host.IsInParade())
        {
            refuse = "MARRY_PARADE_FORBIT";
        }
        if (refuse != null && notify)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString(refuse), DlgTipMan.MessageType.ERROR);
        }
        return refuse == null;
    }

    /// <summary>
    /// The host may propose to targetId when both are single, targetId is another player in sight and of the
    /// other gender. notify shows why not.
    /// </summary>
    public bool CanEngaged(long targetId, bool notify)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null)
        {
            return false;
        }
        string refuse = null;
        UEElsePlayer target = UEGlobal.GetElsePlayer(targetId);
        if (!IsSingle(host.MarriageState))
        {
            refuse = "ENGAGE_HOST_NOT_SINGLE";
        }
        else if (targetId == host.CID || target == null)
        {
            refuse = "ENGAGE_TARGET_INVALID";
        }
        else if (!IsSingle(target.MarriageState))
        {
            refuse = "ENGAGE_TARGET_NOT_SINGLE";
        }
        else if (target.Gender == host.Gender)
        {
            refuse = "ENGAGE_SAME_GENDER";
        }
        if (refuse != null && notify)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString(refuse), DlgTipMan.MessageType.ERROR);
        }
        return refuse == null;
    }

    public GNET.Rpcdata.CoupleMember CoupleInfo;

    /// <summary>
    /// The ring level the host wears (1-based, as MARRIED_CONFIG.stages): the engagement ring while
    /// engaged, the wedding ring once married; 0 for none.
    /// </summary>
    public int GetCurMarryLv()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null)
        {
            return 0;
        }
        switch (host.MarriageState)
        {
            case UEPlayerDef.MARRIAGE_STATE.ENGAGEMENT:
            case UEPlayerDef.MARRIAGE_STATE.REMOVE_ENGAGED:
                return 1;
            case UEPlayerDef.MARRIAGE_STATE.MARRIED:
            case UEPlayerDef.MARRIAGE_STATE.INDIVORCE:
                return 2;
            default:
                return 0;
        }
    }

    public int GetCurMarryRepu()
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Seconds of the progress before the teleport to the spouse: the marriage config's, of the
    /// ring level the host wears; 0 (at once) without one.
    /// </summary>
    public float GetCurMarryTransProgressSec()
    {
        MARRIED_CONFIG config = UEDataUtil.GetMarryConfig();
        int index = GetCurMarryLv() - 1;
        return config != null && index >= 0 && index < config.stages.Length ? config.stages[index].goto_couple_sec : 0f;
    }

    /// <summary>The wedding the couple chose (MARRY_WEDDING_TYPE_n), empty before the choice.</summary>
    public string GetHostWedTypeName()
    {
        if (CoupleInfo == null || CoupleInfo.wedding_index < 0)
        {
            return string.Empty;
        }
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null || IsSingle(host.MarriageState))
        {
            return string.Empty;
        }
        return UEGlobal.GetString("MARRY_WEDDING_TYPE_" + CoupleInfo.wedding_index);
    }

    /// <summary>The other half of the couple, as the couple info names them.</summary>
    public string GetSpouseName()
    {
        if (CoupleInfo == null)
        {
            return string.Empty;
        }
        long hostId = UEGlobal.GetHostPlayerID();
        if (hostId == CoupleInfo.husband && CoupleInfo.wife_name != null)
        {
            return CoupleInfo.wife_name.getString("UNICODE");
        }
        if (hostId == CoupleInfo.wife && CoupleInfo.husband_name != null)
        {
            return CoupleInfo.husband_name.getString("UNICODE");
        }
        return string.Empty;
    }

    public void Tick(uint a0)
    {
        // the marriage state changes only on the server's commands
    }

    private static bool IsSingle(UEPlayerDef.MARRIAGE_STATE state)
    {
        return state == UEPlayerDef.MARRIAGE_STATE.SINGLE || state == UEPlayerDef.MARRIAGE_STATE.MAR_S_NONE;
    }
}
