using System;
using System.Collections.Generic;
using UnityEngine;

public class UESkillBloodMan
{
    public bool Init()
    {
        throw new NotImplementedException();
    }

    public void InitSkillMap(int a0)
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
        throw new NotImplementedException();
    }
}
