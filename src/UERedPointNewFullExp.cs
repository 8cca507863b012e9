/*
 * Flag-driven point shown as Yellow instead of New. It marks DlgMain's _openMainButtons, the main
 * menu ButtonExchange and the EXCHANGE_NORMAL tab.
 */
using UnityEngine;

public class UERedPointNewFullExp : UERedPointNewBase
{
    public UERedPointNewFullExp()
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
            AddBtn(exchMain.GetCell(DlgExchangeMain.ExchangeTab.EXCHANGE_NORMAL));
        }

        //exchange
        DlgExchange dlgEx = UEGlobal.GetUIMan().GetDialog<DlgExchange>();
        if (dlgEx != null)
        {
            // The shop entry is found by the FullExpExChangeId the exchange dialog holds itself,
            // so this class stores no ID.
            AddBtn(dlgEx.GetShop(dlgEx.FullExpExChangeId));
        }
    }

    public override DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.Yellow;
    }
}
