using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgGeneralizeBind: the members the code calls on it.
/// </summary>
public class DlgGeneralizeBind : DlgPanel
{
    public void UpdateUI()
    {
        throw new NotImplementedException();
    }
}
