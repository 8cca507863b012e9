using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgSkillActive: the members the code calls on it.
/// </summary>
public class DlgSkillActive : DlgPanel
{
    public void UpdateShow()
    {
        throw new NotImplementedException();
    }

    public void PlayActiveRuneTween()
    {
        throw new NotImplementedException();
    }

    public void SelectCurBranch()
    {
        throw new NotImplementedException();
    }

    public void PlayUpgradeEffect(object skill_id)
    {
        throw new NotImplementedException();
    }
}
