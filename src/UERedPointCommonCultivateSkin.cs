/*
 * Red-type point driven by the common cultivate check for storage type SKIN. It marks DlgMain's
 * _openMainButtons, the main menu ButtonSkin and the skin tab of DlgSkinMain. It also marks the
 * common cultivate tab of DlgSkinSecondTitle, each only if that dialog is found.
 */
using UnityEngine;

public class UERedPointCommonCultivateSkin : UERedPointBase
{
    public UERedPointCommonCultivateSkin()
    {

    }

    public override bool CanShow()
    {
        return UECommonCultivateUtil.GetCultivateCanShowRed(UECommonCultivateDef.CultivateStorageType.SKIN);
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
            AddBtn(skinMainDlg.GetSkinTab());
        }

        //add title
        DlgSkinSecondTitle dlg = UEGlobal.GetUIMan().GetDialog<DlgSkinSecondTitle>();
        if (dlg != null)
        {
            AddBtn(dlg.GetSkinCommonCultivateTab());
        }
    }
}
