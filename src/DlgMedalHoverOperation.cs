/*
 * Operation buttons for the medal tooltip: previous and next navigation through the current
 * inventory pack, sell, auction, bind and preview. Init stores the item and its pack slot, decides
 * which buttons are visible, and enables navigation only where a neighbouring item exists.
 * Navigation moves mPackIndex and either reuses DlgMedalHover through UpdateItem, which calls Init
 * here again, or swaps to the generic item hover. Selling and binding go through a message box.
 * The box carries tid, slot and pack type as boxed info values, and its callback unboxes them
 * before sending the server command.
 */
using System;
using UnityEngine;

public class DlgMedalHoverOperation : DlgChild
{
    public DlgButton PreviousBtn;

    public DlgButton NextBtn;

    public DlgButton SellBtn;

    public DlgButton AuctionBtn;

    public DlgButton BindButton;

    public DlgButton PreiviewBtn;


    /// <summary>
    /// 背包位置
    /// </summary>
    private int mPackIndex;

    /// <summary>
    /// 当前物品
    /// </summary>
    private UEIvtrItem mItem;

    /// <summary>
    /// Starts with no slot (-1) and no item, so navigation and binding do nothing until Init
    /// supplies a slot.
    /// </summary>
    public DlgMedalHoverOperation()
    {
        mPackIndex = -1;
        mItem = null;
    }
    public override void OnInit()
    {
        base.OnInit();

        //重载代理
        if (PreviousBtn != null)
        {
            PreviousBtn.SetOnClickCallback(PreviousBtnOnClick);
        }

        if (NextBtn != null)
        {
            NextBtn.SetOnClickCallback(NextBtnOnClick);
        }

        if (SellBtn != null)
        {
            SellBtn.SetOnClickCallback(SellBtnOnClick);
        }

        if (AuctionBtn != null)
        {
            AuctionBtn.SetOnClickCallback(AuctionBtnOnClick);
        }

        if (BindButton != null)
        {
            BindButton.SetOnClickCallback(BindButtonOnClick);
        }

        if (PreiviewBtn != null)
        {
            PreiviewBtn.SetOnClickCallback(PreviewBtnOnClick);
        }
    }

    /// <summary>
    /// ivtrItem must not be null, because its sell, auction and bind checks run unguarded.
    /// </summary>
    public void Init(UEIvtrItem ivtrItem, int packIndex = -1)
    {
        mPackIndex = packIndex;
        mItem = ivtrItem;

        //根据背包不同 处理出售按钮
        if (SellBtn != null)
        {
            SellBtn.Show(ivtrItem.CanBeSold());
        }
        //拍卖按钮
        if (AuctionBtn != null)
        {
            // The auction button appears only when the item can be auctioned and IsLimited(30) is
            // false.
            AuctionBtn.Show(ivtrItem.CanBeAuctioned() && !UEGlobal.IsLimited(30));
        }

        if (BindButton != null)
        {
            BindButton.Show(!ivtrItem.IsBind());
        }

        // This runs after mPackIndex is stored because GetNearItem searches from that slot.
        UpdateBtn();
    }

    #region DelegateFunc
    void PreviousBtnOnClick()
    {
        ChooseNearItem(false);
    }

