/*
 * Flag-driven New point that marks DlgMain's _openMainButtons, the main menu _minionButton and tab
 * cell 3 of DlgMinionMain's tab grid, each only if that dialog is found.
 */
using UnityEngine;

public class UERedPointNewHorcrux : UERedPointNewBase
{
    public UERedPointNewHorcrux()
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
            AddBtn(mainMenuDlg._minionButton);
        }

        DlgMinionMain minionMainDlg = UEGlobal.GetUIMan().GetDialog<DlgMinionMain>();
        if (minionMainDlg != null)
        {
            AddBtn(minionMainDlg._gridViewTab.GetCell(3));
        }
    }
}
