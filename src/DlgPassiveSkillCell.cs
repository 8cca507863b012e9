using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgPassiveSkillCell: the members the code calls on it.
/// </summary>
public class DlgPassiveSkillCell : DlgGridCell
{
    public UESkillPassive SkillData;

    public void Init(UESkillPassive skill)
    {
        throw new NotImplementedException();
    }
}
