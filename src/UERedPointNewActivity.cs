/*
 * New-type point shown only after ShowRedPoint(true). It marks DlgMain's _openMainButtons and the
 * main menu _activeButton.
 */
using UnityEngine;

public class UERedPointNewActivity : UERedPointNewBase
{
    public UERedPointNewActivity()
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
            AddBtn(mainMenuDlg._activeButton);
        }
    }
}
