/*
 * Red-type point driven by the common cultivate check for storage type FLASH. It marks DlgMain's
 * _openMainButtons, the main menu ButtonSkin and the flash tab of DlgSkinMain. It also marks the
 * common cultivate tab of DlgFlashSecondTitle, each only if that dialog is found.
 */
using UnityEngine;

public class UERedPointCommonCultivateFlash : UERedPointBase
{
    public UERedPointCommonCultivateFlash()
    {

    }

    public override bool CanShow()
    {
        return UECommonCultivateUtil.GetCultivateCanShowRed(UECommonCultivateDef.CultivateStorageType.FLASH);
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
            AddBtn(mainMenuDlg.ButtonSkin);
        }

        DlgSkinMain skinMainDlg = UEGlobal.GetUIMan().GetDialog<DlgSkinMain>();
        if (skinMainDlg != null)
        {
            AddBtn(skinMainDlg.GetFlashTab());
        }

        //add title
        DlgFlashSecondTitle dlg = UEGlobal.GetUIMan().GetDialog<DlgFlashSecondTitle>();
        if (dlg != null)
        {
            AddBtn(dlg.GetFlashCommonCultivateTab());
        }
    }
}
