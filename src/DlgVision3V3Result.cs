using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgVision3V3Result: the members the code calls on it.
/// </summary>
public class DlgVision3V3Result : DlgPanel
{
    public void ShowResult(bool all, object pass)
    {
        throw new NotImplementedException();
    }
}
