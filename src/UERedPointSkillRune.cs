using System;
using System.Collections.Generic;
using UnityEngine;

public class UERedPointSkillRune : UERedPointBase
{
    public override bool CanShow()
    {
        List<UIDataRedPointLevel> list = UIDataUtil.GetLstRedPointLevel();
        if (UEGlobal.GetHostPlayer() == null || (list != null && list.Count > 0 && UEGlobal.IsLimited(list[0].skill_limit)))
        {
            return false;
        }
        // a skill the host's level unlocked and the host has not learned
        UESkillRuneMan runeMan = UEGlobal.GetSkillRuneMan();
        return runeMan != null && runeMan.HasUnlearnedSkill();
    }

    /// <summary>
    /// No button carries this dot until its rule (CanShow) is written, so the refresh never asks
    /// for it.
    /// </summary>
    protected override void SetRedPointBtns()
    {
    }
}
