/*
 * Shows a TimeLimit red point when the sacrifice manager's IsRemainingTimeWarning returns true,
 * unless IsLimited(58) holds. It marks the main opener, the menu league button and cell 3 of the
 * league dialog's tab grid.
 */
using UnityEngine;

public class UERedPointSacrifice : UERedPointBase
{
    public UERedPointSacrifice() : base()
    {
    }

    public override bool CanShow()
    {
        if (UEGlobal.IsLimited(58))
        {
            return false;
        }
        UESacrificeMan man = UEGlobal.GetSacrificeMan();
        if (man != null)
        {
            return man.IsRemainingTimeWarning();
        }
        return false;
    }

    protected override void SetRedPointBtns()
    {
        DlgMain mainDlg = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (mainDlg != null)
        {
            AddBtn(mainDlg._openMainButtons);
        }
        DlgMainMenu menuDlg = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (menuDlg != null)
        {
            AddBtn(menuDlg.ButtonLeague);
        }
        DlgLeagueMain leagueDlg = UEGlobal.GetUIMan().GetDialog<DlgLeagueMain>();
        if (leagueDlg != null)
        {
            AddBtn(leagueDlg._gridViewTab.GetCell(3));
        }

    }

    /// <summary>
    /// The menu league button is shared with other points; per UERedPointMan.SetBtns, the showing
    /// point with the larger RedPointType value decides its type.
    /// </summary>
    public override DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.TimeLimit;
    }
}
