/*
 * Shows a day-based task welfare activity with an optional row of days, an optional row of
 * category tabs for the chosen day, and a list of tasks for the chosen category. OnInitActivity
 * reads the day list from the day-task activity that ChangeWelfareType stored. It builds the day
 * view, whose selection, or a direct call when there is one day, runs RefreshTabView. That in turn
 * fills the task list, directly or through the tab selection callback. The selected day and tab
 * live in mCurDayIndex and mCurTabIndex, where -1 means none. Tick periodically refreshes the time
 * label and the red points on days, tabs and the outer welfare dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DlgWelfareTask : DlgWelfareBase
{   
    public DlgScrollView DayView;
    public DlgTabView TabView;
    public DlgScrollView TaskView;
    public UILabel TimeLabel;

    /// <summary>
    /// Throttles Tick so that RefreshTime runs only when this counter, fed the game's tick time,
    /// reports that its 500 period has passed.
    /// </summary>
    private UECounter mCounter;
    private SyraTix mGame;
    /// <summary>
    /// Selected day, or -1 for none; OnDayViewCellSelect ignores a selection equal to this value.
    /// </summary>
    private int mCurDayIndex = -1;
    /// <summary>
    /// Selected category; -1 means none. RefreshTabView also reads a valid value here as the tab to
    /// restore.
    /// </summary>
    private int mCurTabIndex = -1;
    /// <summary>
    /// Same list as mDayTaskActivityLst, both read from GetDayTaskActivity in OnInitActivity; this
    /// one drives the day view and RefreshTabView.
    /// </summary>
    private List<UEWelfareDayTask.DayTaskActivity> mDays;
    /// <summary>
    /// UI data of the selected day; each entry of lst is one category with a typeName and a
    /// taskIdLst. All cell callbacks read it.
    /// </summary>
    private UIDataWelfareTask dayTask;
    private UEWelfareDayTask mWelfareDayTask = null;

    private List<UEWelfareDayTask.DayTaskActivity> mDayTaskActivityLst = null;
    /// <summary>
    /// Last state sent to the outer welfare dialog, so the dialog is only called when the overall
    /// state flips.
    /// </summary>
    private bool hasRedPoint = false;

    public override void OnInit()
    {
        base.OnInit();

        mCounter = new UECounter();
        mCounter.period = 500;

        mGame = UEGlobal.GetGame();
    }

    protected override void Tick()
    {
        base.Tick();

        if (mGame == null)
            return;

        if (mCounter != null)
        {
            // Counting only happens while a day-task activity is set, and the counter restarts
            // after each refresh.
            if (mWelfareDayTask != null && mCounter.IncCounter(mGame.TickTime))
            {
                RefreshTime();
                mCounter.Reset();
            }
        }
    }

    /// <summary>
    /// Recomputes red points on every pass. A day lights if any of its categories has an award to
    /// collect, and the outer dialog lights if any day does. For the selected day every tab cell is
    /// updated. For other days the scan stops at the first lit category. Example: if day 1 is not
    /// selected and its categories are [true, false], only category 0 is checked and day 1 lights.
    /// </summary>
    private void RefreshTime()
    {
        if (mWelfareDayTask == null)
        {
            return;
        }

        if (TimeLabel != null)
        {
            TimeLabel.text = mWelfareDayTask.GetLeftTimeDesc(UEWelfareBase.LeftTimeFormart.Days);
        }

        if (mDayTaskActivityLst != null)
        {
            bool b = false;
            for (int i = 0; i < mDayTaskActivityLst.Count; i++)
            {
                bool _b = false;
                // 外层红点还是1个，如果全部不亮，那么都不亮，否者人亮
                int typeCount = mDayTaskActivityLst[i].GetTypeCount();
                for (int j = 0; j < typeCount; j++)
                {
                    bool _tmpB = mDayTaskActivityLst[i].HaveAwardGetByTabIndex(j);

                    // Tab cells belong to the selected day only, so other days never touch
                    // TabView.
                    if (i == mCurDayIndex && TabView != null)
                    {
                        // 内层的话，每个天数里面的分类里面是否显示小红点
                        DlgGridCell c = TabView.GetCell(j);
                        if (c != null)
                        {
                            c.ShowRedPoint(_tmpB);
                        }
                    }

                    if (_tmpB)
                    {
                        _b = true;
                        // 优化 内层的小红点没必要每个都判断，如果当前天数已经亮了，其他的都不亮也不用判断了
                        // 因为需要点进去点更新，没必要都判断
                        if (i != mCurDayIndex)
                        {
                            break;
                        }
                    }
                }
                // 每个天数是否显示小红点
                if (DayView != null)
                {
                    DlgGridCell c = DayView.GetCell(i);
                    if (c != null)
                    {
                        c.ShowRedPoint(_b);
                    }
                }

                if (_b)
                {
                    b = true;
                }
            }
            // hasRedPoint starts false, so the outer dialog hears nothing until some award first
            // becomes available.
            if (b != hasRedPoint)
            {
                hasRedPoint = b;
                // 温顺大礼的外面红点显示隐藏
                DlgWelfare dlgWelfare = UEGlobal.GetUIMan().GetDialog<DlgWelfare>();
                if (dlgWelfare != null)
                {
                    dlgWelfare.SpecialShowRedPoint(hasRedPoint, mWelfareDayTask.GetID());
                }
            }
        }
    }

    /// <summary>
    /// Does nothing unless ChangeWelfareType has stored a day-task activity.
    /// </summary>
    protected override void OnInitActivity()
    {
        base.OnInitActivity();

        if (mWelfareDayTask == null)
        {
            return;
        }

        mDayTaskActivityLst = mWelfareDayTask.GetDayTaskActivity();

        if (TimeLabel != null)
        {
            TimeLabel.text = mWelfareDayTask.GetLeftTimeDesc(UEWelfareBase.LeftTimeFormart.Days);
        }

        // 记录天数
        mDays = mWelfareDayTask.GetDayTaskActivity();
        if (mDays != null && DayView != null)
        {
            if (mDays.Count > 1)
            {
                // 多天，显示天数
                DayView.Show();
                // Keeps the earlier day if it still exists; with 3 days a previous index 2 is
                // restored, with 2 days it becomes -1. mCurDayIndex is cleared next so the
                // same-index check in OnDayViewCellSelect does not swallow the restore.
                int dayIndex = mCurDayIndex < mDays.Count ? mCurDayIndex : -1;
                mCurDayIndex = -1;
                DayView.Init(mDays.Count, OnDayViewCellCreate, OnDayViewCellSelect);
                DayView.UpdateView(dayIndex);
            }
            else
            {
                // 一天，不显示天数
                DayView.Show(false);
                // With zero days nothing is selected and the tab and task views are left as they
                // were.
                if (mDays.Count > 0)
                {
                    // 不显示天数，有任务的话，开启第一天的页面
                    mCurDayIndex = 0;
                    // -1 makes RefreshTabView start from the first category.
                    mCurTabIndex = -1;
                    RefreshTabView();
                }
            }
        }

        // Applies time and red points at once instead of waiting for the next counter period.
        RefreshTime();
    }

    protected override void ChangeWelfareType()
    {
        // For any other welfare type mWelfareDayTask keeps its previous value.
        if (mWelfare != null && mWelfare.GetWelfareType() == UEWelfare.WelfareType.WELFARE_DAYTASK)
        {
            mWelfareDayTask = mWelfare as UEWelfareDayTask;
        }
    }

    void OnDayViewCellCreate(DlgGridCell cell, int index)
    {
        UILabel lbl = cell.GetCellComponent<UILabel>(0);
        if (lbl != null)
        {
            // Day labels are 1-based: cell index 0 shows "1" in the WELFARE_DAY text.
            lbl.text =string.Format( UEGlobal.GetString("WELFARE_DAY"), (index + 1).ToString());
        }
    }

    void OnDayViewCellSelect(DlgGridCell cell, int index)
    {
        if (index == mCurDayIndex)
            return;

        mCurDayIndex = index;
        
        RefreshTabView();
    }

    // 根据当前天数加载数据 (支线任务也分几类)
    void RefreshTabView()
    {
        // Requires mCurDayIndex to be a valid index into mDays; there is no range check here.
        dayTask = mDays[mCurDayIndex].GetUIData();
        if (TabView != null && dayTask != null)
        {
            // With a single category the tab row is hidden, and mCurTabIndex is set to 0 so
            // OnTaskViewCellCreate reads that category.
            if (dayTask.lst.Count == 1)
            {
                // 只有一个分类
                TabView.Show(false);
                mCurTabIndex = 0;
                if (TaskView != null)
                {
                    TaskView.Init(dayTask.lst[0].taskIdLst.Count, OnTaskViewCellCreate);
                    TaskView.UpdateView();
                }
            }
            else
            {
                int selectIndex = 0;
                // A still-valid earlier tab is restored. mCurTabIndex is then cleared so that
                // OnTabViewCellSelect does not skip the same index as already selected.
                if (mCurTabIndex >= 0 && mCurTabIndex < dayTask.lst.Count)
                {
                    selectIndex = mCurTabIndex;
                    mCurTabIndex = -1;
                }
                TabView.Show();
                TabView.Init(dayTask.lst.Count, OnTabViewCellCreate, OnTabViewCellSelect);
                TabView.UpdateView(selectIndex);
            }
        }
    }

    void OnTabViewCellCreate(DlgGridCell cell, int index)
    {
        DlgTabCell tab = cell as DlgTabCell;
        if (tab != null)
        {
            tab.Init(dayTask.lst[index].typeName);
        }
    }

    void OnTabViewCellSelect(DlgGridCell cell, int index)
    {
        // Reselecting the current tab keeps the existing task list.
        if (mCurTabIndex == index)
            return;

        mCurTabIndex = index;
        // 根据当前分类加载列表
        if (mCurTabIndex < dayTask.lst.Count && TaskView != null)
        {
            TaskView.Init(dayTask.lst[mCurTabIndex].taskIdLst.Count, OnTaskViewCellCreate);
            TaskView.UpdateView();
        }
    }

    void OnTaskViewCellCreate(DlgGridCell cell, int index)
    {
        DlgWelfareTaskCell wf = cell as DlgWelfareTaskCell;
        // Indexes outside the selected category's task list leave the cell uninitialised.
        if (wf != null && mCurTabIndex < dayTask.lst.Count)
        {
            if (dayTask.lst[mCurTabIndex].taskIdLst != null)
            {
                if (index < dayTask.lst[mCurTabIndex].taskIdLst.Count)
                {
                    wf.InitTask((uint)dayTask.lst[mCurTabIndex].taskIdLst[index]);
                }
            }
        }
    }

    // 刷新某个任务
    public void TaskRefresh(uint taskId)
    {
        if (TaskView != null)
        {
            int count = TaskView.GetCellCount();
            DlgWelfareTaskCell cell = null;
            for (int index = 0; index < count; index++)
            {
                cell = TaskView.GetCell(index) as DlgWelfareTaskCell;
                if (cell != null)
                {
                    cell.TaskRefresh(taskId);
                }
            }
        }
    }
}
