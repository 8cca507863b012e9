using System;
using System.Collections.Generic;

/// <summary>
/// The rankings dialog: the category list on one side and, per category, a ranking sub page
/// (a DlgRankingBase dialog) of which one shows at a time. The categories come from the Rank UI
/// data: a row of type 0 heads a category, the rows after it (their fromIndex naming the group) are
/// its entries; a head with no entries gets no list.
/// </summary>
public class DlgRanksList : DlgPanel
{
    public DlgFoldingScrollView ScrollView;

    private readonly List<UIDataRank> mCategories = new List<UIDataRank>();
    private readonly List<List<UIDataRank>> mEntries = new List<List<UIDataRank>>();

    public enum RankType
    {
        ARENA3V3_RANK = 0,
        TOWER_RANK = 1,
    }

    // the sub page key of the arena 3V3 ranking, after the MainType pages
    private const int ARENA3V3_SUB_UI = (int)MainType.HundredTower + 1;

    private readonly Dictionary<int, DlgRankingBase> mSubUIs = new Dictionary<int, DlgRankingBase>();

    /// <summary>
    /// Opens the ranking of the given kind at its sub entry.
    /// </summary>
    public void SelectRank(RankType type, int subIndex)
    {
        // the category group of each kind (DlgRanksMainCell opens the hundred tower pages for 11);
        // the arena 3V3 ranking has no group in the category cells: its page opens by itself
        if (type == RankType.ARENA3V3_RANK)
        {
            HideAllSubUI(ARENA3V3_SUB_UI);
            DlgRank3V3 page = UEGlobal.GetUIMan().OpenDialog<DlgRank3V3>(false);
            if (page != null)
            {
                AddSubUI(ARENA3V3_SUB_UI, page);
                page.Init((int)GNET.RANK_LIST_ID.RANKLIST_PK3V3);
            }
            return;
        }
        int category = FindCategory(11);
        if (category < 0 || ScrollView == null)
        {
            return;
        }
        ScrollView.SelectCell(category);
        DlgRanksMainCell cell = ScrollView.GetCell(category) as DlgRanksMainCell;
        if (cell != null)
        {
            cell.SelectCell(subIndex);
        }
    }

    public override void OnInit()
    {
        base.OnInit();
        mCategories.Clear();
        mEntries.Clear();
        List<UIDataRank> rows = UEGlobal.GetUIDataMan().GetDataList<UIDataRank>(UIDataType.Rank);
        if (rows != null)
        {
            foreach (UIDataRank row in rows)
            {
                if (row.type == 0 || mCategories.Count == 0)
                {
                    mCategories.Add(row);
                    mEntries.Add(null);
                }
                else
                {
                    int last = mEntries.Count - 1;
                    if (mEntries[last] == null)
                    {
                        mEntries[last] = new List<UIDataRank>();
                    }
                    mEntries[last].Add(row);
                }
            }
        }
        if (ScrollView != null)
        {
            ScrollView.Init(mCategories.Count, OnCreateCategory);
            ScrollView.UpdateView(-1);
        }
    }

    private void OnCreateCategory(DlgGridCell item, int index)
    {
        DlgRanksMainCell cell = item as DlgRanksMainCell;
        if (cell != null && index < mCategories.Count)
        {
            cell.Init(index, mCategories[index], mEntries[index]);
            cell.CreateCell(index);
        }
    }

    // The category whose entries belong to the group fromIndex; -1 when there is none.
    private int FindCategory(int fromIndex)
    {
        for (int i = 0; i < mEntries.Count; i++)
        {
            if (mEntries[i] != null && mEntries[i].Count > 0 && mEntries[i][0].fromIndex == fromIndex)
            {
                return i;
            }
        }
        return -1;
    }

    public void AddSubUI(int mainType, DlgRankingBase subUI)
    {
        if (subUI != null)
        {
            mSubUIs[mainType] = subUI;
        }
    }

    public DlgRankingBase GetSubUI(int mainType)
    {
        DlgRankingBase sub;
        return mSubUIs.TryGetValue(mainType, out sub) ? sub : null;
    }

    /// <summary>
    /// Hides every sub page except the one of keepMainType (-1: hides all).
    /// </summary>
    public void HideAllSubUI(int keepMainType)
    {
        foreach (KeyValuePair<int, DlgRankingBase> pair in mSubUIs)
        {
            if (pair.Key != keepMainType && pair.Value != null && pair.Value.IsShow())
            {
                pair.Value.Hide();
            }
        }
    }

    /// <summary>
    /// The sub page (MainType) of a category entry: the group it jumps to (fromIndex) and its
    /// place in the list (index); -1 when the entry has none.
    /// </summary>
    public int GetIndex(int fromIndex, int index)
    {
        switch (fromIndex)
        {
            case 0:
                if (index <= 2)
                {
                    return (int)MainType.SingleValues;
                }
                switch (index)
                {
                    case 3: return (int)MainType.Mount;
                    case 4: return (int)MainType.Wings;
                    case 5: return (int)MainType.Servents;
                    case 6: return (int)MainType.Horcrux;
                    case 7: return (int)MainType.MilitaryTitle;
                }
                return -1;
            case 1:
                return index == 0 ? (int)MainType.PlayerLevel : (int)MainType.OccPlayerLevel;
            case 6:
                return (int)MainType.SocialRank;
            case 9:
                return (int)MainType.War;
            case 11:
                return (int)MainType.HundredTower;
        }
        return -1;
    }

    public override void OnClose()
    {
        base.OnClose();
        foreach (DlgRankingBase sub in mSubUIs.Values)
        {
            if (sub != null)
            {
                sub.Close();
            }
        }
        mSubUIs.Clear();
    }
}
