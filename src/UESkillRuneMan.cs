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
        // starts with no skills; the server sends the learned ones after entering the world
        return true;
    }

    public void OnCmdBranchData(UEGSS2CBranchData a0)
    {
        throw new NotImplementedException();
    }

    public void Tick(uint a0)
    {
        // no timed work: the skills change only on the server's commands
    }

    public void UnlockSkills()
    {
        throw new NotImplementedException();
    }
}
