using System;
using System.Collections.Generic;
using UnityEngine;

public class UESkillBloodMan
{
    public bool Init()
    {
        // starts with no skills; the server sends the learned ones after entering the world
        return true;
    }

    public void InitSkillMap(UEGSS2CHostSkillData.SkillData[] a0)
    {
        throw new NotImplementedException();
    }

    public void InitSpareSkill(int a0)
    {
        throw new NotImplementedException();
    }

    public void LearnSkillRe(int a0, int a1)
    {
        throw new NotImplementedException();
    }

    public void Tick(uint a0)
    {
        // no timed work: the skills change only on the server's commands
    }
}
