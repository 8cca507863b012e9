/*
 * Flag-driven New point that marks DlgMain's _openMainButtons, the main menu _dailyTaskButton and
 * tab cell 0 of DlgTaskMain's tab grid, each only if that dialog is found.
 */
using UnityEngine;

public class UERedPointNewFeederTask : UERedPointNewBase
{
    public UERedPointNewFeederTask()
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
            AddBtn(mainMenuDlg._dailyTaskButton);
        }

        DlgTaskMain taskMainDlg = UEGlobal.GetUIMan().GetDialog<DlgTaskMain>();
        if (taskMainDlg != null)
        {
            AddBtn(taskMainDlg._gridViewTab.GetCell(0));
        }
    }
}
