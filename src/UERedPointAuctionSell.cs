/*
 * Yellow red point shown while the auction manager reports HaveSoldAuction. It marks DlgMain's
 * _openMainButtons, the main menu auction button and the second tab cell of the auction dialog.
 */
using UnityEngine;

public class UERedPointAuctionSell : UERedPointBase
{
    public UERedPointAuctionSell()
    {
    }

    public override bool CanShow()
    {
        UEAuctionMan auctMan = UEGlobal.GetAuctionMan();
        if (auctMan != null)
        {
            return auctMan.HaveSoldAuction;
        }
        return false;
    }

    protected override void SetRedPointBtns()
    {
        // Each dialog is looked up on its own, so a dialog that is not found simply adds no button
        // and the rest are still marked.
        DlgMain mainDlg = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (mainDlg != null)
        {
            AddBtn(mainDlg._openMainButtons);
        }

        DlgMainMenu mainMenuDlg = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (mainMenuDlg != null)
        {
            AddBtn(mainMenuDlg.ButtonAuction);
        }

        DlgAuctionMain auctionMain = UEGlobal.GetUIMan().GetDialog<DlgAuctionMain>();
        if (auctionMain != null && auctionMain.TabView != null)
        {
            AddBtn(auctionMain.TabView.GetCell(1));
        }
    }

    public override DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.Yellow;
    }
}
