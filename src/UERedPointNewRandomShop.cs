/*
 * Flag-driven point shown as Red instead of New. It marks DlgMain's _openMainButtons, the main
 * menu ButtonExchange and the EXCHANGE_RANDOM tab of DlgExchangeMain, each only if that dialog is
 * found.
 */
using UnityEngine;

public class UERedPointNewRandomShop : UERedPointNewBase
{
    public UERedPointNewRandomShop()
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
            AddBtn(mainMenuDlg.ButtonExchange);
        }

        DlgExchangeMain exchMain = UEGlobal.GetUIMan().GetDialog<DlgExchangeMain>();
        if (exchMain != null)
        {
            AddBtn(exchMain.GetCell(DlgExchangeMain.ExchangeTab.EXCHANGE_RANDOM));
        }
    }

    public override DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.Red;
    }
}
