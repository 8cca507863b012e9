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
    /// The main screen's menu and skill buttons and the skill page's tab.
    /// </summary>
    protected override void SetRedPointBtns()
    {
        DlgMain main = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (main != null)
        {
            AddBtn(main._openMainButtons);
        }
        DlgMainMenu menu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (menu != null)
        {
            AddBtn(menu._skillButton);
        }
        DlgSkillMain skillMain = UEGlobal.GetUIMan().GetDialog<DlgSkillMain>();
        if (skillMain != null)
        {
            AddBtn(skillMain.GetActiveSkillTab());
        }
    }
}
