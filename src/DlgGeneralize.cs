using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgGeneralize: the members the code calls on it.
/// </summary>
public class DlgGeneralize : DlgPanel
{
    public void UpdateUI()
    {
        throw new NotImplementedException();
    }
}
