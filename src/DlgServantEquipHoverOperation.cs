/*
 * Drives the action buttons under a servant-equipment hover. OnInit wires the click handlers. Init
 * then records the item and its slot in the inventory's current pack, shows the sell, auction and
 * bind buttons based on the item, and enables previous and next only if a neighbouring item
 * exists. Navigation asks the current pack for the next or previous item and stores its slot. Sell
 * and bind each open a confirmation box that carries the item id or pack type and the slot through
 * the info arguments, and the box's callback sends the server command.
 */
using UnityEngine;

public class DlgServantEquipHoverOperation : DlgChild
{
    /// <summary>
    /// Any button may be unassigned; every use checks for null, so a prefab can provide any subset.
    /// </summary>
    public DlgButton PreviousBtn;
    public DlgButton NextBtn;
    public DlgButton SellBtn;
    public DlgButton AuctionBtn;
    public DlgButton BindButton;
    public DlgButton PreiviewBtn;

    /// <summary>
    /// Slot in the inventory's current pack. A value of -1 makes ChooseNearItem and
    /// BindButtonOnClick do nothing.
    /// </summary>
    private int mPackIndex;
    /// <summary>
    /// Null until Init runs; the sell flow reads its Tid, price and name.
    /// </summary>
    private UEIvtrItem mItem;

    public DlgServantEquipHoverOperation()
    {
        mPackIndex = -1;
        mItem = null;
    }

    /// <summary>
    /// Callbacks are registered once here, while Init may run many times as the hovered item
    /// changes.
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();
        if(null != PreviousBtn)
        {
            PreviousBtn.SetOnClickCallback(PreviousBtnOnClick);
        }

        if(null != NextBtn)
        {
            NextBtn.SetOnClickCallback(NextBtnOnClick);
        }

        if(null != SellBtn)
        {
            SellBtn.SetOnClickCallback(SellBtnOnClick);
        }

        if(null != AuctionBtn)
        {
            AuctionBtn.SetOnClickCallback(AuctionBtnOnClick);
        }

        if(null != BindButton)
        {
            BindButton.SetOnClickCallback(BindButtonOnClick);
        }

