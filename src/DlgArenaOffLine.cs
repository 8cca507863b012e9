using System;
using System.Collections.Generic;
using UnityEngine;
using GNET;
using GNET.Rpcdata;

/// <summary>
/// The ladder (offline arena): the host's rank and best rank, the players it may challenge (the
/// server's top list: one row each with name and rank), and its challenges left and bought.
/// Opening it asks for the ladder's data and closing it leaves the ladder; a chosen row is
/// challenged, a challenge bought, and the ladder's ranking and the host's fights shown.
/// </summary>
public class DlgArenaOffLine : DlgPanel
{
    public DlgScrollView _playerList;
    public UILabel _selfRank;
    public UILabel _highRank;
    public UILabel _timesLabel;
    public DlgButton _challengeBtn;
    public DlgButton _buyBtn;
    public DlgButton _rankBtn;
    public DlgButton _logBtn;

    private readonly List<TopItem> mPlayers = new List<TopItem>();
    private readonly List<int> mRanks = new List<int>();
    private int mSelected = -1;

    public override void OnInit()
    {
        base.OnInit();
        if (_challengeBtn != null) _challengeBtn.SetOnClickCallback(OnChallengeClick);
        if (_buyBtn != null) _buyBtn.SetOnClickCallback(UEC2SCmd.PlayerChargePvpladderCount);
        if (_rankBtn != null) _rankBtn.SetOnClickCallback(OnRankClick);
        if (_logBtn != null) _logBtn.SetOnClickCallback(OnLogClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        UEC2SCmd.QueryPvpLadderData();
    }

    public override void OnClose()
    {
        UEC2SCmd.PlayerLeaveOfflineArena();
        base.OnClose();
    }

    private void OnChallengeClick()
    {
        if (mSelected >= 0 && mSelected < mRanks.Count)
        {
            UEC2SCmd.EnterPVPLadderCombat(mRanks[mSelected]);
        }
    }

    private void OnRankClick()
    {
        DlgArenaRankings dlg = UEGlobal.GetUIMan().OpenDialog<DlgArenaRankings>(false);
        if (dlg != null)
        {
            dlg.Init((int)RANK_LIST_ID.RANKLIST_ATHLETICSTOP);
        }
    }

    private void OnLogClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgArenaCombatLog>(false);
        UEC2SDlv.RequestCombatLog(UEGlobal.GetHostPlayerID());
    }

    private void OnSelectCell(DlgGridCell cell, int index)
    {
        mSelected = index;
    }

    public void RefreshChallengePlayers(GetPvpTopSpec_Re pRe)
    {
        mPlayers.Clear();
        mRanks.Clear();
        mSelected = -1;
        if (pRe == null)
        {
            return;
        }
        if (pRe.items != null)
        {
            int i = 0;
            foreach (TopItem item in pRe.items)
            {
                mPlayers.Add(item);
                // the list's positions (ranks) come in poslist, in the same order
                mRanks.Add(pRe.poslist != null && i < pRe.poslist.Count ? pRe.poslist[i] : i + 1);
                i++;
            }
        }
        if (_selfRank != null) _selfRank.text = pRe.selfrank.ToString();
        if (_highRank != null) _highRank.text = pRe.high_rank.ToString();
        if (_playerList != null)
        {
            _playerList.Init(mPlayers.Count, OnCreateCell, OnSelectCell);
            _playerList.UpdateView();
        }
    }

    private void OnCreateCell(DlgGridCell cell, int index)
    {
        if (index < 0 || index >= mPlayers.Count)
        {
            return;
        }
        UILabel label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        if (label != null)
        {
            label.text = string.Format("{0} {1}", mRanks[index], UEDataUtil.UnmarshalString(mPlayers[index].name));
        }
    }

    /// <summary>
    /// "left/total" challenges today; the bought ones count in.
    /// </summary>
    public void RefreshChallengeTimes(int challenge_avaible, int charge_count, int challenge_count)
    {
        if (_timesLabel != null)
        {
            _timesLabel.text = string.Format("{0}/{1}", challenge_avaible, challenge_count + charge_count);
        }
    }
}
