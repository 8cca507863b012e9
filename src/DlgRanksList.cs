using System;
using System.Collections.Generic;

/// <summary>
/// The rankings dialog: the category list on one side and, per category, a ranking sub page
/// (a DlgRankingBase dialog) of which one shows at a time.
/// </summary>
public class DlgRanksList : DlgPanel
{
    public enum RankType
    {
        ARENA3V3_RANK = 0,
        TOWER_RANK = 1,
    }

    private readonly Dictionary<int, DlgRankingBase> mSubUIs = new Dictionary<int, DlgRankingBase>();

    /// <summary>
    /// Opens the ranking of the given kind at its sub entry.
    /// </summary>
    public void SelectRank(RankType type, int subIndex)
    {
        throw new NotImplementedException();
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
