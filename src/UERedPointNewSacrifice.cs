/*
 * Flag-driven point shown as Red instead of New. It marks DlgMain's _openMainButtons, the main
 * menu ButtonLeague and tab cell 3 of DlgLeagueMain's tab grid, each only if that dialog is found.
 */
using UnityEngine;

public class UERedPointNewSacrifice : UERedPointNewBase
{
    public UERedPointNewSacrifice()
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
            AddBtn(leaguMainDlg._gridViewTab.GetCell(3));
        }
    }

    public override DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.Red;
    }
}
