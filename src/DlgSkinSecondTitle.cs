using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgSkinSecondTitle: the members the code calls on it.
/// </summary>
public class DlgSkinSecondTitle : DlgPanel
{
    public DlgButton GetSkinCommonCultivateTab()
    {
        throw new NotImplementedException();
    }
}
