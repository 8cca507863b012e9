/*
 * Builds the rank-band award list from the player-transform config record and shows it in a grid.
 * OnInit turns each award_infos entry with a nonzero threshold into a band that starts just after
 * the previous threshold. It then sizes the grid to that list. The grid calls grideViewCreate for
 * each cell, which passes the entry at that index to DlgPlayerTransformAwardCell.SetInfo.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgPlayerTransformAward : DlgPanel
{
    public DlgGridView gridView;

    /// <summary>
    /// One displayed award row: its rank number, the band of ranks it covers, and the item and
    /// count given.
    /// </summary>
    public class PlAYER_TRANSFORM_AWARD_INFO
    {
        /// <summary>
        /// 奖励第几名
        /// </summary>
        public int AwardRank;
        /// <summary>
        /// 奖励名次区间最小值
        /// </summary>
        public int MinRank;
        /// <summary>
        /// 奖励名次区间最大值
        /// </summary>
        public int MaxRank;
        /// <summary>
        /// 物品数量
        /// </summary>
        public int ItemNum;
        /// <summary>
        /// 物品的ID
        /// </summary>
        public uint ItemId;
    }
    private List<PlAYER_TRANSFORM_AWARD_INFO> Awards = new List<PlAYER_TRANSFORM_AWARD_INFO>();
    private PLAYER_TRANSFORM_CONFIG mConfig;
    private DATA_ESSENCE itemConfig;
    public override void OnInit()
    {
        base.OnInit();
        DATA_TYPE dataType;
        mConfig = UEGlobal.GetDataMan().GetData(13810, ID_SPACE.ID_SPACE_CONFIG, out dataType) as PLAYER_TRANSFORM_CONFIG;
        Awards.Clear();
        // With no config the method returns after clearing, and the grid is never initialised.
        if (mConfig == null || mConfig.award_infos == null)
        {
            return;
        }
        // count holds the last nonzero threshold, so bands join with no gap. For thresholds 1, 3,
        // 0, 10 the result is rank 1 for 1-1, rank 2 for 2-3 and rank 4 for 4-10. AwardRank
        // follows the array index, so a zero entry skips a rank number.
        int count = 0;
        for (int i = 0; i < mConfig.award_infos.Length; i++)
        {
            // Entries with a zero threshold are skipped and leave count unchanged.
            if (mConfig.award_infos[i].threshold != 0)
            {
                PlAYER_TRANSFORM_AWARD_INFO info = new PlAYER_TRANSFORM_AWARD_INFO();
                info.AwardRank = i + 1;
                info.MaxRank = mConfig.award_infos[i].threshold;
                info.MinRank = count + 1;
                info.ItemNum = mConfig.award_infos[i].award_item_num;
                info.ItemId = (uint)mConfig.award_infos[i].award_item_tid;
                Awards.Add(info);
                count = mConfig.award_infos[i].threshold;
            }
        }

        if (gridView != null)
        {
            // The grid has one cell per band.
            gridView.Init(Awards.Count, grideViewCreate, null);
            gridView.UpdateView(-1);
        }
    }

    private void grideViewCreate(DlgGridCell cell, int index)
    {
        DlgPlayerTransformAwardCell awardCell = cell as DlgPlayerTransformAwardCell;
        if (awardCell != null)
        {
            awardCell.SetInfo(Awards[index]);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        Awards = null;
    }
}
