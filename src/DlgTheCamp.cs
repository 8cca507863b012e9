using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The camp battle window: the PVE award of each level (can not take, can take, taken), as the camp manager keeps them.
/// </summary>
public class DlgTheCamp : DlgPanel
{
    // one take button a level
    public DlgButton[] _awardBtns;
    // shown once a level's award is taken
    public GameObject[] _awardTaken;

    public override void OnShow()
    {
        base.OnShow();
        UECampBattleMan man = UEGlobal.GetCampBattleMan();
        if (man != null)
        {
            foreach (KeyValuePair<int, UECampBattleMan.CAMP_PVE_AWARD_STATE> pair in man.Pve_Award_State)
            {
                ShowAwardState(pair.Key, pair.Value);
            }
        }
    }

    /// <summary>
    /// The award of level reward_level (1 up) changed state.
    /// </summary>
    public void SetAwardState(int reward_level, UECampBattleMan.CAMP_PVE_AWARD_STATE state)
    {
        ShowAwardState(reward_level - 1, state);
    }

    void ShowAwardState(int index, UECampBattleMan.CAMP_PVE_AWARD_STATE state)
    {
        if (_awardBtns != null && index >= 0 && index < _awardBtns.Length && _awardBtns[index] != null)
        {
            _awardBtns[index].Show(state == UECampBattleMan.CAMP_PVE_AWARD_STATE.CAN_GET);
        }
        if (_awardTaken != null && index >= 0 && index < _awardTaken.Length && _awardTaken[index] != null)
        {
            _awardTaken[index].SetActive(state == UECampBattleMan.CAMP_PVE_AWARD_STATE.GETTEN);
        }
    }
}
