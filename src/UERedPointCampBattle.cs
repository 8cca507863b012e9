/*
 * Yellow red point that marks the active CAMP_BATTLE activity buttons whenever any camp PvE award
 * entry is CAN_GET. It stays hidden when UEGlobal.IsLimited returns true for camp_limit in the
 * first table row.
 */
using UnityEngine;
using System.Collections.Generic;

public class UERedPointCampBattle : UERedPointBase
{
    UECampBattleMan mCampBattleMan;

    public UERedPointCampBattle()
    {
    }

    public override bool CanShow()
    {
        List<UIDataRedPointLevel> lst = UIDataUtil.GetLstRedPointLevel();
        int Lv = UEGlobal.GetHostPlayerLevel();
        if (lst != null && lst.Count > 0 && UEGlobal.IsLimited(lst[0].camp_limit))
        {
            return false;
        }

        // The manager is cached after the first non-null fetch; while the fetch returns null it is
        // retried on every call.
        if (mCampBattleMan == null)
            mCampBattleMan = UEGlobal.GetCampBattleMan();

        if (mCampBattleMan != null && mCampBattleMan.Pve_Award_State != null)
        {
            // Returns at the first CAN_GET value; an empty dictionary or no such value falls
            // through to false.
            Dictionary<int, UECampBattleMan.CAMP_PVE_AWARD_STATE>.Enumerator iter = mCampBattleMan.Pve_Award_State.GetEnumerator();
            while(iter.MoveNext())
            {
                if (iter.Current.Value == UECampBattleMan.CAMP_PVE_AWARD_STATE.CAN_GET)
                {
                    return true;
                }
            }
        }
        return false;
    }

    protected override void SetRedPointBtns()
    {
        UEActivityMan actMan = UEGlobal.GetActivityMan();
        if (actMan != null)
        {
            List<DlgButton> pointBtns = actMan.GetActiveRedPoint(ACTIVITY_TYPE.CAMP_BATTLE);
            for (int i = 0; i < pointBtns.Count; ++i)
            {
                AddBtn(pointBtns[i]);
            }
        }
    }

    public override DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.Yellow;
    }
}
