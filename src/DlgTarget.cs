using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgTarget: the members the code calls on it.
/// </summary>
public class DlgTarget : DlgPanel
{
    public object _hpBar;

    public bool ChangeTarget;

    public bool _breakValue;

    public void ShowSkillProgress(bool forward, float totalTime, float currentTime, string skillName)
    {
        throw new NotImplementedException();
    }

    public void HideSkillProgress()
    {
        throw new NotImplementedException();
    }

    public void InterruptSkill()
    {
        throw new NotImplementedException();
    }

    public void UpdateTargetNpc(long iTargetID)
    {
        throw new NotImplementedException();
    }
}