    void NextBtnOnClick()
    {
        ChooseNearItem(true);
    }
    void ChooseNearItem(bool isNext)
    {
        var dlg = UEGlobal.GetUIMan().GetDialog<DlgMedalHover>();
        if (dlg != null)
        {
            var dlgBag = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
            if (dlgBag != null)
            {
#region TEST_NAVIGATION
                var invPack = UEGlobal.GetHostPack(dlgBag.CurPackType);
                if (invPack != null && mPackIndex >= 0)
                {
                    int newNavigationSlot;
                    var newItem = invPack.GetNearItemBySlot(mPackIndex, isNext, out newNavigationSlot);
                    // mPackIndex moves to the returned slot even when no item comes back.
                    mPackIndex = newNavigationSlot;
                    if(newItem!=null)
                    {
                        // Non-experience medals stay in this hover through UpdateItem, which calls
                        // Init here with the new slot and refreshes the buttons. Experience medals
                        // and all other item classes close the medal hover and open the generic
                        // item hover instead.
                        if (newItem.ClassID == IVTR_ITEMCLASS.ICID_MILITARY_MEDAL)
                        {
                            if ((newItem as UEIvtrMedal).isExperience)
                            {
                                UEGlobal.GetUIMan().CloseDialog<DlgMedalHover>();
                                UIUtility.ShowIvtrItemHover(newItem, DlgEquipHover.From.EquipPack, EQUIPMENT_SLOT.INVALID, newNavigationSlot);
                            }
                            else
                            dlg.UpdateItem(newItem as UEIvtrMedal, newNavigationSlot);
                        }
                        else
                        {
                            UEGlobal.GetUIMan().CloseDialog<DlgMedalHover>();
                            UIUtility.ShowIvtrItemHover(newItem, DlgEquipHover.From.EquipPack, EQUIPMENT_SLOT.INVALID, newNavigationSlot);
                        }
                    }
                }
#endregion


            }
        }
    }

    UEIvtrItem GetNearItem( bool isNext )
    {
        var dlg = UEGlobal.GetUIMan().GetDialog<DlgMedalHover>();
        if (dlg != null)
        {
            var dlgBag = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
            if (dlgBag != null)
            {
                var invPack = UEGlobal.GetHostPack(dlgBag.CurPackType);
                if (invPack != null)
                {
                    int newNavigationSlot;
                    // Only checks whether a neighbour exists; the slot it finds is discarded and
                    // mPackIndex is left unchanged.
                    return invPack.GetNearItemBySlot(mPackIndex, isNext, out newNavigationSlot);                   
                }
            }
        }

        return null;
    }

    void UpdateBtn()
    {
        // Hidden buttons are left alone. A visible button is enabled only when an item exists in
        // that direction.
        if (PreviousBtn != null && PreviousBtn.IsShow())
        {
            PreviousBtn.SetEnable(GetNearItem(false) != null);
        }

        if (NextBtn != null && NextBtn.IsShow())
        {
            NextBtn.SetEnable(GetNearItem(true) != null);
        }
    }

    /// <summary>
    /// Hides navigation and sell, and shows auction and bind regardless of the item checks made in
    /// Init.
    /// </summary>
    public void ShowBtn()
    {
        if (PreviousBtn != null)
        {
            PreviousBtn.Show(false);
        }
        if (NextBtn != null)
        {
            NextBtn.Show(false);
        }
        if (SellBtn != null)
        {
            SellBtn.Show(false);
        }
        if (AuctionBtn != null)
        {
            AuctionBtn.Show(true);
        }
        if (BindButton != null)
        {
            BindButton.Show(true);
        }
    }

