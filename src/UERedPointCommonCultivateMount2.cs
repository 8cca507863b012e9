/*
 * Red-type point driven by the common cultivate check for storage type MOUNT2. It marks the same
 * buttons as the MOUNT point: DlgMain's _openMainButtons, the main menu _minionButton and
 * DlgMinionMain's mount tab.
 */
using UnityEngine;

public class UERedPointCommonCultivateMount2 : UERedPointBase
{
    public UERedPointCommonCultivateMount2()
    {

    }

    public override bool CanShow()
    {
        return UECommonCultivateUtil.GetCultivateCanShowRed(UECommonCultivateDef.CultivateStorageType.MOUNT2);
    }

    protected override void SetRedPointBtns()
    {
        DlgMain mainDlg = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (mainDlg != null)
        {
            AddBtn(mainDlg._openMainButtons);
        }

        DlgMainMenu mainMenuDlg = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (mainMenuDlg != null)
        {
            AddBtn(mainMenuDlg._minionButton);
        }

        DlgMinionMain minionMainDlg = UEGlobal.GetUIMan().GetDialog<DlgMinionMain>();
        if (minionMainDlg != null)
        {
            AddBtn(minionMainDlg.GetMountTab());
        }
    }
}
