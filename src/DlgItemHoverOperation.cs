/*
 * Drives the button strip beside an item tooltip: previous/next through the pack, sell, auction,
 * bind and use. OnInit wires the click callbacks and creates the refresh counter. Init stores the
 * item and its pack slot and sets button visibility, and Tick then re-checks the use button
 * whenever the counter fires, so Init must set mItem before that happens. Sell and bind open a
 * message box and send the server command from its callback, carrying the tid, slot or pack type
 * as the box's info values. Previous/next read the current pack of the open DlgInventory and
 * either refresh DlgItemHover in place or reopen a hover for equipment-like items.
 */
using UnityEngine;

/// <summary>
/// Item悬浮菜单按钮面板
/// </summary>
public class DlgItemHoverOperation : DlgChild
{
    // 前一个
    public DlgButton PreviousBtn;

    // 后一个
    public DlgButton NextBtn;

    // 出售
    public DlgButton SellBtn;

    // 拍卖
    public DlgButton AuctionBtn;

    // 绑定
    public DlgButton BindButton;

    // 使用
    public DlgButton useItemBtn;

    //=====================变量=====================
    // 是第几个物品，只有点击的时候才计算
    private int mPackIndex;
    /// <summary>
    /// The item that every handler acts on; it is set by Init.
    /// </summary>
    private UEIvtrItem mItem;
    /// <summary>
    /// Created in OnInit. Tick advances it by the frame time in milliseconds and refreshes the use
    /// button whenever IncCounter reports true, rather than on every frame.
    /// </summary>
    private UECounter mCounter;
    //=====================变量=====================

    public DlgItemHoverOperation()
    {
        // -1 means no slot is known. Bind, use and previous/next all require mPackIndex >= 0
        // before they act.
        mPackIndex = -1;
        mItem = null;
    }
    
    public override void OnInit()
    {
        base.OnInit();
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

        if (useItemBtn != null)
        {
            useItemBtn.SetOnClickCallback(UseButtonOnClick);
        }

        // The counter is created here, so Tick depends on OnInit having run first.
        mCounter = new UECounter();
        mCounter.period = 300;
    }
    
    /// <summary>
    /// ivtrItem 是要操作的物品
    /// packIndex 是第几个包裹
    /// </summary>
    public void Init(UEIvtrItem ivtrItem, int packIndex = -1)
    {
        // The default of -1 is used by callers with no slot, and it keeps the slot-based actions
        // inactive.
        mPackIndex = packIndex;
        mItem = ivtrItem;
        if (SellBtn != null)
        {
            SellBtn.Show(ivtrItem.CanBeSold());
        }

        if (AuctionBtn != null)
        {
            // Auction requires both the item's own permission and UEGlobal.IsLimited(30) returning
            // false.
            AuctionBtn.Show(ivtrItem.CanBeAuctioned() && !UEGlobal.IsLimited(30));
        }

        if (BindButton != null)
        {
            // Bind is offered only for items that are not already bound.
            BindButton.Show(!ivtrItem.IsBind());
        }

        // 这个是包裹页面
        if (PreviousBtn != null && PreviousBtn.IsShow())
        {
            PreviousBtn.SetEnable(GetNearItem(false) != null);
        }

        if (NextBtn != null && NextBtn.IsShow())
        {
            NextBtn.SetEnable(GetNearItem(true) != null);
        }

        RefreshUseBtn();
    }

    protected override void Tick()
    {
        base.Tick();
        // Time.deltaTime is in seconds and is converted to whole milliseconds; for example, 0.0167
        // s becomes 16 after the uint cast truncates it.
        if (mCounter.IncCounter((uint)(Time.deltaTime * 1000.0f)))
        {
            RefreshUseBtn();
        }
    }

    private void RefreshUseBtn()
    {
        if (useItemBtn != null)
        {
            bool bShow = false;
            // Only task-trigger items can show the use button; every other class leaves bShow
            // false.
            if (mItem.ClassID == IVTR_ITEMCLASS.ICID_ITEM_TASKTRIGGER)
            {
                UEIvtrItemTaskTrigger itemTaskTrigger = mItem as UEIvtrItemTaskTrigger;
                IVTR_TYPE packType = IVTR_TYPE.IVTR_NULL;
                int packSlot = -1;
                // The pack type comes from a search by Tid, while the slot comes from Init. If the
                // search fails, the button stays hidden.
                if (UEGlobal.GetHostPackSet().FindItem(mItem.Tid, out packType, out packSlot))
                {
                    if (itemTaskTrigger != null && itemTaskTrigger.CanUse(packType, mPackIndex, false))
                    {
                        // CanUse alone is not enough; a known slot is also required.
                        if (mPackIndex >= 0)
                        {
                            bShow = true;
                        }
                    }
                }
            }
            // Show is called only when the visibility actually changes, so counter ticks that
            // change nothing have no effect on the button.
            if (useItemBtn.IsShow() != bShow)
            {
                useItemBtn.Show(bShow);
            }
        }
    }
    // 前一个
    private void PreviousBtnOnClick()
    {
        ChooseNearItem(false);
    }

