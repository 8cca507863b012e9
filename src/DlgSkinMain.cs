/*
 * Top-level appearance dialog with two tabs. Selecting a tab closes the child dialog of the other
 * tab and opens the second-level dialog that matches the index. The opened dialog is kept in
 * mChildDlgs, so Close can close it too. Tab labels come from strings keyed SKIN_MAIN_TAB plus the
 * 1-based tab number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The appearance dialog (the main menu's skin button): the skin pages (DlgSkinSecondTitle) and
/// the weapon glow pages (DlgFlashSecondTitle), one open at a time.
/// </summary>
public class DlgSkinMain : DlgPanel
{
    public enum SkinTab
    {
        SKIN = 0,
        FLASH = 1,
        COUNT = 2,
    }

    public DlgTabView _gridViewTab;

    /// <summary>
    /// Indexed by SkinTab, this holds the child dialog opened for each tab, or null.
    /// </summary>
    private DlgPanel[] mChildDlgs = new DlgPanel[(int)SkinTab.COUNT];

    public override void OnPostInit()
    {
        base.OnPostInit();
        // COUNT sizes the array, so the keys SKIN_MAIN_TAB1 and SKIN_MAIN_TAB2 are looked up.
        string[] tabs = new string[(int)SkinTab.COUNT];
        for (int i = 0; i < tabs.Length; ++i)
        {
            tabs[i] = UEGlobal.GetString("SKIN_MAIN_TAB" + (i + 1));
        }
        if (_gridViewTab != null)
        {
            _gridViewTab.Init(tabs, OnSelectTab);
            _gridViewTab.UpdateView(0);
        }
    }

    private void OnSelectTab(DlgGridCell item, int index)
    {
        // The selected tab's own slot is skipped, so selecting it again only overwrites that slot
        // with OpenDialog's result.
        for (int i = 0; i < mChildDlgs.Length; ++i)
        {
            if (i != index && mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
                mChildDlgs[i] = null;
            }
        }
        if (index == (int)SkinTab.SKIN)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgSkinSecondTitle>();
        }
        else if (index == (int)SkinTab.FLASH)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgFlashSecondTitle>();
        }
    }

    /// <summary>
    /// Returns null when no tab view is assigned.
    /// </summary>
    public DlgButton GetSkinTab()
    {
        return _gridViewTab != null ? _gridViewTab.GetCell((int)SkinTab.SKIN) : null;
    }

    public DlgButton GetFlashTab()
    {
        return _gridViewTab != null ? _gridViewTab.GetCell((int)SkinTab.FLASH) : null;
    }

    public override void Close()
    {
        base.Close();
        // Children are closed after the base close, and their slots are cleared so a second Close
        // has nothing left to close.
        for (int i = 0; i < mChildDlgs.Length; ++i)
        {
            if (mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
                mChildDlgs[i] = null;
            }
        }
    }
}
