/*
 * Red-type point driven by the common cultivate check for storage type HORCRUX1. It marks the same
 * chain as the HORCRUX point: DlgMain's _openMainButtons, the main menu _minionButton and
 * DlgMinionMain's horcrux tab.
 */
using UnityEngine;

public class UERedPointCommonCultivateHorcrux1 : UERedPointBase
{
    public UERedPointCommonCultivateHorcrux1()
    {

    }

    public override bool CanShow()
    {
        return UECommonCultivateUtil.GetCultivateCanShowRed(UECommonCultivateDef.CultivateStorageType.HORCRUX1);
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
            AddBtn(minionMainDlg.GetHorcruxTab());
        }
    }
}