        if (null != PreiviewBtn)
        {
            PreiviewBtn.SetOnClickCallback(PreviewBtnOnClick);
        }
    }

    /// <summary>
    /// ivtrItem must be non-null whenever a sell, auction or bind button exists. The auction button
    /// appears only if the item can be auctioned and the global auction flag is not limited. The
    /// bind button appears only if the item is not yet bound.
    /// </summary>
    public void Init(UEIvtrServantEquip ivtrItem, int packIndex = -1)
    {
        mPackIndex = packIndex;
        mItem = ivtrItem;

        if (null != SellBtn)
        {
            SellBtn.Show(ivtrItem.CanBeSold());
        }

        if (null != AuctionBtn)
        {
            AuctionBtn.Show(ivtrItem.CanBeAuctioned() && !UEGlobal.IsLimited(HideFlag.AUCTION));
        }

        if (null != BindButton)
        {
            BindButton.Show(!ivtrItem.IsBind());
        }

        // UpdateBtn skips hidden navigation buttons, so visibility must be set before this call
        // for the enable state to be computed.
        UpdateBtn();
    }

    private void PreviousBtnOnClick()
    {
        ChooseNearItem(false);
    }

    private void NextBtnOnClick()
    {
        ChooseNearItem(true);
    }

    /// <summary>
    /// This needs both dialogs open and a non-negative slot. If the found item is servant
    /// equipment, the current hover updates in place. Any other item closes this hover and opens
    /// the general item hover at the new slot.
    /// </summary>
    private void ChooseNearItem(bool isNext)
    {
        DlgServantEquipHover hover = UEGlobal.GetUIMan().GetDialog<DlgServantEquipHover>();
        if(null != hover)
        {
            DlgInventory inventory = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
            if(null != inventory)
            {
                UEInventory pack = UEGlobal.GetHostPack(inventory.CurPackType);
                if(null != pack && mPackIndex >= 0)
                {
                    int index = 0;
                    UEIvtrItem ivtr = pack.GetNearItemBySlot(mPackIndex, isNext, out index, false);
                    // The slot is stored before the null check, so later navigation, selling and
                    // binding use the index the search reported.
                    mPackIndex = index;

                    if(null != ivtr)
                    {
                        if(ivtr.IsEquipment())
                        {
                            UEGlobal.GetUIMan().CloseDialog<DlgServantEquipHover>();
                            UIUtility.ShowIvtrItemHover(ivtr, DlgEquipHover.From.EquipPack, EQUIPMENT_SLOT.INVALID, index);
                        }
                        else if(ivtr.ClassID == IVTR_ITEMCLASS.ICID_SERVANT_EQUIP)
                        {
                            hover.UpdateItem(ivtr as UEIvtrServantEquip, index);
                        }
                        else
                        {
                            UEGlobal.GetUIMan().CloseDialog<DlgServantEquipHover>();
                            UIUtility.ShowIvtrItemHover(ivtr, DlgEquipHover.From.EquipPack, EQUIPMENT_SLOT.INVALID, index);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// This uses the same lookup as ChooseNearItem but leaves mPackIndex unchanged, so it only
    /// tests whether navigation has a target.
    /// </summary>
    private UEIvtrItem GetNearItem(bool isNext)
    {
        DlgServantEquipHover hover = UEGlobal.GetUIMan().GetDialog<DlgServantEquipHover>();
        if(null != hover)
        {
            DlgInventory inventory = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
            if(null != inventory)
            {
                UEInventory pack = UEGlobal.GetHostPack(inventory.CurPackType);
                if(null != pack)
                {
                    int index = 0;
                    return pack.GetNearItemBySlot(mPackIndex, isNext, out index, false);
                }
            }
        }
        return null;
    }

    /// <summary>
    /// A button is enabled only when a neighbour exists in that direction. For example, the first
    /// slot with no earlier item disables Previous.
    /// </summary>
    private void UpdateBtn()
    {
        if(null != PreviousBtn && PreviousBtn.IsShow())
        {
            PreviousBtn.SetEnable(GetNearItem(false) != null);
        }

        if(null != NextBtn && NextBtn.IsShow())
        {
            NextBtn.SetEnable(GetNearItem(true) != null);
        }
    }

    /// <summary>
    /// This is the reduced layout: navigation and sell are hidden, auction and bind are shown. It
    /// overrides the visibility set by Init if called afterward.
    /// </summary>
    public void ShowBtn()
    {
        if(null != PreviousBtn)
        {
            PreviousBtn.Show(false);
        }

        if(null != NextBtn)
        {
            NextBtn.Show(false);
        }

        if (null != SellBtn)
        {
            SellBtn.Show(false);
        }

        if (null != AuctionBtn)
        {
            AuctionBtn.Show(true);
        }

        if(null != BindButton)
        {
            BindButton.Show(true);
        }
    }

    public void ShowAll()
    {
        if(null != PreviousBtn)
        {
            PreviousBtn.Show(true);
        }

        if(null != NextBtn)
        {
            NextBtn.Show(true);
        }

        if (null != SellBtn)
        {
            SellBtn.Show(true);
        }

        if (null != AuctionBtn)
        {
            AuctionBtn.Show(true);
        }

        if(null != BindButton)
        {
            BindButton.Show(true);
        }
    }

    /// <summary>
    /// The prompt shows the total price as unit price times stack size. For example, SellPrice 50
    /// and 3 items shows 150. The Tid and slot are passed as info1 and info2 for OnConfirmSell.
    /// </summary>
    private void SellBtnOnClick()
    {
        if(null != UEGlobal.GetHostPackSet())
        {
            IVTR_TYPE packType = IVTR_TYPE.IVTR_NORMAL_PACK;
            int slotId = -1;
            UEGlobal.GetHostPackSet().FindItem(mItem.Tid, out packType, out slotId);
            if(null != UEGlobal.GetHostPack(packType))
            {
                int num = UEGlobal.GetHostPack(packType).GetItemNumBySlot(mPackIndex);
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, string.Format(UEGlobal.GetString("ITEM_HOVER_SELL"), mItem.SellPrice * num, mItem.Name, num), string.Empty, OnConfirmSell, mItem.Tid, mPackIndex);
            }
        }
    }

    /// <summary>
    /// info1 is unboxed as the uint Tid and info2 as the int slot, matching what SellBtnOnClick
    /// passed. Equipment is always sold from the equip pack. Other items are sold from whichever
    /// pack FindItem reports; packs other than minion, normal and equip send nothing.
    /// </summary>
    private void OnConfirmSell(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null)
    {
        if(btn == DlgMsgBox.MB_BUTTON.OK)
        {
            if(mItem.IsEquipment())
            {
                UEC2SCmd.CmdItemToMoney(IVTR_TYPE.IVTR_EQUIP_PACK, (int)info2, (uint)info1, UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK).GetItemNumBySlot((int)info2));
            }
            else
            {
                IVTR_TYPE packType = IVTR_TYPE.IVTR_NORMAL_PACK;
                int slotId = -1;
                UEGlobal.GetHostPackSet().FindItem((uint)info1, out packType, out slotId);
                if(packType == IVTR_TYPE.IVTR_MINION_PACK)
                {
                    UEC2SCmd.CmdItemToMoney(IVTR_TYPE.IVTR_MINION_PACK, (int)info2, (uint)info1, UEGlobal.GetHostPack(IVTR_TYPE.IVTR_MINION_PACK).GetItemNumBySlot((int)info2));
                }
                else if(packType == IVTR_TYPE.IVTR_NORMAL_PACK)
                {
                    UEC2SCmd.CmdItemToMoney(IVTR_TYPE.IVTR_NORMAL_PACK, (int)info2, (uint)info1, UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK).GetItemNumBySlot((int)info2));
                }
                else if(packType == IVTR_TYPE.IVTR_EQUIP_PACK)
                {
                    UEC2SCmd.CmdItemToMoney(IVTR_TYPE.IVTR_EQUIP_PACK, (int)info2, (uint)info1, UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK).GetItemNumBySlot((int)info2));
                }
            }

            // Both hovers close after OK whether or not a command was sent.
            UEGlobal.GetUIMan().CloseDialog<DlgItemHover>();
            UEGlobal.GetUIMan().CloseDialog<DlgServantEquipHover>();
        }
    }

    /// <summary>
    /// This opens the auction dialog and switches its tab; the hovered item is not passed along.
    /// </summary>
    private void AuctionBtnOnClick()
    {
        DlgAuctionMain dlgAuction = UEGlobal.GetUIMan().OpenDialog<DlgAuctionMain>(false);
        if(null != dlgAuction)
        {
            dlgAuction.SelectTabView(true);
        }
    }

    /// <summary>
    /// The pack type is boxed as byte and the slot as ushort, which are the exact types CallbackBuy
    /// unboxes.
    /// </summary>
    private void BindButtonOnClick()
    {
        if(mPackIndex >= 0)
        {
            DlgInventory packDlg = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
            if(null != packDlg)
            {
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, string.Format(UEGlobal.GetString("BIND_CHECK")), string.Empty, CallbackBuy, (byte)packDlg.CurPackType, (ushort)mPackIndex, null, false);
            }
        }
    }

    /// <summary>
    /// The unboxing casts need the boxed types to match exactly, or they throw. Nothing is sent
    /// unless both values are present and OK was pressed.
    /// </summary>
    protected void CallbackBuy(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null,
                                object info3 = null)
    {

        if (btn == DlgMsgBox.MB_BUTTON.OK)
        {
            if (null != info1 && null != info2)
            {
                byte packType = (byte)info1;
                ushort packIndex = (ushort)info2;
                if (packIndex >= 0)
                {
                    UEC2SCmd.BindItem(packType, packIndex);
                }
            }
        }
    }

    /// <summary>
    /// The preview itself is handled by the hover dialog, which must be open.
    /// </summary>
    private void PreviewBtnOnClick()
    {
        DlgServantEquipHover dlg = UEGlobal.GetUIMan().GetDialog<DlgServantEquipHover>();
        if (null != dlg)
        {
            dlg.ShowPreview();
        }
    }
}
