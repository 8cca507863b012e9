/*
 * Shows a red point when the host mount's isAnyMountEquipCanUpgrade returns true for all display
 * types. It marks the main opener, the menu minion button and cell 1 of the minion dialog's tab
 * grid.
 */
using UnityEngine;

public class UERedPointMountEquipUpgrade : UERedPointBase
{
    public UERedPointMountEquipUpgrade() : base()
    {
    }

    public override bool CanShow()
    {
        UEHostMount man = UEGlobal.GetHostMount();
        if (man != null)
        {
            return man.isAnyMountEquipCanUpgrade(MountDisPlayType.All);
        }
        // With no host mount the point counts as showable.
        return true;
    }

    protected override void SetRedPointBtns()
    {
        DlgMain mainDlg = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (mainDlg != null)
        {
            AddBtn(mainDlg._openMainButtons);
        }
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
}