    // 后一个
    private void NextBtnOnClick()
    {
        ChooseNearItem(true);
    }

    /// <summary>
    /// Works only while both the hover and inventory dialogs are open, and steps through the
    /// inventory dialog's current pack type.
    /// </summary>
    private void ChooseNearItem(bool isNext)
    {
        DlgItemHover hoverDlg = UEGlobal.GetUIMan().GetDialog<DlgItemHover>();
        if (hoverDlg != null)
        {
            DlgInventory packDlg = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
            if (packDlg != null)
            {
                UEInventory pack = UEGlobal.GetHostPack(packDlg.CurPackType);
                if (pack != null)
                {
                    if (mPackIndex >= 0)
                    {
                        int outSlot;

                        UEIvtrItem item = pack.GetNearItemBySlot(mPackIndex, isNext, out outSlot);
                        // mPackIndex follows the returned slot, so the next click steps on from
                        // the newly shown position.
                        mPackIndex = outSlot;
                        if (item != null)
                        {
                            // Equipment, equip souls and military medals close this hover and
                            // reopen one through ShowIvtrItemHover with the EquipPack origin and
                            // the new slot. Any other item refreshes the open hover in place
                            // through UpdateItem.
                            if (item.IsEquipment())
                            {
                                UEGlobal.GetUIMan().CloseDialog<DlgItemHover>();
                                UIUtility.ShowIvtrItemHover(item, DlgEquipHover.From.EquipPack, EQUIPMENT_SLOT.INVALID, outSlot);
                            }
                            else if (item.ClassID == IVTR_ITEMCLASS.ICID_EQUIPSOUL)
                            {
                                UEGlobal.GetUIMan().CloseDialog<DlgItemHover>();
                                UIUtility.ShowIvtrItemHover(item, DlgEquipHover.From.EquipPack, EQUIPMENT_SLOT.INVALID, outSlot);
                            }
                            else if (item.ClassID == IVTR_ITEMCLASS.ICID_MILITARY_MEDAL)
                            {
                                UEGlobal.GetUIMan().CloseDialog<DlgItemHover>();
                                UIUtility.ShowIvtrItemHover(item, DlgEquipHover.From.EquipPack, EQUIPMENT_SLOT.INVALID, outSlot);
                            }
                            else
                            {
                                hoverDlg.UpdateItem(item, outSlot);   
                            }
                        }
                    }   
                }
            }
        }
    }

