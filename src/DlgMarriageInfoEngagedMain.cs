/*
 * Runs the engaged couple's tabbed window, with one child dialog for each tab. OnPostInit reads
 * the tab titles from localized strings and hands OnSelectTab to the tab view. Each tab choice
 * closes the other children and opens the dialog that matches the tab's index, keeping it in
 * mChildDlgs. Closing the window closes every child it keeps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The engaged couple's marriage window: the wedding, the dress, the wedding's opening and the
/// invitations, one child page open at a time (tab titles MARRIAGE_ENGAGED_TAB1..N).
/// </summary>
public class DlgMarriageInfoEngagedMain : DlgPanel
{
    /// <summary>
    /// The values double as tab indexes, and Count sizes the title and child arrays, so a new tab
    /// belongs before Count.
    /// </summary>
    public enum EngagedTab
    {
        Wedding = 0,
        Dress,
        WeddingOpen,
        SendInvite,
        Count,
    }

    public DlgTabView _gridViewTab;
    private DlgPanel[] mChildDlgs;

    public override void OnPostInit()
    {
        base.OnPostInit();
        // The title keys count from one: tab 0 reads MARRIAGE_ENGAGED_TAB1 and tab 3 reads
        // MARRIAGE_ENGAGED_TAB4.
        string[] titles = new string[(int)EngagedTab.Count];
        for (int i = 0; i < titles.Length; i++)
        {
            titles[i] = UEGlobal.GetString("MARRIAGE_ENGAGED_TAB" + (i + 1));
        }
        // OnSelectTab returns early while this array is null, so the array is created before the
        // tab view gets the callback.
        mChildDlgs = new DlgPanel[(int)EngagedTab.Count];
        _gridViewTab.Init(titles, OnSelectTab);
        _gridViewTab.UpdateView(0);
    }

    private void OnSelectTab(DlgGridCell item, int index)
    {
        if (mChildDlgs == null)
        {
            return;
        }
        for (int i = 0; i < mChildDlgs.Length; i++)
        {
            if (i != index && mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
            }
        }
        // An index with no case, such as Count, opens nothing and leaves its slot unchanged.
        switch ((EngagedTab)index)
        {
            case EngagedTab.Wedding:
                mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgMarriageInfoEngagedWedding>(false);
                break;
            case EngagedTab.WeddingOpen:
                mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgMarriageInfoEngagedWeddingOpen>(false);
                break;
            case EngagedTab.SendInvite:
                mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgMarriageInfoEngagedSendInvite>(false);
                break;
            case EngagedTab.Dress:
                mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgMarriageInfoEngagedDress>(false);
                break;
        }
    }

    public void ClickTab(EngagedTab tab)
    {
        if (_gridViewTab != null)
        {
            _gridViewTab.SelectCell((int)tab, true);
        }
    }

    public override void Close()
    {
        base.Close();
        if (mChildDlgs == null)
        {
            return;
        }
        for (int i = 0; i < mChildDlgs.Length; i++)
        {
            if (mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
            }
        }
    }
}
