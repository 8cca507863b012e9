/*
 * Flag-driven New point that marks DlgMain's _openMainButtons and the main menu ButtonLeague. It
 * also marks tab cell 1 in both DlgLeagueMain and DlgLeagueMemberMain, adding each button only if
 * its dialog is found.
 */
using UnityEngine;

public class UERedPointNewLeagueApply : UERedPointNewBase
{
    public UERedPointNewLeagueApply()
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
            AddBtn(mainMenuDlg.ButtonLeague);
        }

        DlgLeagueMain leaguMainDlg = UEGlobal.GetUIMan().GetDialog<DlgLeagueMain>();
        if (leaguMainDlg != null)
        {
            AddBtn(leaguMainDlg._gridViewTab.GetCell(1));
        }

        DlgLeagueMemberMain memberDlg = UEGlobal.GetUIMan().GetDialog<DlgLeagueMemberMain>();
        if (memberDlg != null)
        {
            AddBtn(memberDlg._gridViewTab.GetCell(1));
        }
    }
}
