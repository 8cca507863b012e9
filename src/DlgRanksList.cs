using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgRanksList: the members the code calls on it.
/// </summary>
public class DlgRanksList : DlgPanel
{
    public enum RankType
    {
        ARENA3V3_RANK = 0,
        TOWER_RANK = 1,
    }

    public void SelectRank(object aRENA3V3_RANK, int arg1)
    {
        throw new NotImplementedException();
    }

    public void HideAllSubUI(object index)
    {
        throw new NotImplementedException();
    }

    public object GetIndex(object fromIndex, int index)
    {
        throw new NotImplementedException();
    }

    public void AddSubUI(int singleValues, DlgRankPlayerFightPoint chidlDlg2)
    {
        throw new NotImplementedException();
    }
}
