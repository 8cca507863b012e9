using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The blood tab of the skill page: the blood skill panel and the perfusion page, shown and
/// hidden with it.
/// </summary>
public class DlgSkillPerfusionTab : DlgPanel
{
    public override void OnShow()
    {
        base.OnShow();
        UEGlobal.GetUIMan().OpenDialog<DlgSkillBlood>(false);
        UEGlobal.GetUIMan().OpenDialog<DlgSkillPerfusion>(false);
    }

    public override void OnHide()
    {
        base.OnHide();
        UEGlobal.GetUIMan().HideDialog<DlgSkillBlood>();
        UEGlobal.GetUIMan().HideDialog<DlgSkillPerfusion>();
    }

    public override void OnClose()
    {
        base.OnClose();
        UEGlobal.GetUIMan().CloseDialog<DlgSkillBlood>();
        UEGlobal.GetUIMan().CloseDialog<DlgSkillPerfusion>();
    }
}
