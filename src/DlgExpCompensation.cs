using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgExpCompensation: the members the code calls on it.
/// </summary>
public class DlgExpCompensation : DlgPanel
{
    public void UpdateView()
    {
        throw new NotImplementedException();
    }
}
