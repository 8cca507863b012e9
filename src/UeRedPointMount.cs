/*
 * Decides whether the mount red-point marker shows, and on which buttons. CanShow fails when there
 * is no host player or user, or when the mount limit is hit; otherwise it succeeds as soon as any
 * mount can be upgraded, unlocked or time-activated. SetRedPointBtns adds one button from each of
 * three dialogs, skipping any dialog not open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UeRedPointMount : UERedPointBase
{
    public override bool CanShow()
    {
        List<UIDataRedPointLevel> list = UIDataUtil.GetLstRedPointLevel();
        UEHostUser user = UEGlobal.GetHostUser();
        // Only list[0] is checked for the limit; a null or empty list skips that check rather than
        // hiding the marker.
        if (UEGlobal.GetHostPlayer() == null || user == null || (list != null && list.Count > 0 && UEGlobal.IsLimited(list[0].mount_limit)))
        {
            return false;
        }
        // a mount to raise, unlock or activate for a time
        List<int> ids = user.HostMount.GetAllMountIDs();
        for (int i = 0; i < ids.Count; i++)
        {
            if (user.HostMount.CanMountBeUpgraded(ids[i]) || user.HostMount.CanMountUnlock(ids[i]) || user.HostMount.CanMountBeTimeActive(ids[i]))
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
            AddBtn(minion.GetMountTab());
        }
    }
}
