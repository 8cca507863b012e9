using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgServantCell: the members the code calls on it.
/// </summary>
public class DlgServantCell : DlgGridCell
{
    public enum ControlIndex
    {
        SUMMON_SIGN = 0,
    }

    public enum ServantCellComp
    {
        CELL_STAR0 = 0,
    }

    public bool Item;

    public object GetCenterPos()
    {
        throw new NotImplementedException();
    }

    public void SetLevel(object req_servant_level)
    {
        throw new NotImplementedException();
    }

    public void SetStarNum(object req_servant_star)
    {
        throw new NotImplementedException();
    }

    public void SetShowGray(bool isMeetRequire)
    {
        throw new NotImplementedException();
    }

    public object IsSummoned()
    {
        throw new NotImplementedException();
    }

    public bool IsLocked;

    public bool IsEmptySlot()
    {
        throw new NotImplementedException();
    }

    public object CheckRedPoint;
}
