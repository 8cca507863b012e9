using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgSkillBlood: the members the code calls on it.
/// </summary>
public class DlgSkillBlood : DlgPanel
{
    public void PlayUpgradeEffect(object skill_id)
    {
        throw new NotImplementedException();
    }

    public void UpdateShow()
    {
        throw new NotImplementedException();
    }
}
