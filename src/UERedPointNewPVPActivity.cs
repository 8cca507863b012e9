/*
 * Flag-driven New point that, once ShowRedPoint(true) has been called, marks DlgMain's
 * _openMainButtons and the main menu ButtonPVP.
 */
using UnityEngine;

public class UERedPointNewPVPActivity : UERedPointNewBase
{
    public UERedPointNewPVPActivity()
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
            AddBtn(mainMenuDlg.ButtonPVP);
        }
    }
}
