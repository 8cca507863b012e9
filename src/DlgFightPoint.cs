/*
 * Shows a two-level category list of fight-point entries from UIDataUtil configuration and, for
 * the chosen entry, a detail list of task progress. InitData loads the configuration and keeps
 * only entries unlocked at the host level. It links TASK entries under main or sub categories, and
 * sub categories under main ones, by matching fromIndex to id. Picking a main category with at
 * most one sub category, or an entry through the category cell's callback, calls
 * RefreshDetailedInfo. That method lists tasks in progress first, then tasks without a template,
 * then finished tasks. Tick checks the host level every 4 seconds and rebuilds everything when it
 * has changed.
 */
using System;
using System.Collections.Generic;
using UEngine;
using UnityEngine;

public class DlgFightPoint : DlgPanel
{
    /// <summary>
    /// Configuration type values 0, 1 and 2 map to MAIN, SUB and TASK through a cast;
    /// InitMainAndSubBranch ignores any other value.
    /// </summary>
    public enum FightPowerCategoryType
    {
        MAIN,
        SUB,
        TASK,
    }
    /// <summary>
    /// Detail rows are grouped by this state; NORMAL, the default, means a template exists and the
    /// task is not complete.
    /// </summary>
    public enum FightPointTaskState
    { 
        NORMAL,
        FINISHED,
        NOTASK,
    }

    /// <summary>
    /// A top-level category: its own config entry plus the TASK entries and sub categories whose
    /// fromIndex equals its id.
    /// </summary>
    public class FightPowerMainCategory
    {
        public UIDataFightPointConf data;
        public int id;
        public List<FightPowerTaskCategory> taskLst = new List<FightPowerTaskCategory>();
        public List<FightPowerSubCategory> subLst = new List<FightPowerSubCategory>();
        /// <summary>
        /// Returns the task IDs of the non-null entries in taskLst, or null instead of an empty
        /// list when there are none.
        /// </summary>
        public List<uint> GetMainTaskIdLst()
        {
            List<uint> taskIdLst = new List<uint>();
            if (taskLst != null && taskLst.Count > 0)
            {
                for (int i = 0; i < taskLst.Count; i++)
                {
                    if (taskLst[i] != null)
                    { 
                        taskIdLst.Add(taskLst [i].taskId);
                    }
                }
            }
            else
            {
                return null;
            }
            if (taskIdLst.Count == 0)
            {
                return null;
            }
            return taskIdLst;
        }
    }

    public class FightPowerSubCategory
    {
        public UIDataFightPointConf data;
        public int id;
        public List<FightPowerTaskCategory> taskLst = new List<FightPowerTaskCategory>();
        /// <summary>
        /// Like the main category's version: returns null when no non-null task entries exist.
        /// </summary>
        public List<uint> GetTaskIdLst()
        {
            List<uint> taskIdLst = new List<uint>();
            if (taskLst != null && taskLst.Count > 0)
            {
                for (int i = 0; i < taskLst.Count; i++)
                {
                    if (taskLst[i] != null)
                    {
                        taskIdLst.Add(taskLst[i].taskId);
                    }
                }
            }
            else
            {
                return null;
            }
            if (taskIdLst.Count == 0)
            {
                return null;
            }
            return taskIdLst;
        }
    }

    /// <summary>
    /// A leaf entry that ties a config row to the task ID taken from its taskID field.
    /// </summary>
    public class FightPowerTaskCategory
    {
        public UIDataFightPointConf data;
        public int id;
        public uint taskId;
    }

    /// <summary>
    /// One detail row. The two properties read through taskdata and return null or 0 when it is
    /// missing.
    /// </summary>
    public class FightPointDetailParam
    {
        public FightPowerTaskCategory taskdata;
        public uint _curScore;
        public uint _maxScore;
        public FightPointTaskState taskState;
        public UIDataFightPointConf fightPointConf
        { 
            get
            {
                if (taskdata != null)
                {
                    return taskdata.data;
                }
                return null;
            }
        }
        public uint taskId
        { 
            get
            {
                if (taskdata != null)
                {
                    return taskdata.taskId;
                }
                return 0;
            }
        }
    }

    public DlgFoldingScrollView _categoryScrollView;
    public DlgScrollView _fightPointDetailView;

