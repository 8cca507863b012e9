using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgVision3V3: the members the code calls on it.
/// </summary>
public class DlgVision3V3 : DlgPanel
{
    public void UpdateSectoinInformation()
    {
        throw new NotImplementedException();
    }
}
