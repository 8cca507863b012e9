/*
 * Shows the summoned servants by position, followed by the skills built from them. OnInit fills a
 * five-cell position grid in which positions past SummonLocationNum are locked. It then asks the
 * host servant for the summoned skill list and sizes the scroll view to it, using zero cells when
 * there is no host servant.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class DlgServantSkill : DlgPanel
{
    /// <summary>
    /// 每个守护方位
    /// </summary>
    public DlgGridView EachPorpView;

    public DlgScrollView ServantSkillView;

    private List<UEHostServant.SERVANT_SKILL> mServantSkills;

    public override void OnInit()
    {
        base.OnInit();

        EachPorpView.Init(5, OnCreatePropertyCell);
        EachPorpView.UpdateView(-1);

        mServantSkills = UEGlobal.GetHostServant() != null ? UEGlobal.GetHostServant().BuildSummonedSkillList() : null;

        if (mServantSkills != null)
        {
            ServantSkillView.Init(mServantSkills.Count, OnCreateServantSkillCell);
        }
        else
        {
            ServantSkillView.Init(0, null);
        }

        ServantSkillView.UpdateView();
    }

    void OnCreateServantSkillCell(DlgGridCell cell, int index)
    {
        DlgServantSkillCell servantSkillCell = cell as DlgServantSkillCell;

        if (servantSkillCell != null)
        {
            // mServantSkills is non-null whenever this callback is registered. Without a list, the
            // view gets zero cells and a null callback instead.
            servantSkillCell.InitSkill(mServantSkills[index]);
        }
    }

    void OnCreatePropertyCell(DlgGridCell cell, int index)
    {
        DlgServantCell servantCell = cell as DlgServantCell;

        if (servantCell != null && UEGlobal.GetHostServant() != null)
        {
            if (index < UEGlobal.GetHostServant().SummonLocationNum)
            {
                UEHostServant.ServantItem item = UEGlobal.GetHostServant().GetSummonServant(index);
                servantCell.Init(item, false);
            }
            else
            {
                servantCell.Init(null, true);
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        mServantSkills = null;
    }
}
