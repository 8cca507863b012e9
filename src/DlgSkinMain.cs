using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgSkinMain: the members the code calls on it.
/// </summary>
public class DlgSkinMain : DlgPanel
{
    public DlgButton GetFlashTab()
    {
        throw new NotImplementedException();
    }

    public DlgTabView _gridViewTab;

    public DlgButton GetSkinTab()
    {
        throw new NotImplementedException();
    }
}
