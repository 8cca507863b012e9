/*
 * Decides whether the wing dot shows and which buttons carry it. CanShow hides it without a host
 * player or host user, or when the first red-point level row's wing_limit is limited. Otherwise it
 * shows the dot if any wing can be upgraded or broken, unlocked, or activated for a time.
 * SetRedPointBtns adds the main screen button, the menu's minion button and the minion window's
 * wing tab, each only if its dialog exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UERedPointWing : UERedPointBase
{
    public override bool CanShow()
    {
        List<UIDataRedPointLevel> list = UIDataUtil.GetLstRedPointLevel();
        UEHostUser user = UEGlobal.GetHostUser();
        // A null or empty level list skips the limit check instead of hiding the dot.
        if (UEGlobal.GetHostPlayer() == null || user == null || (list != null && list.Count > 0 && UEGlobal.IsLimited(list[0].wing_limit)))
        {
            return false;
        }
        // a wing to raise, break, unlock or activate for a time
        List<int> ids = user.HostWing.GetAllWingID();
        for (int i = 0; i < ids.Count; i++)
        {
            // Ids come back as int and are cast to uint for the HostWing checks.
            uint id = (uint)ids[i];
            if (user.HostWing.CanWingUpgradeOrBreak(id) || user.HostWing.CanWingUnlock(id) || user.HostWing.CanWingBeTimeActive(id))
            {
                return true;
            }
        }
        return false;
    }

    protected override void SetRedPointBtns()
    {
        DlgMain main = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (main != null)
        {
            AddBtn(main._openMainButtons);
        }
        DlgMainMenu menu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (menu != null)
        {
            AddBtn(menu._minionButton);
        }
        DlgMinionMain minion = UEGlobal.GetUIMan().GetDialog<DlgMinionMain>();
        if (minion != null)
        {
            AddBtn(minion.GetWingTab());
        }
    }
}
