/*
 * Grid cell for one chaos war award bracket. SetInfo writes the award rank, the rank range and the
 * two item counts, and caches both item ids so the two buttons can open item hovers later.
 */
using System.Text;
using UnityEngine;
using ProtoTable;

public class DlgChaosWarAwardCell : MonoBehaviour
{
    public UILabel AwardRankLabel;

    public UILabel RankLabel;

    public UILabel ItemLabel_Main;

    public DlgButton ItemBtn_Main;

    public UILabel ItemLabel_Secondary;

    public DlgButton ItemBtn_Secondary;

    /// <summary>
    /// Cached by SetInfo for the click handlers; stays 0 until SetInfo runs.
    /// </summary>
    private uint mItemId_Main = 0;

    private uint mItemID_Secondary = 0;

    public void SetInfo(DlgChaosBattleAward.CHAOSWAR_AWARD_INFO info)
    {
        this.mItemId_Main = info.ItemId_Main;
        this.mItemID_Secondary = info.ItemId_Secondary;
        if (AwardRankLabel != null)
        {
            AwardRankLabel.text = string.Format(UEGlobal.GetString("BATTLE_AWARD_RANK"), info.AwardRank);
        }
        if (RankLabel != null)
        {
            // MinRank and MaxRank are passed as the first and second format arguments.
            RankLabel.text = string.Format(UEGlobal.GetString("BATTLE_AWARD_RANK_SECTION"), info.MinRank, info.MaxRank);
        }
        if (ItemLabel_Main != null)
        {
            ItemLabel_Main.text = info.ItemNum_Main.ToString();
        }
        if (ItemBtn_Main != null)
        {
            // The handlers read the cached ids at click time, so a later SetInfo changes what both
            // buttons show.
            ItemBtn_Main.SetOnClickCallback(ItemMainClickHandler);
        }
        if (ItemLabel_Secondary != null)
        {
            ItemLabel_Secondary.text = info.ItemNum_Secondary.ToString();
        }
        if (ItemBtn_Secondary != null)
        {
            ItemBtn_Secondary.SetOnClickCallback(ItemSecondaryClickHandler);
        }
    }

    void ItemMainClickHandler()
    {
        UIUtility.ShowIvtrItemHover(this.mItemId_Main, DlgEquipHover.From.Other);
    }

    void ItemSecondaryClickHandler()
    {
        UIUtility.ShowIvtrItemHover(this.mItemID_Secondary, DlgEquipHover.From.Other);
    }
}
