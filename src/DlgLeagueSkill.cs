using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The league skill panel: the league contribution the host can spend, the host's league skills
/// with their levels (the chosen one learned a level further by the learn button), the level of
/// the skill last raised, and the button of the day's league welfare (enabled while it can be taken).
/// </summary>
public class DlgLeagueSkill : DlgPanel
{
    public DlgButton GetLeagueWelfareBtn;
    public UILabel ContributeLabel;
    public UILabel LastSkillLabel;
    public string EffectPath;
    public DlgScrollView _skillList;
    public DlgButton _learnBtn;

    private int mLastSkillId;
    private int mSelectedId;
    private List<int> mSkillIds = new List<int>();

    public override void OnInit()
    {
        base.OnInit();
        if (GetLeagueWelfareBtn != null)
        {
            GetLeagueWelfareBtn.SetOnClickCallback(() => UEGlobal.GetUIMan().OpenDialog<DlgLeagueWelfare>(false));
        }
        if (_learnBtn != null)
        {
            // the learn answer (HostLearnSkill) redraws the page
            _learnBtn.SetOnClickCallback(() => { if (mSelectedId > 0) UEC2SCmd.CmdLearnSkill(mSelectedId, false); });
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        UpdateShow(true);
    }

    public void PlayUpgradeEffect(object skill_id)
    {
        mLastSkillId = skill_id != null ? Convert.ToInt32(skill_id) : 0;
        if (!string.IsNullOrEmpty(EffectPath))
        {
            UEGlobal.AddUIEffect(EffectPath, transform);
        }
    }

    /// <summary>
    /// Shows the figures again; with resetSelect the last raised skill is forgotten.
    /// </summary>
    public void UpdateShow(bool resetSelect)
    {
        if (resetSelect)
        {
            mLastSkillId = 0;
        }
        UESkillLeagueMan leagueMan = UEGlobal.GetSkillLeagueMan();
        if (ContributeLabel != null)
        {
            ContributeLabel.text = UEGlobal.GetHostUsingContribute().ToString();
        }
        if (LastSkillLabel != null)
        {
            string desc, compare, name, level, nextDesc, nextCompare, icon;
            bool hasNext;
            UESkill.GetDesc(mLastSkillId, leagueMan != null ? leagueMan.GetSkillLevel(mLastSkillId) : 0, out desc, out compare, out name, out level, out nextDesc, out nextCompare, out hasNext, out icon);
            LastSkillLabel.text = mLastSkillId > 0 ? name + " " + level : string.Empty;
        }
        if (GetLeagueWelfareBtn != null && leagueMan != null)
        {
            GetLeagueWelfareBtn.SetEnable(leagueMan.CanGetLeagueAward(), true);
        }
        mSkillIds = leagueMan != null ? leagueMan.GetSkillIDs() : new List<int>();
        if (_skillList != null)
        {
            _skillList.Init(mSkillIds.Count, OnCreateSkillCell, (cell, index) => mSelectedId = mSkillIds[index]);
            _skillList.UpdateView(mSkillIds.IndexOf(mSelectedId));
        }
    }

    private void OnCreateSkillCell(DlgGridCell cell, int index)
    {
        UILabel label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        if (label != null)
        {
            int skillId = mSkillIds[index];
            string desc, compare, name, level, nextDesc, nextCompare, icon;
            bool hasNext;
            UESkill.GetDesc(skillId, UEGlobal.GetSkillLeagueMan().GetSkillLevel(skillId), out desc, out compare, out name, out level, out nextDesc, out nextCompare, out hasNext, out icon);
            label.text = name + " " + level;
        }
    }
}
