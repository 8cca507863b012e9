/*
 * Red-type point driven by the common cultivate check for storage type HORCRUX. It marks DlgMain's
 * _openMainButtons, the main menu _minionButton and the horcrux tab of DlgMinionMain. Each button
 * is added only if its dialog is found.
 */
using UnityEngine;

public class UERedPointCommonCultivateHorcrux : UERedPointBase
{
    public UERedPointCommonCultivateHorcrux()
    {

    }

    public override bool CanShow()
    {
        return UECommonCultivateUtil.GetCultivateCanShowRed(UECommonCultivateDef.CultivateStorageType.HORCRUX);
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
