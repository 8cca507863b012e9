using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgElementPowerShow: the members the code calls on it.
/// </summary>
public class DlgElementPowerShow : DlgChild
{
    public void InitResData(object arg0, object arg1)
    {
        throw new NotImplementedException();
    }
}
