using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLeagueDonation: the members the code calls on it.
/// </summary>
public class DlgLeagueDonation : DlgPanel
{
    public void RefreshTimes()
    {
        throw new NotImplementedException();
    }
}
