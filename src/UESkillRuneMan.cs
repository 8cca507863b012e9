using System;
using System.Collections.Generic;
using UnityEngine;

public class UESkillRuneMan : UESkillRune.UESkillRuneMan
{
    public int GetDefaultSkillID(int a0, int a1)
    {
        throw new NotImplementedException();
    }

    public bool Init()
    {
        throw new NotImplementedException();
    }

    public void OnCmdBranchData(UEGSS2CBranchData a0)
    {
        throw new NotImplementedException();
    }

    public void Tick(uint a0)
    {
        throw new NotImplementedException();
    }

    public void UnlockSkills()
    {
        throw new NotImplementedException();
    }
}
