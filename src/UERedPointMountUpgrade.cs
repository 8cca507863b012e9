/*
 * Shows a red point when the mount limit from the level table is not in force and the host can
 * upgrade at least one mount in the mount data list. Which buttons it marks depends on player
 * level against MountRedPointLvLimit.
 */
using UnityEngine;
using System.Collections.Generic;

public class UERedPointMountUpgrade : UERedPointBase
{
    public UERedPointMountUpgrade() : base()
    {
    }

    public override bool CanShow()
    {
        // Both the host player and the host user must exist, otherwise the answer is false.
        if (UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostUser() != null)
        {
            List<UIDataRedPointLevel> list = UIDataUtil.GetLstRedPointLevel();
            int curPlayerLevel = UEGlobal.GetHostPlayerLevel();
            if (list != null && list.Count > 0 && UEGlobal.IsLimited(list[0].mount_limit))
            {
                return false;
            }
            UEHostMount hostMount = UEGlobal.GetHostUser().HostMount;
            List<UIDataMount> mounts = UIDataUtil.GetLstMount();
            // Stops at the first mount for which CanMountBeUpgraded is true; an empty list yields
            // false.
            for (int i = 0; i < mounts.Count; ++i)
            {
                int tid = (int)mounts[i].tid;
                if (hostMount.CanMountBeUpgraded(tid))
                {
                    return true;
                }
            }
        }
        return false;
    }

    protected override void SetRedPointBtns()
    {
        // Without the client special config no buttons are added at all.
        UEClientSpecialConf clientSpecial = UEGlobal.GetClientSpecialConf();
        if (clientSpecial == null)
        {
            return;
        }
        int curPlayerLevel = UEGlobal.GetHostPlayerLevel();

        // Below the limit the menu minion button is marked as well; at or above it only the tab
        // cell is. With a limit of 30, level 29 marks both and level 30 marks only the tab.
        if (curPlayerLevel < clientSpecial.MountRedPointLvLimit)
        {
            DlgMainMenu menuDlg = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
            if (menuDlg != null)
            {
                AddBtn(menuDlg._minionButton);
            }
            DlgMinionMain minionMain = UEGlobal.GetUIMan().GetDialog<DlgMinionMain>();
            if (minionMain != null)
            {
                AddBtn(minionMain._gridViewTab.GetCell(1));
            }
        }
        else
        {
            DlgMinionMain minionMain = UEGlobal.GetUIMan().GetDialog<DlgMinionMain>();
            if (minionMain != null)
            {
                AddBtn(minionMain._gridViewTab.GetCell(1));
            }
        }
    }
}
