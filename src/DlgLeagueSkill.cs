using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's league skills with their levels; an upgrade plays its effect on the skill's cell
/// (a child "EffectNode"), then the list is drawn again.
/// </summary>
public class DlgLeagueSkill : DlgPanel
{
    public DlgScrollView _skillList;
    public string _effectPath;

    public DlgButton GetLeagueWelfareBtn;

    private List<int> mSkillIds = new List<int>();

    public List<int> GetSkillIds()
    {
        return mSkillIds;
    }

    public override void OnShow()
    {
        base.OnShow();
        UpdateShow(true);
    }

    public void PlayUpgradeEffect(object skill_id)
    {
        int index = mSkillIds.IndexOf(Convert.ToInt32(skill_id));
        DlgGridCell cell = _skillList != null && index >= 0 ? _skillList.GetCell(index) : null;
        Transform node = cell != null ? cell.transform.Find("EffectNode") : null;
        if (node != null && !string.IsNullOrEmpty(_effectPath))
        {
            UEGlobal.AddUIEffect(_effectPath, node);
        }
    }

    /// <summary>Draws the skills again; toTop scrolls back to the first.</summary>
    public void UpdateShow(bool arg0)
    {
        UESkillLeagueMan man = UEGlobal.GetSkillLeagueMan();
        mSkillIds = man != null ? new List<int>(man.GetSkillLevels().Keys) : new List<int>();
        mSkillIds.Sort();
        if (_skillList != null)
        {
            _skillList.Init(mSkillIds.Count, OnCreateCell, null);
            _skillList.UpdateView();
            if (arg0)
            {
                _skillList.ScrollToTop();
            }
        }
    }

    private void OnCreateCell(DlgGridCell cell, int index)
    {
        UESkillLeagueMan man = UEGlobal.GetSkillLeagueMan();
        if (man == null || index < 0 || index >= mSkillIds.Count)
        {
            return;
        }
        UILabel label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        if (label != null)
        {
            label.text = mSkillIds[index] + " " + man.GetSkillLevel(mSkillIds[index]);
        }
    }
}
