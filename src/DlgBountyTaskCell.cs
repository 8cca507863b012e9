using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgBountyTaskCell: the members the code calls on it.
/// </summary>
public class DlgBountyTaskCell : DlgGridCell
{

    public void Init(int index, DlgBountyTask.InnerParam data, System.Action<DlgBountyTask.InnerParam> moreInfoCallback, System.Action<DlgBountyTask.InnerParam> getAwardCallback)
    {
        throw new NotImplementedException();
    }
}
