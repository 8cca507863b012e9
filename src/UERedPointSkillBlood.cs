using System;
using System.Collections.Generic;
using UnityEngine;

public class UERedPointSkillBlood : UERedPointBase
{
    public override bool CanShow()
    {
        List<UIDataRedPointLevel> list = UIDataUtil.GetLstRedPointLevel();
        if (UEGlobal.GetHostPlayer() == null || (list != null && list.Count > 0 && UEGlobal.IsLimited(list[0].passive_skill_limit)))
        {
            return false;
        }
        // blood skill points left to spend
        UESkillBloodMan bloodMan = UEGlobal.GetSkillBloodMan();
        return bloodMan != null && bloodMan.SpareSkill > 0;
    }

    /// <summary>
    /// The main screen's menu and skill buttons and the skill page's tab.
    /// </summary>
    protected override void SetRedPointBtns()
    {
        UERedPointSkillRune.SkillBtns(m => m.GetBloodSkillTab()).ForEach(AddBtn);
    }
}
