using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgExpProgress: the members the code calls on it.
/// </summary>
public class DlgExpProgress : DlgPanel
{
    public bool Once;

    public void ShowLabelInMain(bool arg0)
    {
        throw new NotImplementedException();
    }
}
