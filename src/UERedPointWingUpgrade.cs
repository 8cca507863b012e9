using System;
using System.Collections.Generic;
using UnityEngine;

public class UERedPointWingUpgrade : UERedPointBase
{
    public override bool CanShow()
    {
        List<UIDataRedPointLevel> list = UIDataUtil.GetLstRedPointLevel();
        UEHostUser user = UEGlobal.GetHostUser();
        if (UEGlobal.GetHostPlayer() == null || user == null || (list != null && list.Count > 0 && UEGlobal.IsLimited(list[0].wing_limit)))
        {
            return false;
        }
        // an unlocked wing whose upgrade or break the host can pay
        List<UEHostWing.WingInfo.UnLock> unlocked = user.HostWing.mInfo.lstUnlock;
        for (int i = 0; i < unlocked.Count; i++)
        {
            if (user.HostWing.CanWingUpgradeOrBreak((uint)unlocked[i].id))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// No button carries this dot until its rule (CanShow) is written, so the refresh never asks
    /// for it.
    /// </summary>
    protected override void SetRedPointBtns()
    {
    }
}
