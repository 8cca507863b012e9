/*
 * Builds the activity's reward table from its config and shows it in a grid, along with how many
 * of the main reward item can still be claimed today. OnInit turns each config entry with a
 * nonzero threshold into a rank range and a pair of items. The grid callback hands each row to a
 * DlgChaosWarAwardCell, and setMainRemainLabel recomputes the remaining count from the stored
 * config.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using GameClient;
using ProtoTable;

public class DlgChaosBattleAward : DlgPanel
{
    public class CHAOSWAR_AWARD_INFO
    {
        public int AwardRank;               // 排名
        public int MinRank;                 // 此奖励最小排名
        public int MaxRank;                 // 此奖励最大排名
        public int ItemNum_Main;            // 道具数量
        public UInt32 ItemId_Main;          // 道具ID
        public int ItemNum_Secondary;       // 道具数量
        public UInt32 ItemId_Secondary;     // 道具ID
    }

    public DlgGridView gridView;                                // 奖励查看面板
    public UILabel itemMainRemainLabel;                                // 今日待领取数量

    private CHAOS_WAR_CONFIG mChaosWarConfig;                   // 昆仑奥境玩法表
    private List<CHAOSWAR_AWARD_INFO> Awards = new List<CHAOSWAR_AWARD_INFO>();
    private UInt32 mInstanceId;                                    // 动态副本Id

    public override void OnInit()
    {
        base.OnInit();

        UEDungeon dungeonMan = UEGlobal.GetDungeon();
        CHAOS_WAR_CONFIG chaosWarConfig = null;
        mInstanceId = 7250u;
        DATA_TYPE data_res;
        // The reward config is read only when the instance config with id 7250 exists. Otherwise
        // the list stays empty and the grid is not initialised.
        DYNAMIC_INSTANCE_CONFIG instanceData = UEGlobal.GetDataMan().GetData(mInstanceId, ID_SPACE.ID_SPACE_CONFIG, out data_res) as DYNAMIC_INSTANCE_CONFIG;

        // 获取昆仑奥境玩法表
        if (instanceData != null)
        {
            chaosWarConfig = UEGlobal.GetDataMan().GetData(7248u, ID_SPACE.ID_SPACE_CONFIG, out data_res) as CHAOS_WAR_CONFIG;
        }

        // 装填数据信息
        mChaosWarConfig = chaosWarConfig;
        Awards.Clear();
        if (chaosWarConfig == null || chaosWarConfig.awardInfos == null)
        {
            return;
        }

        int MinRank = 0;
        // Entries with threshold 0 are skipped, and each kept entry covers the ranks after the
        // previous kept threshold up to its own. For example, thresholds 3, 0, 10 give award rank
        // 1 for ranks 1 to 3 and award rank 3 for ranks 4 to 10; AwardRank keeps the table
        // position, so skipped entries leave gaps.
        for (int i = 0; i < chaosWarConfig.awardInfos.Length; i++)
        {
            // 读取奖励表格,区段为[MinRank, MaxRank)
            if(chaosWarConfig.awardInfos[i].threshold != 0)
            {
                CHAOSWAR_AWARD_INFO awardInfo = new CHAOSWAR_AWARD_INFO();
                awardInfo.AwardRank = i + 1;
                awardInfo.MaxRank = chaosWarConfig.awardInfos[i].threshold;
                awardInfo.MinRank = MinRank + 1;
                
                awardInfo.ItemNum_Main = chaosWarConfig.awardInfos[i].award_chaos_war_item_num;
                // The main item id is shared by all rows; only its count and the secondary item
                // vary per entry.
                awardInfo.ItemId_Main = (uint)chaosWarConfig.chaos_war_item_tid;
                awardInfo.ItemNum_Secondary = chaosWarConfig.awardInfos[i].award_item_num;
                awardInfo.ItemId_Secondary = (uint)chaosWarConfig.awardInfos[i].award_item_tid;

                Awards.Add(awardInfo);

                MinRank = chaosWarConfig.awardInfos[i].threshold;
            }
        }

        // 设置昆仑奥境今日待领取数量
        if (itemMainRemainLabel != null && UEGlobal.GetChaorsWarMan() != null)
        {
            // The remaining count is the config maximum minus the manager's common award count for
            // today.
            itemMainRemainLabel.text = (chaosWarConfig.chaos_war_item_max_num - UEGlobal.GetChaorsWarMan().GetTodayCommonAward(7248u)).ToString();
        }

        // 设置GridView显示
        if (gridView != null)
        {
            gridView.Init(Awards.Count, grideViewCreate);
            gridView.UpdateView();
        }
    }

    public void setMainRemainLabel()
    {
        if (mChaosWarConfig != null && itemMainRemainLabel != null && UEGlobal.GetChaorsWarMan() != null)
        {
            itemMainRemainLabel.text = (mChaosWarConfig.chaos_war_item_max_num - UEGlobal.GetChaorsWarMan().GetTodayCommonAward(7248u)).ToString();
        }
    }

    // 初始化Cell
    private void grideViewCreate(DlgGridCell cell, int index)
    {
        // index is the grid row and matches the position in Awards, since the grid was created
        // with Awards.Count cells.
        DlgChaosWarAwardCell awardCell = cell.GetComponent<DlgChaosWarAwardCell>();
        if (awardCell != null)
        {
            awardCell.SetInfo(Awards[index]);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Drops the reward list when the panel is destroyed.
        Awards = null;
    }
}
