/*
 * Builds the achievement window from the achievement data table and the host's task state.
 * BuildCategories turns every type-0 row into a main category, follows its comma-separated
 * sub-category IDs to their rows and achievement task IDs, and counts the finished ones. Choosing
 * a sub-category sets mCurSub, and ShowContent then turns its tasks into detail rows sorted by
 * state; each row's cell calls GetAward to send the award request. AchievementDataUpdateCallBack
 * rebuilds both lists after a change while the window is shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The achievement window: the main categories of the achievement table (type 0, their
/// included_sub_category ids), each with its sub-categories (type 1, their included_achievements:
/// task ids); a sub-category shows its achievements with progress, awards and the take-award
/// button, which asks the server for the award.
/// </summary>
public class DlgAdventureAchieve : DlgPanel
{
    /// <summary>
    /// Rows are placed GET_AWARD first, NORMAL next and FINISHED last (see Order), which is not the
    /// enum's numeric order.
    /// </summary>
    public enum AchievementCellState
    {
        NORMAL = 0,
        GET_AWARD = 1,
        FINISHED = 2,
    }

    /// <summary>
    /// One content row, filled by ShowContent and SetAwards. The second award fields keep their
    /// defaults when the task has fewer than two awards.
    /// </summary>
    public class AchievementDetailParam
    {
        public uint _achievementID;
        public string _name;
        public string _des;
        public long _curScore;
        public long _maxScore;
        public AwardType _awardType1;
        public long _awardCount1;
        public uint _awardID1;
        public AwardType _awardType2;
        public long _awardCount2;
        public uint _awardID2;
        public AchievementCellState _needGetAward;
    }

    public class MainCategory
    {
        public int id;
        public string name;
        public string typeIcon;
        public List<SubCategory> subCategoryList = new List<SubCategory>();
    }

    /// <summary>
    /// A main category with its achievement totals summed over all its sub-categories.
    /// </summary>
    public class InnerData
    {
        public MainCategory _mainCategoryData;
        public int categoryAchievementMaxCount;
        public int categoryFinishedAchievementCount;
    }

    public class SubCategory
    {
        public string name;
        public string typeIcon;
        public List<uint> achievementList = new List<uint>();
        /// <summary>
        /// Counts achievements that are finished or have an award waiting (see IsDone).
        /// </summary>
        public int curFinishedCount;
        public int maxCount;
    }

    public const int TYPE_MAIN_CATEGORY = 0;
    public const int TYPE_SUB_CATEGORY = 1;

    public DlgScrollView _categoryView;
    public DlgScrollView _contentView;

    private readonly List<InnerData> mCategories = new List<InnerData>();
    private readonly List<AchievementDetailParam> mContent = new List<AchievementDetailParam>();
    /// <summary>
    /// The sub-category whose achievements are shown. It stays set across reopening, so OnShow only
    /// jumps to the first sub-category while it is null.
    /// </summary>
    private SubCategory mCurSub;

    public override void OnShow()
    {
        base.OnShow();
        BuildCategories();
        if (_categoryView != null)
        {
            _categoryView.Init(mCategories.Count, OnCreateCategory, OnSelectCategory);
            _categoryView.UpdateView();
        }
        // The first open selects the first sub-category of the first category. A later open keeps
        // the SubCategory object chosen before, which belongs to the previous build, and
        // ShowContent reads its achievement IDs.
        if (mCurSub == null && mCategories.Count > 0 && mCategories[0]._mainCategoryData.subCategoryList.Count > 0)
        {
            ShowSubCategory(mCategories[0], 0);
        }
        else
        {
            ShowContent();
        }
    }

    /// <summary>
    /// Splits a comma-separated ID list, trims spaces and drops parts that are not integers. For
    /// example, "3, x,7" gives [3, 7], and null or empty gives an empty list.
    /// </summary>
    static List<int> ParseIDs(string list)
    {
        List<int> ids = new List<int>();
        if (!string.IsNullOrEmpty(list))
        {
            foreach (string part in list.Split(','))
            {
                int id;
                if (int.TryParse(part.Trim(), out id))
                {
                    ids.Add(id);
                }
            }
        }
        return ids;
    }

    /// <summary>
    /// Counts an achievement as done when the task is complete or its award can be taken.
    /// </summary>
    static bool IsDone(UEHostTask host, uint id)
    {
        return host.IsTaskComplete(id, 1) || host.CanGetTaskAward(id);
    }

    private void BuildCategories()
    {
        mCategories.Clear();
        // The whole achievement table is one dictionary keyed by row ID, and main rows refer to
        // sub rows by those keys.
        Dictionary<int, UIDataBase> table = UEGlobal.GetUIDataMan().GetDataDic(UIDataType.Achievement, 0);
        UEHostTask host = UEGlobal.GetHostTaskMan();
        if (table == null || host == null)
        {
            // Without the table or the host task manager the list stays empty, so the views show
            // nothing on open.
            return;
        }
        foreach (KeyValuePair<int, UIDataBase> pair in table)
        {
            UIDataAchievement main = pair.Value as UIDataAchievement;
            if (main == null || main.type != TYPE_MAIN_CATEGORY)
            {
                continue;
            }
            InnerData data = new InnerData();
            data._mainCategoryData = new MainCategory { id = pair.Key, name = main.name, typeIcon = main.typeIcon };
            foreach (int subID in ParseIDs(main.included_sub_category))
            {
                UIDataBase subRow;
                // Sub IDs that are missing or are not achievement rows are skipped; the type of
                // the referenced row is not checked.
                UIDataAchievement subData = table.TryGetValue(subID, out subRow) ? subRow as UIDataAchievement : null;
                if (subData == null)
                {
                    continue;
                }
                SubCategory sub = new SubCategory { name = subData.name, typeIcon = subData.typeIcon };
                foreach (int id in ParseIDs(subData.included_achievements))
                {
                    sub.achievementList.Add((uint)id);
                    if (IsDone(host, (uint)id))
                    {
                        sub.curFinishedCount++;
                    }
                }
                // maxCount includes IDs that have no task template, although ShowContent later
                // skips those rows.
                sub.maxCount = sub.achievementList.Count;
                data._mainCategoryData.subCategoryList.Add(sub);
                data.categoryAchievementMaxCount += sub.maxCount;
                data.categoryFinishedAchievementCount += sub.curFinishedCount;
            }
            mCategories.Add(data);
        }
    }

    private void OnCreateCategory(DlgGridCell cell, int index)
    {
        DlgAchievementCell categoryCell = cell.GetComponent<DlgAchievementCell>();
        if (categoryCell != null && index >= 0 && index < mCategories.Count)
        {
            // The category cell gets ShowSubCategory so its own sub-category entries can switch
            // the content list.
            categoryCell.Init(index, mCategories[index], ShowSubCategory);
        }
    }

    // a main category picked: its first sub-category shows and its sub-category cells are made
    private void OnSelectCategory(DlgGridCell cell, int index)
    {
        DlgAchievementCell categoryCell = cell.GetComponent<DlgAchievementCell>();
        if (categoryCell != null && index >= 0 && index < mCategories.Count)
        {
            ShowSubCategory(mCategories[index], 0);
            categoryCell.CreateSubCategories();
        }
    }

    /// <summary>
    /// The achievements of sub-category subIndex of a main category.
    /// </summary>
    public void ShowSubCategory(InnerData data, int subIndex)
    {
        if (data == null || data._mainCategoryData == null || subIndex < 0 || subIndex >= data._mainCategoryData.subCategoryList.Count)
        {
            return;
        }
        // Keeps the chosen object so later refreshes, such as ShowContent after an update, reuse
        // it.
        mCurSub = data._mainCategoryData.subCategoryList[subIndex];
        ShowContent();
    }

    // the achievements of the sub-category shown: those to take first, then running, then done
    private void ShowContent()
    {
        mContent.Clear();
        UEHostTask host = UEGlobal.GetHostTaskMan();
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (mCurSub != null && host != null && taskMan != null)
        {
            foreach (uint id in mCurSub.achievementList)
            {
                UETaskDef.UETask task = taskMan.GetTaskTempByID(id);
                if (task == null)
                {
                    continue;
                }
                AchievementDetailParam param = new AchievementDetailParam();
                param._achievementID = id;
                param._name = taskMan.GetTaskNameStringByID(task.taskName, id);
                param._des = taskMan.GetTaskDesc(id);
                // Tasks that do not record a finish count score out of 1. For example,
                // maxFinishCount 10 with 14 completions shows 10/10 after the clamp.
                param._maxScore = task.recFinishCount ? task.maxFinishCount : 1;
                param._curScore = Math.Min(host.GetTaskCompleteCount(id), param._maxScore);
                param._needGetAward = host.CanGetTaskAward(id) ? AchievementCellState.GET_AWARD
                    : host.IsTaskComplete(id, 1) ? AchievementCellState.FINISHED : AchievementCellState.NORMAL;
                // A task with an award waiting, or one already complete, shows a full score even
                // if its count is below the maximum.
                if (param._needGetAward != AchievementCellState.NORMAL)
                {
                    param._curScore = param._maxScore;
                }
                SetAwards(param, task);
                mContent.Add(param);
            }
        }
        // Rows in the same state fall back to ascending achievement ID, so the order stays the
        // same between refreshes.
        mContent.Sort((a, b) => a._needGetAward == b._needGetAward ? a._achievementID.CompareTo(b._achievementID)
            : Order(a._needGetAward).CompareTo(Order(b._needGetAward)));
        if (_contentView != null)
        {
            _contentView.Init(mContent.Count, OnCreateContent, null);
            _contentView.UpdateView();
        }
    }

    static int Order(AchievementCellState state)
    {
        return state == AchievementCellState.GET_AWARD ? 0 : state == AchievementCellState.NORMAL ? 1 : 2;
    }

    // the first two awards of the task: achievement points, then money, exp, bound cash or an item
    static void SetAwards(AchievementDetailParam param, UETaskDef.UETask task)
    {
        // Awards are collected in a fixed priority and only the first two are kept. For example, a
        // task giving points, money and exp shows points and money.
        List<KeyValuePair<AwardType, long>> awards = new List<KeyValuePair<AwardType, long>>();
        uint itemID = 0;
        uint itemNum = 0;
        if (UETaskDef.UETask.DoGetAchievementAward(task.taskFinishOps) > 0) awards.Add(new KeyValuePair<AwardType, long>(AwardType.AchievementPoint, UETaskDef.UETask.DoGetAchievementAward(task.taskFinishOps)));
        if (task.GetGoldAwardPoint() > 0) awards.Add(new KeyValuePair<AwardType, long>(AwardType.Money, task.GetGoldAwardPoint()));
        if (task.GetExpAwardPoint() > 0) awards.Add(new KeyValuePair<AwardType, long>(AwardType.Exp, task.GetExpAwardPoint()));
        if (task.GetDiamondAwardPoint() > 0) awards.Add(new KeyValuePair<AwardType, long>(AwardType.BindCash, task.GetDiamondAwardPoint()));
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        // The item award depends on the host's profession; with no host player, -1 is passed.
        itemID = task.GetFirstItemAwardID(player != null ? player.Profession : -1, ref itemNum);
        if (itemID != 0) awards.Add(new KeyValuePair<AwardType, long>(AwardType.Item, itemNum));
        if (awards.Count > 0)
        {
            param._awardType1 = awards[0].Key;
            param._awardCount1 = awards[0].Value;
            // Only an item award carries an ID. Other award types keep 0 and show just the count.
            param._awardID1 = awards[0].Key == AwardType.Item ? itemID : 0;
        }
        if (awards.Count > 1)
        {
            param._awardType2 = awards[1].Key;
            param._awardCount2 = awards[1].Value;
            param._awardID2 = awards[1].Key == AwardType.Item ? itemID : 0;
        }
    }

    private void OnCreateContent(DlgGridCell cell, int index)
    {
        DlgAchievementContentCell contentCell = cell.GetComponent<DlgAchievementContentCell>();
        if (contentCell != null && index >= 0 && index < mContent.Count)
        {
            // Each content cell gets GetAward as its button callback, called with the row's
            // achievement ID.
            contentCell.Init(index, mContent[index], GetAward);
        }
    }

    /// <summary>
    /// Asks the server for the award of an achievement that has one waiting.
    /// </summary>
    public void GetAward(uint id)
    {
        UEHostTask host = UEGlobal.GetHostTaskMan();
        // Checked again here so that a click on an old row sends nothing once the award can no
        // longer be taken.
        if (host != null && host.CanGetTaskAward(id))
        {
            // The lists are not changed here; they redraw only when AchievementDataUpdateCallBack
            // runs.
            UEC2SCmd.UEGSC2STaskNotify((byte)UETaskDef.SCTaskOperation.enumTOGetAward, id);
        }
    }

    /// <summary>
    /// An achievement changed (finished or its award taken): the window shows it again.
    /// </summary>
    public void AchievementDataUpdateCallBack(uint id)
    {
        // Updates while the window is hidden are dropped, and OnShow rebuilds everything on the
        // next open.
        if (!IsShow())
        {
            return;
        }
        // All categories and counts are rebuilt, not just the one holding the changed achievement.
        BuildCategories();
        if (_categoryView != null)
        {
            _categoryView.Init(mCategories.Count, OnCreateCategory, OnSelectCategory);
            _categoryView.UpdateView();
        }
        ShowContent();
    }
}
