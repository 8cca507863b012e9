using System;
using System.Collections.Generic;
using UnityEngine;
using GNET;
using GNET.Rpcdata;

/// <summary>
/// The ladder fights of the host: one row a fight (attacker or defender, won or lost, the opponent, the rank before and after), and the wins in a row.
/// </summary>
public class DlgArenaCombatLog : DlgPanel
{
    public DlgScrollView _logList;
    public UILabel _comboLabel;

    private readonly List<PlayerPvpLadderEvent> mEvents = new List<PlayerPvpLadderEvent>();

    public void RefreshUI(GNET.GetPvpladderRecord_Re pRe)
    {
        mEvents.Clear();
        if (pRe != null && pRe.events != null)
        {
            foreach (PlayerPvpLadderEvent e in pRe.events)
            {
                mEvents.Add(e);
            }
        }
        if (_comboLabel != null)
        {
            _comboLabel.text = pRe != null ? pRe.combo.ToString() : string.Empty;
        }
        if (_logList != null)
        {
            _logList.Init(mEvents.Count, OnCreateCell, null);
            _logList.UpdateView();
        }
    }

    private void OnCreateCell(DlgGridCell cell, int index)
    {
        if (index < 0 || index >= mEvents.Count)
        {
            return;
        }
        PlayerPvpLadderEvent e = mEvents[index];
        string key = (e.isattacker != 0 ? "ARENA_LOG_ATTACK_" : "ARENA_LOG_DEFEND_") + (e.iswin != 0 ? "WIN" : "LOSE");
        UILabel label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        if (label != null)
        {
            label.text = string.Format(UEGlobal.GetString(key), UEDataUtil.UnmarshalString(e.target_name), e.oldrank, e.newrank);
        }
    }
}
