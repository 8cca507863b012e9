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

    public void SelectRank(object arg0, int arg1)
    {
        throw new NotImplementedException();
    }

    public void HideAllSubUI(object arg0)
    {
        throw new NotImplementedException();
    }

    public object GetIndex(object fromIndex, int index)
    {
        throw new NotImplementedException();
    }

    public void AddSubUI(int arg0, DlgRankPlayerFightPoint chidlDlg2)
    {
        throw new NotImplementedException();
    }
}
