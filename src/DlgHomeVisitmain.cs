using System;
using System.Collections.Generic;
using UnityEngine;
using GNET;

/// <summary>
/// DlgHomeVisitmain: the members the code calls on it.
/// </summary>
public class DlgHomeVisitmain : DlgPanel
{
    public void UpdateData(NormalHouseListGet_Re re)
    {
        throw new NotImplementedException();
    }
}
