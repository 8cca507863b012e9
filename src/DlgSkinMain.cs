using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgSkinMain: the members the code calls on it.
/// </summary>
public class DlgSkinMain : DlgPanel
{
    public object GetFlashTab()
    {
        throw new NotImplementedException();
    }

    public object _gridViewTab;

    public object GetSkinTab()
    {
        throw new NotImplementedException();
    }
}
