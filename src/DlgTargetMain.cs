using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgTargetMain: the members the code calls on it.
/// </summary>
public class DlgTargetMain : DlgPanel
{
    public DlgTarget GetCurTarget()
    {
        throw new NotImplementedException();
    }
}
