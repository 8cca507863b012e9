/*
 * Flag-driven New point that marks DlgMain's _openMainButtons, the main menu _welfareButton and
 * the WELFARE tab of DlgChargeMain, each only if that dialog is found.
 */
using UnityEngine;

public class UERedPointNewWelfare : UERedPointNewBase
{
    public UERedPointNewWelfare()
    {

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
            AddBtn(mainMenuDlg._welfareButton);
        }

        DlgChargeMain chargeMainDlg = UEGlobal.GetUIMan().GetDialog<DlgChargeMain>();
        if (chargeMainDlg != null)
        {
            AddBtn(chargeMainDlg.GetCell(DlgChargeMain.ChargeTab.WELFARE));
        }
    }
}
