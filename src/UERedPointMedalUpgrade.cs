/*
 * Shows a red point when the military title manager's HaveCanUpgradeMedal returns true, and false
 * when that manager is missing. It marks the main-screen opener, the menu title button, the
 * military title tab and the medal upgrade tab of the title second page.
 */
using UnityEngine;

public class UERedPointMedalUpgrade : UERedPointBase
{
    public UERedPointMedalUpgrade() : base()
    {
    }

    public override bool CanShow()
    {
        UEMilitaryTitleMan man = UEGlobal.GetMilitaryTitleMan();
        if (man != null)
        {
            return man.HaveCanUpgradeMedal();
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
            AddBtn(menuDlg.ButtonTitle);
        }

        DlgTitleMain titleMain = UEGlobal.GetUIMan().GetDialog<DlgTitleMain>();
        if (titleMain != null)
        {
            // A tab cell is added only when the dialog returns one, so a dialog without that tab
            // contributes nothing.
            DlgGridCell cell = titleMain.GetTabCell(DlgTitleMain.ChildPanelEnum.MILITARY_TITLE);
            if (cell != null)
            {
                AddBtn(cell);
            }
        }

        DlgTitleSecondPage titleSecond = UEGlobal.GetUIMan().GetDialog<DlgTitleSecondPage>();
        if (titleSecond != null)
        {
            DlgGridCell cell = titleSecond.GetTabCell(DlgTitleSecondPage.ChildPanelEnum.MEDAL_UPGRADE);
            if (cell != null)
            {
                AddBtn(cell);
            }
        }
    }
}