    #region 原始数据及中间数据
    /// <summary>
    /// Full configuration list from UIDataUtil; if it is null, InitData stops before rebuilding
    /// anything.
    /// </summary>
    private List<UIDataFightPointConf> mOriData;
    /// <summary>
    /// Main categories unlocked at mHostLevel, in configuration order; row index in
    /// _categoryScrollView maps to this list.
    /// </summary>
    private List<FightPowerMainCategory> mMainBranch = new List<FightPowerMainCategory>();
    /// <summary>
    /// Level used for the last unlock filtering; Tick compares it with the live level.
    /// </summary>
    private int mHostLevel;
    /// <summary>
    /// Milliseconds between level checks, because Tick adds elapsed time in milliseconds.
    /// </summary>
    private const uint refreshPeroid = 4000;
    #endregion

    private bool isDataInitSucceed = false;
    /// <summary>
    /// Rows for _fightPointDetailView in display order, built from the three state lists by
    /// RefreshDetailedInfo.
    /// </summary>
    private List<FightPointDetailParam> mCurAchievementDetail = new List<FightPointDetailParam>();
    private List<FightPointDetailParam> mNormalList = new List<FightPointDetailParam>();
    private List<FightPointDetailParam> mFinishedList = new List<FightPointDetailParam>();
    private List<FightPointDetailParam> mNoTaskList = new List<FightPointDetailParam>();

    #region 计时刷新
    private UECounter refreshCount = new UECounter();
    #endregion

    #region 保存的ID
    /// <summary>
    /// Main id and sub index of the entry last shown in the detail view. RefreshDetailedInfo never
    /// stores -1, so the first pick after a reset always refreshes.
    /// </summary>
    private int mainCategoryID = -1;
    private int subCategoryIndex = -1;
    #endregion

    public override void OnInit()
    {
        base.OnInit();
        RefreshPanel();
    }

    private void RefreshPanel()
    {
        InitData();
        RefreshCategoryList();
    }

    /// <summary>
    /// Reloads the configuration and the level and rebuilds the categories. It clears the saved
    /// selection so the next pick refreshes the details even if it repeats the previous one, then
    /// restarts the 4000 ms level-check timer. If the configuration is missing it returns early and
    /// the old categories stay.
    /// </summary>
    private void InitData()
    {
        isDataInitSucceed = false;
        mOriData = UIDataUtil.GetLstFightPointConf();
        if (mOriData == null)
        {
            return;
        }
        mHostLevel = UEGlobal.GetHostPlayerLevel();
        InitMainAndSubBranch();
        ResetSavedIndex();

        refreshCount.period = refreshPeroid;
        refreshCount.pause = false;
        refreshCount.Reset(false);
        isDataInitSucceed = true;
    }
    /// <summary>
    /// Builds the hierarchy in three passes. The first pass creates entries whose lv_Num is at most
    /// the host level, keying main and sub entries by config id; a duplicate id among kept main
    /// entries or among kept sub entries makes Dictionary.Add throw. The second pass attaches each
    /// task to its parent, and the third attaches each sub category to a main category with id
    /// equal to its fromIndex. Entries whose parent is locked or absent are dropped: a task with
    /// fromIndex 5 shows only if a main or sub entry with id 5 is unlocked.
    /// </summary>
    private void InitMainAndSubBranch()
    {
        if (mOriData == null)
        {
            return;
        }
        if (mMainBranch != null)
        {
            mMainBranch.Clear();
        }

        Dictionary<int, FightPowerMainCategory> mainDic = new Dictionary<int, FightPowerMainCategory>();
        Dictionary<int, FightPowerSubCategory> subDic = new Dictionary<int, FightPowerSubCategory>();
        List<FightPowerSubCategory> subLst = new List<FightPowerSubCategory>();
        List<FightPowerTaskCategory> taskLst = new List<FightPowerTaskCategory>();

        for (int i = 0; i < mOriData.Count; i++)
        {
            UIDataFightPointConf fightPointConf = mOriData[i];
            if (fightPointConf == null)
            {
                continue;
            }
            FightPowerCategoryType categoryType = (FightPowerCategoryType)(fightPointConf.type);
            switch (categoryType)
            {
                case FightPowerCategoryType.MAIN:
                    if (mHostLevel >= fightPointConf.lv_Num)
                    {
                        FightPowerMainCategory mainCategory = new FightPowerMainCategory();
                        mainCategory.data = fightPointConf;
                        mainCategory.id = fightPointConf.id;
                        mainDic.Add(fightPointConf.id, mainCategory);
                        mMainBranch.Add(mainCategory);
                    }
                    break;
                case FightPowerCategoryType.SUB:
                    if (mHostLevel >= fightPointConf.lv_Num)
                    {
                        FightPowerSubCategory subCategory = new FightPowerSubCategory();
                        subCategory.data = fightPointConf;
                        subCategory.id = fightPointConf.id;
                        subDic.Add(fightPointConf.id, subCategory);
                        subLst.Add(subCategory);
                    }
                    break;
                case FightPowerCategoryType.TASK:
                    if (mHostLevel >= fightPointConf.lv_Num)
                    {
                        FightPowerTaskCategory taskCategory = new FightPowerTaskCategory();
                        taskCategory.data = fightPointConf;
                        taskCategory.id = fightPointConf.id;
                        taskCategory.taskId = (uint)(fightPointConf.taskID);
                        taskLst.Add(taskCategory);
                    }
                    break;

            }
        }
        // 整理taskList层级
        for (int i = 0; i < taskLst.Count; i++)
        {
            FightPowerTaskCategory taskCategory = taskLst[i];
            if (taskCategory == null)
            {
                continue;
            }
            FightPowerMainCategory mainCate;
            // A main category takes precedence over a sub category when both have the id in
            // fromIndex.
            if (mainDic.TryGetValue((int)(taskCategory.data.fromIndex), out mainCate))
            {
                mainCate.taskLst.Add(taskCategory);
            }
            else
            {
                FightPowerSubCategory subCate;
                if (subDic.TryGetValue((int)(taskCategory.data.fromIndex), out subCate))
                {
                    subCate.taskLst.Add(taskCategory);
                }
            }
        }
        // 整理subcategory list
        for (int i = 0; i < subLst.Count; i++)
        {
            FightPowerMainCategory mainCate;
            if (subLst[i] == null)
            {
                continue;
            }
            if (mainDic.TryGetValue((int)(subLst[i].data.fromIndex), out mainCate))
            {
                mainCate.subLst.Add(subLst[i]);
            }
        }
    }

