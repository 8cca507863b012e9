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
        SkillBtns(m => m.GetActiveSkillTab()).ForEach(AddBtn);
    }

    /// <summary>
    /// The buttons a skill dot marks: the main screen's menu and skill buttons, and the tab of the
    /// skill page that tabOf picks.
    /// </summary>
    public static List<DlgButton> SkillBtns(Func<DlgSkillMain, DlgButton> tabOf)
    {
        List<DlgButton> btns = new List<DlgButton>();
        DlgMain main = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (main != null)
        {
            btns.Add(main._openMainButtons);
        }
        DlgMainMenu menu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (menu != null)
        {
            btns.Add(menu._skillButton);
        }
        DlgSkillMain skillMain = UEGlobal.GetUIMan().GetDialog<DlgSkillMain>();
        if (skillMain != null)
        {
            btns.Add(tabOf(skillMain));
        }
        return btns;
    }
}
