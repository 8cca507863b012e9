using System;
using System.Collections.Generic;
using UnityEngine;

public class UESkillPassive
{
    CHARACTER_CLASS_CONFIG.PASSIVE_SKILL mConfig;

    public UESkillPassive(CHARACTER_CLASS_CONFIG.PASSIVE_SKILL config)
    {
        mConfig = config;
    }

    public bool CanUnlockOrUpgrade()
    {
        throw new NotImplementedException();
    }

    public void GetDesc(out string a0, out string a1, out string a2, out string a3, out string a4, out string a5, out bool a6, out string a7)
    {
        throw new NotImplementedException();
    }

    public int GetMaxLevelLimit()
    {
        throw new NotImplementedException();
    }

    public int GetNeedPreSkillLevel()
    {
        throw new NotImplementedException();
    }

    public int GetPreSkillLevel()
    {
        throw new NotImplementedException();
    }

    public int GetSkillID()
    {
        throw new NotImplementedException();
    }

    public int GetSkillLevel()
    {
        throw new NotImplementedException();
    }

    public int GetUnlockLevel()
    {
        throw new NotImplementedException();
    }

    public int GetUpgradeCostLeagueContribute()
    {
        throw new NotImplementedException();
    }

    public long GetUpgradeCostMoney()
    {
        throw new NotImplementedException();
    }

    public bool IsInHerentSkills()
    {
        throw new NotImplementedException();
    }

    public bool IsLocked()
    {
        throw new NotImplementedException();
    }

    public void SetSkillLevel(int a0)
    {
        throw new NotImplementedException();
    }
}