    private void ResetSavedIndex()
    {
        mainCategoryID = -1;
        subCategoryIndex = -1;
    }


    /// <summary>
    /// Every refreshPeroid ms, checks whether the host level changed and rebuilds the panel only
    /// then, since a new level can unlock more entries.
    /// </summary>
    protected override void Tick()
    {
        base.Tick();
        if (refreshCount.IncCounter((uint)(Time.deltaTime * 1000f)))
        {
            refreshCount.Reset(false);
            if (mHostLevel != UEGlobal.GetHostPlayerLevel())
            {
                mHostLevel = UEGlobal.GetHostPlayerLevel();
                RefreshPanel();
            }
        }
    }

    /// <summary>
    /// Rebinds the category view to mMainBranch's current count, so it must run after
    /// InitMainAndSubBranch has rebuilt that list.
    /// </summary>
    private void RefreshCategoryList()
    {
        if (mMainBranch != null)
        {
            _categoryScrollView.Init(mMainBranch.Count, OnCreateCategoryScrollCell, OnSelectCategoryScrollCell);
            _categoryScrollView.UpdateView(0);
        }
    }

    /// <summary>
    /// Passes RefreshDetailedInfo to the category cell as the callback it calls with a main
    /// category and an index.
    /// </summary>
    private void OnCreateCategoryScrollCell(DlgGridCell cell, int index)
    {
        DlgFightPointCategoryCell categorycell = cell as DlgFightPointCategoryCell;
        if (categorycell != null && mMainBranch != null && index >= 0 && index < mMainBranch.Count)
        {
            categorycell.Init(index, mMainBranch[index], RefreshDetailedInfo);
        }
    }

    /// <summary>
    /// Lets the category cell build its sub-category entries. With zero or one sub category, the
    /// detail view is filled at once with index 0; otherwise it changes only when the cell calls
    /// RefreshDetailedInfo.
    /// </summary>
    private void OnSelectCategoryScrollCell(DlgGridCell cell, int index)
    {
        if (index < 0 || index >= mMainBranch.Count)
        {
            return;
        }
        DlgFightPointCategoryCell categorycell = cell as DlgFightPointCategoryCell;
        if (categorycell != null)
        {
            categorycell.CreateSubCategories();
        }
        FightPowerMainCategory mainData = mMainBranch[index];
        if (mainData.subLst.Count <= 1)
        {
            RefreshDetailedInfo(mMainBranch[index], 0);
        }
    }