    /// <summary>
    /// 现在只处理包裹的物品
    /// </summary>
    private UEIvtrItem GetNearItem(bool isNext)
    {
        // Performs the same lookup as ChooseNearItem but leaves mPackIndex unchanged. It returns
        // null when either dialog or the pack is missing, and Init uses the result to enable
        // previous/next.
        DlgItemHover hoverDlg = UEGlobal.GetUIMan().GetDialog<DlgItemHover>();
        if (hoverDlg != null)
        {
            DlgInventory packDlg = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
            if (packDlg != null)
            {
                UEInventory pack = UEGlobal.GetHostPack(packDlg.CurPackType);
                if (pack != null)
                {
                    int outSlot;

                    return pack.GetNearItemBySlot(mPackIndex, isNext, out outSlot);
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Hides previous, next and sell, and shows auction and bind without checking the item; Init
    /// applies the per-item rules afterwards.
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
            AuctionBtn.Show();
        }

        if (BindButton != null)
        {
            BindButton.Show();
        }
    }

    /// <summary>
    /// Shows the five navigation and trade buttons; the use button is left to RefreshUseBtn.
    /// </summary>
    public void ShowAll()
    {
        if (PreviousBtn != null)
        {
            PreviousBtn.Show();
        }

        if (NextBtn != null)
        {
            NextBtn.Show();
        }

        if (SellBtn != null)
        {
            SellBtn.Show();
        }

        if (AuctionBtn != null)
        {
            AuctionBtn.Show();
        }

        if (BindButton != null)
        {
            BindButton.Show();
        }
    }

    // 出售
    private void SellBtnOnClick()
    {
        if (UEGlobal.GetHostPackSet() != null)
        {
            IVTR_TYPE packType;
            int packIndex;
            // The pack type is found by searching for the item's Tid, but the stack count is read
            // from the slot stored by Init.
            UEGlobal.GetHostPackSet().FindItem(mItem.Tid, out packType, out packIndex);

            UEInventory pac = UEGlobal.GetHostPack(packType);
            if (pac != null)
            {
                int num = pac.GetItemNumBySlot(mPackIndex);

                // The quoted total is the unit price times the stack count; for example, price 10
                // with 5 in the slot shows 50. The Tid and slot go to OnConfirmSell as info1 and
                // info2.
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL,
                    string.Format(UEGlobal.GetString("ITEM_HOVER_SELL"), mItem.SellPrice * num, mItem.Name, num),
                    string.Empty, OnConfirmSell, mItem.Tid, mPackIndex);
            }
        }
    }
    /// <summary>
    /// info1 is unboxed as the uint Tid and info2 as the int slot, so the types passed from
    /// SellBtnOnClick must match exactly. Equipment is always sold from the equip pack. Otherwise,
    /// only the minion, normal and equip packs send a command.
    /// </summary>
    private void OnConfirmSell(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (btn == DlgMsgBox.MB_BUTTON.OK)
        {
            if (mItem.IsEquipment())
            {
                // The count is read again at confirmation, so it is the stack size at the moment
                // OK is pressed.
                int num = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK).GetItemNumBySlot((int)info2);
                UEC2SCmd.CmdItemToMoney(IVTR_TYPE.IVTR_EQUIP_PACK, (int)info2, (uint)info1, num);
            }
            else
            {
                IVTR_TYPE packType;
                int packIndex;
                UEGlobal.GetHostPackSet().FindItem((uint)info1, out packType, out packIndex);
                if (packType == IVTR_TYPE.IVTR_MINION_PACK)
                {
                    int num = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_MINION_PACK).GetItemNumBySlot((int)info2);
                    UEC2SCmd.CmdItemToMoney(IVTR_TYPE.IVTR_MINION_PACK, (int)info2, (uint)info1, num);
                }
                else if (packType == IVTR_TYPE.IVTR_NORMAL_PACK)
                {
                    int num = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK).GetItemNumBySlot((int)info2);
                    UEC2SCmd.CmdItemToMoney(IVTR_TYPE.IVTR_NORMAL_PACK, (int)info2, (uint)info1, num);
                }
                else if (packType == IVTR_TYPE.IVTR_EQUIP_PACK)
                {
                    int num = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK).GetItemNumBySlot((int)info2);
                    UEC2SCmd.CmdItemToMoney(IVTR_TYPE.IVTR_EQUIP_PACK, (int)info2, (uint)info1, num);
                }
            }

            // Both hover dialogs close after OK, whichever branch ran.
            UEGlobal.GetUIMan().CloseDialog<DlgItemHover>();
            UEGlobal.GetUIMan().CloseDialog<DlgEquipHover>();
        }
    }
    
    // 拍卖
    private void AuctionBtnOnClick()
    {
        // Opens the auction dialog and selects a tab; the item itself is not passed along.
        DlgAuctionMain auctionMainDlg = UEGlobal.GetUIMan().OpenDialog<DlgAuctionMain>();
        if (auctionMainDlg != null)
        {
            auctionMainDlg.SelectTabView(true);
        }
    }

    // 绑定物品
    private void BindButtonOnClick()
    {
        // Binding needs a known slot and an open inventory dialog, whose current pack type
        // identifies the pack.
        if (mPackIndex >= 0)
        {
            DlgInventory dlg = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
            if (dlg != null)
            {
                int inExtraInfo = mPackIndex;

                // The pack type is boxed as byte and the slot as ushort. CallbackBuy unboxes
                // exactly those types, so changing either cast here makes the unboxing throw.
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, string.Format(UEGlobal.GetString("BIND_CHECK"), new object[0]),
                    string.Empty, CallbackBuy, (byte)dlg.CurPackType, (ushort)inExtraInfo);
            }
        }
    }

    /// <summary>
    /// On OK, sends the bind request for the pack type and slot carried through the message box.
    /// </summary>
    protected void CallbackBuy(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (btn == DlgMsgBox.MB_BUTTON.OK)
        {
            if (info1 != null && info2 != null)
            {
                byte packType = (byte)info1;
                ushort packIndex = (ushort)info2;
                //这儿应该用tid作为参数，但是有些物品（金币红利等）tid是0，所以只能用packSlot代替。
                if (packIndex >= 0)
                {
                    UEC2SCmd.BindItem(packType, packIndex);
                }
            }
        }
    }

    // 使用物品
    private void UseButtonOnClick()
    {
        // Using an item requires a known slot and a task-trigger item.
        if (mPackIndex >= 0)
        {
            if (mItem.ClassID == IVTR_ITEMCLASS.ICID_ITEM_TASKTRIGGER)
            {
                UEHostPackSet outPackSet = UEGlobal.GetHostPackSet();
                if (outPackSet == null)
                {
                    return;
                }

                IVTR_TYPE packType;
                int slot;

                if (outPackSet.FindItem(mItem.Tid, out packType, out slot))
                {
                    UEInventory pac = UEGlobal.GetHostPack(packType);
                    if (pac != null)
                    {
                        // The stack count is read before use, so the hover closes when the last
                        // item in the slot is used.
                        int num = pac.GetItemNumBySlot(mPackIndex);

                        UEIvtrItemTaskTrigger itemTaskTrigger = mItem as UEIvtrItemTaskTrigger;
                        // The same CanUse check as RefreshUseBtn, but with true as the third
                        // argument here.
                        if (itemTaskTrigger != null && itemTaskTrigger.CanUse(packType, mPackIndex, true))
                        {
                            //玩家执行使用物品操作
                            itemTaskTrigger.Use(packType, mPackIndex);
                            if (num <= 1)
                            {
                                UEGlobal.GetUIMan().CloseDialog<DlgItemHover>();
                            }
                        }   
                    }
                }
            }
        }
    }
}
