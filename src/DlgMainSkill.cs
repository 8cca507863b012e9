using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMainSkill: the members the code calls on it.
/// </summary>
public class DlgMainSkill : DlgChild
{
    public void Unfold(bool arg0)
    {
        throw new NotImplementedException();
    }

    public void UpdateSkillBtnState(bool arg0)
    {
        throw new NotImplementedException();
    }
}