    private bool IsClickDifferentCell(int mainID, int subIndex)
    {
        if (mainCategoryID == mainID && subCategoryIndex == subIndex)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Fills the detail view for a main category and sub index; picking the same pair again returns
    /// before any work. When the main category has sub categories, index chooses one of them, so
    /// index 1 lists subLst[1]'s tasks. An index past the end returns after the lists and view were
    /// cleared, which leaves the detail view empty. Without sub categories, index is ignored and
    /// the main category's own tasks are used.
    /// </summary>
    private void RefreshDetailedInfo(FightPowerMainCategory maindata, int index)
    {
        if (maindata == null || index < 0)
        {
            return;
        }
        if (!IsClickDifferentCell(maindata.id, index))// 点击相同的条目不更新信息
        {
            return;
        }
        else
        {
            mainCategoryID = maindata.id;
            subCategoryIndex = index;
        }
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (hostTask == null || taskMan == null)
        {
            return;
        }
        mNormalList.Clear();
        mFinishedList.Clear();
        mNoTaskList.Clear();
        mCurAchievementDetail.Clear();
        _fightPointDetailView.Clear();
        List<FightPowerTaskCategory> lst;
        if (maindata.subLst != null && maindata.subLst.Count > 0 && index >= 0)
        {
            if (maindata.subLst.Count <= index)
            {
                return;
            }
            if (maindata.subLst[index] != null)
            {
                lst = maindata.subLst[index].taskLst;
            }
            else
            {
                return;
            }
        }
        else
        {
            lst = maindata.taskLst;
        }
        if (lst != null)
        {
            for (int i = 0; i < lst.Count; i++)
            {
                FightPointDetailParam newData = CreateNewParam(lst[i]);
                if (newData == null)
                {
                    continue;
                }
                switch (newData.taskState)
                {
                    case FightPointTaskState.NORMAL:
                        mNormalList.Add(newData);
                        break;
                    case FightPointTaskState.NOTASK:
                        mNoTaskList.Add(newData);
                        break;
                    case FightPointTaskState.FINISHED:
                        mFinishedList.Add(newData);
                        break;
                }
            }
        }
        // Display order: in-progress tasks, then tasks without a template, then finished tasks,
        // each group in configuration order.
        for (int i = 0; i < mNormalList.Count; i++)
        {
            mCurAchievementDetail.Add(mNormalList[i]);
        }
        for (int i = 0; i < mNoTaskList.Count; i++)
        {
            mCurAchievementDetail.Add(mNoTaskList[i]);
        }
        for (int i = 0; i < mFinishedList.Count; i++)
        {
            mCurAchievementDetail.Add(mFinishedList[i]);
        }
        // Detail rows are given no selection handler.
        _fightPointDetailView.Init(mCurAchievementDetail.Count, OnCreateAchievementScrollCell, null);
        _fightPointDetailView.UpdateView(-1);
    }

    private void OnCreateAchievementScrollCell(DlgGridCell cell, int index)
    {
        DlgFightPointContentCell categorycell = cell as DlgFightPointContentCell;
        if (categorycell != null)
        {
            categorycell.Init(index, mCurAchievementDetail[index], null);
        }
    }

    /// <summary>
    /// Builds a detail row for one task entry. With a template, maxScore is the template's target.
    /// A complete task shows full score and FINISHED; an incomplete one shows the active task's
    /// score, or 0 if the task is not active, and stays NORMAL. For example, target 50 with active
    /// score 20 and not complete gives 20/50 NORMAL. Without a template the row is NOTASK with 0/0.
    /// Returns null for a null entry or missing managers, and RefreshDetailedInfo skips such rows.
    /// </summary>
    private FightPointDetailParam CreateNewParam(FightPowerTaskCategory taskinfo)
    {
        if (taskinfo == null)
        {
            return null;
        }
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (hostTask == null || taskMan == null)
        {
            return null;
        }

        uint taskId = taskinfo.taskId;
        UETaskDef.UETask taskTemp = taskMan.GetTaskTempByID(taskId);
        bool taskFinished = false;
        if (taskTemp != null)
        {
            taskFinished = hostTask.IsTaskComplete(taskId, 1);
        }
        FightPointDetailParam newData = new FightPointDetailParam();// 创建参数
        newData.taskdata = taskinfo;
        if (taskTemp != null)
        {
            if (!taskFinished)
            {
                UETaskDef.ActiveTask activeTask = hostTask.GetActiveTaskByID(taskId);
                if (activeTask != null)
                {
                    newData._curScore = activeTask.GetCurrentScore();
                }
                else
                {
                    newData._curScore = 0;
                }
            }
            else
            {
                newData._curScore = taskTemp.targetTotalScore;
            }
            newData._maxScore = taskTemp.targetTotalScore;
            if (taskFinished)
            {
                newData.taskState = FightPointTaskState.FINISHED;
            }
        }
        else
        {
            newData.taskState = FightPointTaskState.NOTASK;
            newData._maxScore = 0;
            newData._curScore = 0;
        }
        return newData;
    }

    protected override void OnDestroy()
    {
        // Drops the data lists after base cleanup.
        base.OnDestroy();
        mMainBranch = null;
        mOriData = null;
        mCurAchievementDetail = null;
        mNormalList = null;
        mFinishedList = null;
        mNoTaskList = null;
    }
}
