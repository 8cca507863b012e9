using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgHorcruxBreakChild: the members the code calls on it.
/// </summary>
public class DlgHorcruxBreakChild : DlgChild
{
    public void ResetHorcruxInfo(UIDataHorcrux curUIData)
    {
        throw new NotImplementedException();
    }

    public void BreakRe(uint horcruxId, bool success)
    {
        throw new NotImplementedException();
    }

    public void RefreshActive()
    {
        throw new NotImplementedException();
    }
}