    public void ShowAll()
    {
        if (PreviousBtn != null)
        {
            PreviousBtn.Show(true);
        }
        if (NextBtn != null)
        {
            NextBtn.Show(true);
        }
        if (SellBtn != null)
        {
            SellBtn.Show(true);
        }
        if (AuctionBtn != null)
        {
            AuctionBtn.Show(true);
        }
        if (BindButton != null)
        {
            BindButton.Show(true);
        }
    }
    void SellBtnOnClick()
    {
        if (UEGlobal.GetHostPackSet() != null)
        {
            IVTR_TYPE targetPack;
            int targetSlot;
            // FindItem locates the pack that holds this tid, and the count is then read from
            // mPackIndex in that pack. For example, a SellPrice of 120 times 3 items gives 360 in
            // the ITEM_HOVER_SELL text.
            UEGlobal.GetHostPackSet().FindItem(mItem.Tid, out targetPack, out targetSlot);
            if (UEGlobal.GetHostPack(targetPack) != null)
            {
                int itemNum = UEGlobal.GetHostPack(targetPack).GetItemNumBySlot(mPackIndex);

                long priceNum = mItem.SellPrice * itemNum;

                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, string.Format(UEGlobal.GetString("ITEM_HOVER_SELL"), priceNum, mItem.Name, itemNum),
                    string.Empty, OnConfirmSell, mItem.Tid, mPackIndex);
              
            }
        }
    }

    void OnConfirmSell(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (btn == DlgMsgBox.MB_BUTTON.OK)
        {
            // These unboxing casts must match the boxed types exactly: info1 is mItem.Tid and
            // info2 is the int slot passed by SellBtnOnClick.
            uint tid = (uint)info1;
            int packIndex = (int)info2;

            // Medals are always sold from the equip pack. Other items are located again by tid,
            // and only the minion, normal and equip packs send a command. Any OK closes the hover,
            // even when no command was sent.
            if (mItem.ClassID == IVTR_ITEMCLASS.ICID_MILITARY_MEDAL)
            {
                UEC2SCmd.CmdItemToMoney(IVTR_TYPE.IVTR_EQUIP_PACK, packIndex, tid,
                    UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK).GetItemNumBySlot(packIndex));
            }
            else
            {
                IVTR_TYPE targetPack;
                int targetSlot;
                UEGlobal.GetHostPackSet().FindItem(tid, out targetPack, out targetSlot);
                if (targetPack == IVTR_TYPE.IVTR_MINION_PACK)
                {
                    UEC2SCmd.CmdItemToMoney(IVTR_TYPE.IVTR_MINION_PACK, packIndex, tid,
                        UEGlobal.GetHostPack(IVTR_TYPE.IVTR_MINION_PACK).GetItemNumBySlot(packIndex));
                }
                else if (targetPack == IVTR_TYPE.IVTR_NORMAL_PACK)
                {
                    UEC2SCmd.CmdItemToMoney(IVTR_TYPE.IVTR_NORMAL_PACK, packIndex, tid,
                        UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK).GetItemNumBySlot(packIndex));
                }
                else if (targetPack == IVTR_TYPE.IVTR_EQUIP_PACK)
                {
                    UEC2SCmd.CmdItemToMoney(IVTR_TYPE.IVTR_EQUIP_PACK, packIndex, tid,
                        UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK).GetItemNumBySlot(packIndex));
                }
            }
            UEGlobal.GetUIMan().CloseDialog<DlgMedalHover>();
        }
    }

    void AuctionBtnOnClick()
    {
        // Opens the auction main dialog and selects its tab view with true.
        var dlg = UEGlobal.GetUIMan().OpenDialog<DlgAuctionMain>();
        if(dlg!=null)
        {
            dlg.SelectTabView(true);
        }
    }

    
   void BindButtonOnClick()
   {
       // Binding needs a known slot; with -1 nothing happens.
       if (mPackIndex >= 0)
       {
           var dlgBag = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
           if (dlgBag != null)
           {
               // The pack type is boxed as byte and the slot as UInt16 so that CallbackBuy's casts
               // match, because unboxing to any other type throws InvalidCastException.
               UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO,
                    string.Format(UEGlobal.GetString("BIND_CHECK"), new object[] { }), string.Empty, CallbackBuy,
                    (byte)dlgBag.CurPackType, (UInt16)mPackIndex);
            
           }
       }
   }

   protected void CallbackBuy(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null)
   {
       // Cancel, or a missing pack type or slot, sends nothing.
       if (btn == DlgMsgBox.MB_BUTTON.OK && info1 != null && info2 != null)
       {
           byte packType = (byte)info1;
           UInt16 packIndex = (UInt16)info2;

           if (packIndex >= 0)
           {
               UEC2SCmd.BindItem(packType, packIndex);
           }
       }
   }
    void PreviewBtnOnClick()
   {
       // The preview lives on the parent DlgMedalHover, so the click is forwarded there.
       var dlg = UEGlobal.GetUIMan().GetDialog<DlgMedalHover>();
       if (dlg != null)
       {
           dlg.ShowPreview();
       }
   }
    #endregion
}
