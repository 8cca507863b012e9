using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The servants' main page: the summon slots (a summoned servant's details open on a click), the
/// experience stones and the skills of the summoned servants.
/// </summary>
public class DlgServantMain : DlgPanel
{
    public DlgButton ExpStoneBtn;
    public DlgButton SkillBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (ExpStoneBtn != null)
        {
            ExpStoneBtn.SetOnClickCallback(ExpStoneBtnOnClick);
        }
        if (SkillBtn != null)
        {
            SkillBtn.SetOnClickCallback(SkillBtnOnClick);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        UpdateView();
    }

    /// <summary>
    /// Shows the summon slots again.
    /// </summary>
    public void UpdateView()
    {
        DlgServantSummonSlot summonSlot = GetDialog<DlgServantSummonSlot>();
        if (summonSlot != null)
        {
            summonSlot.Show();
            // a click on a slot opens its servant's info: the slots are drawn with none selected
            summonSlot.ServantFightView.UnSelectCell();
            summonSlot.UpdateView();
        }
    }

    void ExpStoneBtnOnClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgServantExpStone>(false);
    }

    void SkillBtnOnClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgServantSkill>(false);
    }
}
