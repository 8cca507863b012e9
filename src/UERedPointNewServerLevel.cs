/*
 * Flag-driven New point that marks DlgMain's _openMainButtons, the main menu ButtonRanks and tab
 * cell 1 of DlgRanksMain, each only if that dialog is found.
 */
using UnityEngine;

public class UERedPointNewServerLevel : UERedPointNewBase
{
    public UERedPointNewServerLevel()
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
            AddBtn(mainMenuDlg.ButtonRanks);
        }

        DlgRanksMain ranksMainDlg = UEGlobal.GetUIMan().GetDialog<DlgRanksMain>();
        if (ranksMainDlg != null)
        {
            AddBtn(ranksMainDlg.TabView.GetCell(1));
        }
    }
}
