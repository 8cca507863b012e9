using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The league ranking (leagues by level), asked of the server when shown.
/// </summary>
public class DlgLeagueRank : DlgPanel
{
    public override void OnShow()
    {
        base.OnShow();
        UEC2SDlv.RequestRankList(UEGlobal.GetHostPlayerID(), (int)GNET.RANK_LIST_ID.RANKLIST_LEAGUELEVELTOP, 0);
    }
}
