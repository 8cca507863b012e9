using System;
using System.Collections.Generic;

/// <summary>
/// Chaos war sign-up (the team platform rules of the base class, checked by the dungeon), its kill notices, the day's
/// common award counts per instance and the saved arena value of the scene variables.
/// </summary>
public class UEChaorsWarMan : UETeamPlatformBaseMan
{
    private Dictionary<uint, int> mTodayCommonAward = new Dictionary<uint, int>();

    /// <summary>The last chaos war result, shown once the result delay has passed.</summary>
    public UEGSS2CChaosWarResult gsChaosWar;
    /// <summary>Whether the result is waiting for its delay.</summary>
    public bool startResultDelay;
    /// <summary>Last scene variable value of the chaos war map (the safe arena).</summary>
    public int SaveArean { get; private set; }

    private uint mResultDelayTime;

    public UEChaorsWarMan()
        : base(PlatformType.CHAORS_WAR_INSTANCE)
    {
    }

    public DYNAMIC_INSTANCE_CONFIG GetChaorsWarInstanceConfig(uint instanceId)
    {
        return UEDataUtil.GetDungeonConfig(instanceId);
    }

    /// <summary>State of the host's sign-up to the chaos war; UnRegister when there is none.</summary>
    public TeamPlatform_STATE GetChaorsWarState()
    {
        for (int i = 0; i < RegisterInfoList.Count; i++)
        {
            if (RegisterInfoList[i].state != TeamPlatform_STATE.UnRegister)
            {
                return RegisterInfoList[i].state;
            }
        }
        return TeamPlatform_STATE.UnRegister;
    }

    /// <summary>Awards of the day already taken in that instance (item_remain_num1 of the result).</summary>
    public int GetTodayCommonAward(uint instanceId)
    {
        int num;
        return mTodayCommonAward.TryGetValue(instanceId, out num) ? num : 0;
    }

    public void SetTodayCommonAward(uint instanceId, int num)
    {
        mTodayCommonAward[instanceId] = num;
    }

    public void SetSaveArean(int value)
    {
        SaveArean = value;
    }

    /// <summary>The chaos war instance's own sign-up check (tickets, instance, level, counts).</summary>
    public override bool CheckCanRegister(uint instanceId)
    {
        UEDungeon dungeon = UEGlobal.GetDungeon();
        return dungeon != null && dungeon.CheckRegister(instanceId, true, true) == UEDungeon.DUNGEON_REGISTE_RESULT.REGISTE_OK;
    }

    /// <summary>The sign-up (base), then the chaos war page shows Join or Cancel by it.</summary>
    public override void RegisterRe(GNET.PlatformRegister_Re p)
    {
        base.RegisterRe(p);
        RefreshRegisterState();
    }

    public override void RegisterCancelRe(GNET.PlatformCancel_Re re)
    {
        base.RegisterCancelRe(re);
        RefreshRegisterState();
    }

    private void RefreshRegisterState()
    {
        DlgChaosBattle dialog = UEGlobal.GetUIMan().GetDialog<DlgChaosBattle>();
        if (dialog != null)
        {
            dialog.RefreshRegisterState();
        }
    }

    /// <summary>Kill notices and match timeouts (base), then the stored result once durationTime has passed.</summary>
    public override void Tick(uint delTime)
    {
        base.Tick(delTime);
        if (!startResultDelay)
        {
            mResultDelayTime = 0;
            return;
        }
        mResultDelayTime += delTime;
        if (mResultDelayTime < durationTime)
        {
            return;
        }
        startResultDelay = false;
        mResultDelayTime = 0;
        if (gsChaosWar != null)
        {
            DlgChaosBattleResult dlg = UEGlobal.GetUIMan().OpenDialog<DlgChaosBattleResult>();
            if (dlg != null)
            {
                dlg.Init(gsChaosWar);
            }
        }
    }
}
