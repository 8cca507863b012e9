using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgGemSlotRefine: the members the code calls on it.
/// </summary>
public class DlgGemSlotRefine : DlgPanel
{
    public void RefineResult(UEGSS2CRefineResult item)
    {
        throw new NotImplementedException();
    }
}
