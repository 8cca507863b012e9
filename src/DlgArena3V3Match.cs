using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgArena3V3Match: the members the code calls on it.
/// </summary>
public class DlgArena3V3Match : DlgPanel
{
    public void UpdataReadyInfo()
    {
        throw new NotImplementedException();
    }
}
