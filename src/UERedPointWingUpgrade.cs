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

    protected override void SetRedPointBtns()
    {
        // the sub-tab under each top tab (only the selected top tab's sub-tabs exist)
        DlgWingMain wingMain = UEGlobal.GetUIMan().GetDialog<DlgWingMain>();
        if (wingMain != null)
        {
            for (int i = 0; i < (int)DlgWingMain.FirstLevelTab.Count; i++)
            {
                AddBtn(wingMain.GetSecondLevelTabByIndex(i, (int)DlgWingMain.WingTab.WingTrain));
            }
        }
    }
}
