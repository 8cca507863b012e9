using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gem pages (a child of the equipment dialog): inlay, compose, change and slot refine, one
/// page open at a time, chosen by the tabs.
/// </summary>
public class DlgGemMain : DlgPanel
{
    public enum GEM_CHILD
    {
        GEM_INLAY = 0,
        GEM_COMPOSE = 1,
        GEM_CHANGE = 2,
        GEM_SLOT_REFINE = 3,
        count = 4,
    }

    /// <summary>
    /// The tabs of the gem pages (inlay first).
    /// </summary>
    public DlgTabView _gridViewTab;

    private DlgPanel[] mChildDlgs = new DlgPanel[(int)GEM_CHILD.count];

    public override void OnInit()
    {
        base.OnInit();
        if (_gridViewTab != null)
        {
            _gridViewTab.Init((int)GEM_CHILD.count, null, OnSelectTab);
            _gridViewTab.SelectCell((int)GEM_CHILD.GEM_INLAY, true);
        }
    }

    /// <summary>
    /// Closes the other pages, then opens the chosen one.
    /// </summary>
    private void OnSelectTab(DlgGridCell cell, int index)
    {
        for (int i = 0; i < mChildDlgs.Length; i++)
        {
            if (i != index && mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
                mChildDlgs[i] = null;
            }
        }
        UIManager uiMan = UEGlobal.GetUIMan();
        switch ((GEM_CHILD)index)
        {
            case GEM_CHILD.GEM_INLAY: mChildDlgs[index] = uiMan.OpenDialog<DlgGemInlay>(false); break;
            case GEM_CHILD.GEM_COMPOSE: mChildDlgs[index] = uiMan.OpenDialog<DlgGemCompose>(false); break;
            case GEM_CHILD.GEM_CHANGE: mChildDlgs[index] = uiMan.OpenDialog<DlgGemChange>(false); break;
            case GEM_CHILD.GEM_SLOT_REFINE: mChildDlgs[index] = uiMan.OpenDialog<DlgGemSlotRefine>(false); break;
        }
    }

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

    public override void Close()
    {
        base.Close();
        for (int i = 0; i < mChildDlgs.Length; i++)
        {
            if (mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
                mChildDlgs[i] = null;
            }
        }
    }
}
