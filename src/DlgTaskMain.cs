using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The task window (the main menu's task button): tabs for the task list (main and branch
/// tasks), the daily and weekly tasks, the bounties and the fight power guide; each tab opens its
/// child dialog, and the last tab is remembered in the config. The red points light cell 0 (new
/// branch task) and cell 1 (daily task).
/// </summary>
public class DlgTaskMain : DlgPanel
{
    public enum TaskTab
    {
        Feeder = 0,
        Daily = 1,
        Weekly = 2,
        Bounty = 3,
        FightPower = 4,

        Count = 5,
    }

    public DlgTabView _gridViewTab;

    private DlgPanel[] mChildDlgs;
    private int mShowTabIndex;

    public override void OnPostInit()
    {
        base.OnPostInit();

        // Tab label keys are TASK_MAIN_TAB1 .. TASK_MAIN_TAB5, one per TaskTab value.
        string[] names = new string[(int)TaskTab.Count];
        for (int i = 0; i < names.Length; i++)
        {
            names[i] = UEGlobal.GetString("TASK_MAIN_TAB" + (i + 1));
        }
        mChildDlgs = new DlgPanel[(int)TaskTab.Count];
        if (UEGlobal.GetConfig() != null)
        {
            mShowTabIndex = UEGlobal.GetConfig().GetDlgIndexSetting(UEConfig.DlgSelectIndexEnum.CURINDEX_DLGTASKMAIN);
        }
        if (mShowTabIndex < 0 || mShowTabIndex >= (int)TaskTab.Count)
        {
            mShowTabIndex = 0;
        }
        _gridViewTab.Init(names, OnSelectTab);
        _gridViewTab.UpdateView(mShowTabIndex);
    }

    /// <summary>
    /// Opens the child of the chosen tab and hides the others.
    /// </summary>
    private void OnSelectTab(DlgGridCell cell, int index)
    {
        if (mChildDlgs == null || index < 0 || index >= mChildDlgs.Length)
        {
            return;
        }
        for (int i = 0; i < mChildDlgs.Length; i++)
        {
            if (i != index && mChildDlgs[i] != null)
            {
                mChildDlgs[i].Hide();
            }
        }
        switch ((TaskTab)index)
        {
            case TaskTab.Feeder:
                mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgFeederTask>(false);
                break;
            case TaskTab.Daily:
                mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgDailyTask>(false);
                break;
            case TaskTab.Weekly:
                mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgWeeklyTask>(false);
                break;
            case TaskTab.Bounty:
                mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgBountyTask>(false);
                break;
            case TaskTab.FightPower:
                mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgFightPoint>(false);
                break;
        }
        mShowTabIndex = index;
    }

    /// <summary>
    /// Selects the tab (its select callback shows the page).
    /// </summary>
    public void ClickTab(DlgTaskMain.TaskTab tab)
    {
        if (_gridViewTab != null)
        {
            _gridViewTab.SelectCell((int)tab, true);
        }
    }

    public override void OnClose()
    {
        if (mChildDlgs != null)
        {
            for (int i = 0; i < mChildDlgs.Length; i++)
            {
                if (mChildDlgs[i] != null)
                {
                    mChildDlgs[i].Close();
                    mChildDlgs[i] = null;
                }
            }
        }
        base.OnClose();
        if (UEGlobal.GetConfig() != null)
        {
            UEGlobal.GetConfig().SaveDlgIndexSetting(UEConfig.DlgSelectIndexEnum.CURINDEX_DLGTASKMAIN, mShowTabIndex);
        }
    }
}
