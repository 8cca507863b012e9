using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgBreakAttributeCell: the members the code calls on it.
/// </summary>
public class DlgBreakAttributeCell : DlgGridCell
{

    public void Init(BreakAttribute attribute)
    {
        throw new NotImplementedException();
    }
}
