using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The activity window the main menu opens: one tab a list (daily activities, PVP activities,
/// festival activities, the time-limited activity), each its own dialog.
/// </summary>
public class DlgActivityMain : DlgPanel
{
    public enum ActivityTab
    {
        NORMAL,
        PVP,
        FESTIVAL,
        TIME_LIMIT,
    }

    public const int TAB_COUNT = 4;

    public DlgTabView _gridViewTab;

    private DlgPanel[] mChildDlgs = new DlgPanel[TAB_COUNT];

    public override void OnPostInit()
    {
        base.OnPostInit();
        // tab names ACTIVITY_TAB1 .. ACTIVITY_TAB4, one an ActivityTab
        string[] names = new string[TAB_COUNT];
        for (int i = 0; i < names.Length; ++i)
        {
            names[i] = UEGlobal.GetString("ACTIVITY_TAB" + (i + 1));
        }
        if (_gridViewTab != null)
        {
            _gridViewTab.Init(names, OnSelectTab);
            _gridViewTab.UpdateView(0);
        }
        // the window opens on its first tab (a tab view without cells selects none)
        if (mChildDlgs[(int)ActivityTab.NORMAL] == null)
        {
            SelectTab(ActivityTab.NORMAL);
        }
    }

    private void OnSelectTab(DlgGridCell item, int index)
    {
        SelectTab((ActivityTab)index);
    }

    public void SelectTab(ActivityTab tab)
    {
        int index = (int)tab;
        for (int i = 0; i < TAB_COUNT; ++i)
        {
            if (i != index && mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
            }
        }
        switch (tab)
        {
            case ActivityTab.NORMAL:
                mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgActivity>(false);
                break;
            case ActivityTab.PVP:
                mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgArenaChoice>(false);
                break;
            case ActivityTab.FESTIVAL:
                mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgActivityFestaval>(false);
                break;
            case ActivityTab.TIME_LIMIT:
                mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgActivityTimeLimit>(false);
                break;
        }
    }

    public override void Close()
    {
        base.Close();
        for (int i = 0; i < TAB_COUNT; ++i)
        {
            if (mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
            }
        }
    }
}
