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

    /// <summary>
    /// The tabs of the gem pages (inlay first).
    /// </summary>
    public DlgTabView _gridViewTab;

    /// <summary>
    /// Selects the page's tab (its select callback shows the page).
    /// </summary>
    public void ShowChild(DlgGemMain.GEM_CHILD child)
    {
        if (_gridViewTab != null)
        {
            _gridViewTab.SelectCell((int)child, true);
        }
    }
}
