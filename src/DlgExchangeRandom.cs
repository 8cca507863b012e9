using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgExchangeRandom: the members the code calls on it.
/// </summary>
public class DlgExchangeRandom : DlgPanel
{
    public void Refresh(bool arg0 = false)
    {
        throw new NotImplementedException();
    }
}
