using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgArena3V3Start: the members the code calls on it.
/// </summary>
public class DlgArena3V3Start : DlgPanel
{
    public void UpdataInfo(object info, object count_down)
    {
        throw new NotImplementedException();
    }
}
