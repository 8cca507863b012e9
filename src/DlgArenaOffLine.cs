using System;
using System.Collections.Generic;
using UnityEngine;
using GNET;
using GNET.Rpcdata;

/// <summary>
/// The ladder (offline arena): the host's rank and best rank, the players it may challenge (the
/// server's top list: one row each with name and rank), and its challenges left and bought.
/// </summary>
public class DlgArenaOffLine : DlgPanel
{
    public DlgScrollView _playerList;
    public UILabel _selfRank;
    public UILabel _highRank;
    public UILabel _timesLabel;

    private readonly List<TopItem> mPlayers = new List<TopItem>();
    private readonly List<int> mRanks = new List<int>();

    public void RefreshChallengePlayers(GetPvpTopSpec_Re pRe)
    {
        mPlayers.Clear();
        mRanks.Clear();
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
            _playerList.Init(mPlayers.Count, OnCreateCell, null);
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
