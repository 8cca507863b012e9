/*
 * Flag-driven New point that marks DlgMain's _openMainButtons and the main menu ButtonTitle. It
 * also marks the adventure title tab in both DlgTitleMain and DlgAdventureNameSecondPage, adding
 * each button only if its dialog is found.
 */
using UnityEngine;

public class UERedPointTitle : UERedPointNewBase
{
    public UERedPointTitle()
    {

    }

    protected override void SetRedPointBtns()
    {
        DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (dlgMain != null)
        {
            AddBtn(dlgMain._openMainButtons);
        }


        DlgMainMenu dlg = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (dlg != null)
        {
            AddBtn(dlg.ButtonTitle);
        }

        //check status on the title dialog
        DlgTitleMain dlgTitle = UEGlobal.GetUIMan().GetDialog<DlgTitleMain>();
        if (dlgTitle != null)
        {
            AddBtn(dlgTitle.GetTabCell(DlgTitleMain.ChildPanelEnum.ADVENTURE_TITLE));
        }

        DlgAdventureNameSecondPage dlgNamePage = UEGlobal.GetUIMan().GetDialog<DlgAdventureNameSecondPage>();
        if (dlgNamePage != null)
        {
            AddBtn(dlgNamePage.GetTabCell(DlgAdventureNameSecondPage.ChildPanelEnum.ADVENTURENAME));
        }
    }
}
