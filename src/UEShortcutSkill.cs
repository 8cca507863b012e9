using System;
using System.Collections.Generic;
using UnityEngine;

public class UEShortcutSkill : UEShortcutBase
{
    public void Execute(bool a0, bool a1)
    {
        throw new NotImplementedException();
    }

    public UESkill GetSkill()
    {
        throw new NotImplementedException();
    }

    public bool IsCurrentSkillDefault()
    {
        throw new NotImplementedException();
    }
}
