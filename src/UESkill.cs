using System;
using System.Collections.Generic;
using UnityEngine;

public class UESkill
{
    public static UESkill CreateSkill(int a0)
    {
        throw new NotImplementedException();
    }

    public string GetActName(int a0)
    {
        throw new NotImplementedException();
    }

    public int GetBaseLevel()
    {
        throw new NotImplementedException();
    }

    public static void GetDesc(int a0, int a1, out string a2, out string a3, out string a4, out string a5, out string a6, out string a7, out bool a8, out string a9, bool a10 = false)
    {
        throw new NotImplementedException();
    }

    public void GetDesc(out string a0, out string a1, out string a2, out string a3, out string a4, out string a5, out bool a6, out string a7)
    {
        throw new NotImplementedException();
    }

    public static SkillExpTypes.SKILL_ESSENCE GetEssence(int a0 = 0)
    {
        throw new NotImplementedException();
    }

    public static void GetIconName(uint a0 = 0)
    {
        throw new NotImplementedException();
    }

    public SkillExpTypes.SKILL_PROCESS GetProcessByIndex(int a0)
    {
        throw new NotImplementedException();
    }

    public void GetSkillID()
    {
        throw new NotImplementedException();
    }

    public bool InPositiveClass()
    {
        throw new NotImplementedException();
    }

    public bool ReadyToCast()
    {
        throw new NotImplementedException();
    }

    public void SetBaseLevel(byte a0)
    {
        throw new NotImplementedException();
    }
}
