using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgGemMain: the members the code calls on it.
/// </summary>
public class DlgGemMain : DlgPanel
{
    public enum GEM_CHILD
    {
        GEM_INLAY = 0,
    }

    public void ShowChild(DlgGemMain.GEM_CHILD arg0)
    {
        throw new NotImplementedException();
    }
}
