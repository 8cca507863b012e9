using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMarriageOpenReady: the members the code calls on it.
/// </summary>
public class DlgMarriageOpenReady : DlgPanel
{
    public void SetInfo(bool arg0, int rpcid = 0)
    {
        throw new NotImplementedException();
    }
}
