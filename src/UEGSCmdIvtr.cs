/*
 * Client-side handlers for inventory and equipment messages from the game server, wired up by
 * RegistGSCmdIvtr, which maps each command ID to one static handler. Each handler casts the
 * generic UEGSCmd to its concrete message type and applies it to shared state reached through
 * UEGlobal. That state is mainly the host pack set and its inventories, the host player, other
 * players and the observe manager. The handler then refreshes whichever dialogs are open. Most
 * handlers return SERR_SUCCESS even when they skip work; a few return SERR_INVALID_PARAMETER, 0 or
 * 1 on a missing pack or player.
 */
using System.Collections.Generic;

public class UEGSCmdIvtr
{
    /// <summary>
    /// Accepts the hide message without changing any client state and returns 0.
    /// </summary>
    public static int On_GSCmd_PLAYER_EQUIPMENT_HIDE(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerEquipmentHide cmd = gsCmd as UEGSS2CPlayerEquipmentHide;
        return 0;
    }

    public static int On_GSCmd_PICKUP_ITEM(UEGSCmd gsCmd)
    {
        UEGSS2CPickupItem cmd = gsCmd as UEGSS2CPickupItem;
        // Returns SERR_INVALID_PARAMETER when there is no host pack set, so no dialog refresh
        // happens in that case.
        UEHostPackSet hostPack = UEGlobal.GetHostPackSet();
        if (null == hostPack)
            return (int)PubError.SERR_INVALID_PARAMETER;

        // The host pack set places the picked-up item into the pack named by where at the given
        // index. The bind value is passed through unchanged here, whereas On_GSCmd_Obtain_Item
        // converts its numeric bind to a bool.
        hostPack.OnMsgHstPickupItem(cmd.tid, cmd.expire_date, cmd.bind, cmd.amount, (int)cmd.index,
                                    cmd.slot_amount, (IVTR_TYPE)cmd.where);

        UEIvtrItem item = UEGlobal.GetPackItem((IVTR_TYPE)cmd.where, (int)cmd.index);

        // Dialog refreshes run only after the pack is updated, so the item counts they read
        // already include the pickup.
        DlgInventory pDlg = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
        if (null != pDlg && pDlg.IsShow())
            pDlg.RefreshItemNum();

        DlgEquip pEquipDlg = UEGlobal.GetUIMan().GetDialog<DlgEquip>();
        if (null != pEquipDlg && pEquipDlg.IsShow())
        {
            pEquipDlg.UpdateShow(false);
        }
        return (int)PubError.SERR_SUCCESS;
    }

    public static int On_GSCmd_Self_Inventory_Data(UEGSCmd gsCmd)
    {
        UEGSS2CSelfInventoryData cmd = gsCmd as UEGSS2CSelfInventoryData;
        // The location field selects which host pack the snapshot applies to.
        IVTR_TYPE where = (IVTR_TYPE)cmd.location;

        UEInventory pack = UEGlobal.GetHostPack(where);
        if (pack == null)
            return 1;

        // For the equipment location this summary message only refreshes skins and effect levels
        // on the host player; the pack contents are not reset. Every other location replaces its
        // contents from inv_size and content.
        if (where == IVTR_TYPE.IVTR_EQUIPMENT)
        {
            if (null != UEGlobal.GetHostPlayer())
            {
                BelraVex.UELogMan.LogMsg("Self Inventory Data!", BelraVex.LoggerFile.LF_DEFAULT);
                UEGlobal.GetHostPlayer().UpdateEquipSkins(cmd.effectLvl);
                UEGlobal.GetHostPlayer().SetMaxActiveEffectLv(cmd.max_active_effectLvl);
                UEGlobal.GetHostPlayer().SetMaxEffectLv(cmd.max_effectLvl);
            }
        }
        else
        {
            pack.ResetItems(cmd.inv_size, cmd.content);
        }
        return (int)PubError.SERR_SUCCESS;
    }

    public static int On_GSCmd_Self_Inventory_Detail_Data(UEGSCmd gsCmd)
    {
        UEGSS2CSelfInventoryDetailData cmd = gsCmd as UEGSS2CSelfInventoryDetailData;
        IVTR_TYPE where = (IVTR_TYPE)cmd.location;

        UEInventory pack = UEGlobal.GetHostPack(where);
        // Unlike the summary handler, which returns 1 for a missing pack, a missing pack here is
        // treated as success.
        if (pack == null)
        {
            return (int)PubError.SERR_SUCCESS;
        }
        // The detail reset runs for every location, including equipment, before the
        // equipment-specific player updates below. This means skins are refreshed after the
        // equipment pack already holds the new items.
        pack.ResetWithDetailData(cmd.inv_size, cmd.content);

        if (where == IVTR_TYPE.IVTR_EQUIPMENT)
        {
            if (null != UEGlobal.GetHostPlayer())
            {
                BelraVex.UELogMan.LogMsg("Self Inventory Detail Data!", BelraVex.LoggerFile.LF_DEFAULT);
                UEGlobal.GetHostPlayer().UpdateEquipSkins(cmd.effectLvl);
                UEGlobal.GetHostPlayer().SetMaxActiveEffectLv(cmd.max_active_effectLvl);
                UEGlobal.GetHostPlayer().SetMaxEffectLv(cmd.max_effectLvl);
                // The better-equipment check runs only for host players below level 30. For
                // example, it runs at level 29 and is skipped from level 30 upward.
                if (UEGlobal.GetHostPlayerLevel() < 30)
                {
                    UIUtility.CheckBetterEquip();
                }
            }
        }
        return (int)PubError.SERR_SUCCESS;
    }

    public static int On_GSCmd_Swap_Item(UEGSCmd gsCmd)
    {
        UEGSS2CSwapItem cmd = gsCmd as UEGSS2CSwapItem;

        UEHostPackSet hostPack = UEGlobal.GetHostPackSet();
        if (null != hostPack)
        {
            IVTR_TYPE eLocation1 = (IVTR_TYPE)cmd.location1;
            IVTR_TYPE eLocation2 = (IVTR_TYPE)cmd.location2;
            // A swap inside one pack uses that pack's own SwapItem; a swap across two packs goes
            // through the pack set so both inventories change together.
            if (eLocation1 == eLocation2)
            {
                UEInventory inventory = hostPack.GetPack(eLocation1);
                inventory.SwapItem((int)cmd.index1, (int)cmd.index2);
            }
            else
            {
                hostPack.SwapItemBetweenPack(eLocation1, eLocation2, (int)cmd.index1, (int)cmd.index2);
            }

            // Equipment-related refreshes run only when either side of the swap is the equipment
            // pack.
            if (eLocation1 == IVTR_TYPE.IVTR_EQUIPMENT || eLocation2 == IVTR_TYPE.IVTR_EQUIPMENT)
            {
                if (null != UEGlobal.GetHostPlayer())
                {
                    UEGlobal.GetHostPlayer().UpdateEquipSkins(cmd.effectLvl);
                }
                
                DlgSkin skin = UEGlobal.GetUIMan().GetDialog<DlgSkin>();
                if (null != skin)
                {
                    skin.Refresh();
                }

                DlgEquip equip = UEGlobal.GetUIMan().GetDialog<DlgEquip>();
                if (null != equip)
                {
                    equip.UpdateShow(true);
                }

                // These lookups happen after the swap, so they read the items' new positions. src
                // is whatever now sits in the equipment slot and dest is the item now on the other
                // side. If both locations are equipment, the first branch is taken.
                UEIvtrEquip src = null;
                UEIvtrEquip dest = null;
                if (eLocation1 == IVTR_TYPE.IVTR_EQUIPMENT)
                {
                    src = (hostPack.GetItem(eLocation1, (int)cmd.index1)) as UEIvtrEquip;
                    dest = (hostPack.GetItem(eLocation2, (int)cmd.index2)) as UEIvtrEquip;
                }
                else if (eLocation2 == IVTR_TYPE.IVTR_EQUIPMENT)
                {
                    src = (hostPack.GetItem(eLocation2, (int)cmd.index2)) as UEIvtrEquip;
                    dest = (hostPack.GetItem(eLocation1, (int)cmd.index1)) as UEIvtrEquip;
                }
                // The notice appears only when both slots now hold equipment and the newly
                // equipped piece has a reinforce level above 0. For example, swapping a +5 piece
                // from the bag into an occupied equipment slot shows it; equipping into an empty
                // slot does not.
                if (dest != null && src != null && src.EquipProp.reinforceLv > 0)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("EQUIP_WEAR_SUCCESS"), DlgTipMan.MessageType.ERROR, false);
                }
            }

            // The upgrade, recast and inherit dialogs are told about every swap, not just
            // equipment swaps, so they can follow an item whose slot they track.
            DlgEquipUpgrade upgrade = UEGlobal.GetUIMan().GetDialog<DlgEquipUpgrade>();
            if (upgrade != null)
            {
                upgrade.PackItemSwap(eLocation1, (int)cmd.index1, eLocation2, (int)cmd.index2);
            }

            DlgEquipRecast recast = UEGlobal.GetUIMan().GetDialog<DlgEquipRecast>();
            if (recast != null)
            {
                recast.PackItemSwap(eLocation1,(int)cmd.index1, eLocation2, (int)cmd.index2);
            }

            DlgEquipInherit inherit = UEGlobal.GetUIMan().GetDialog<DlgEquipInherit>();
            if (inherit != null)
            {
                inherit.PackItemSwap(eLocation1, (int)cmd.index1, eLocation2, (int)cmd.index2);
            }


        }
        return (int)PubError.SERR_SUCCESS;
    }

    public static int On_GSCmd_Move_Item(UEGSCmd gsCmd)
    {
        UEGSS2CMoveItem cmd = gsCmd as UEGSS2CMoveItem;
        // Moves are always applied to the pack returned by GetHostEquipPack. The move takes count
        // units from slot src and puts them into slot dest.
        UEInventory inventory = UEGlobal.GetHostEquipPack();
        if (null != inventory)
        {
            inventory.MoveItem((int)cmd.src, (int)cmd.dest, (int)cmd.count);
        }

        // The inventory dialog is refreshed even when no pack was found.
        DlgInventory pDlg = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
        if (null != pDlg && pDlg.IsShow())
            pDlg.RefreshItemNum();

        return (int)PubError.SERR_SUCCESS;
    }

    public static int On_GSCmd_Unlock_Inventory_Slot(UEGSCmd gsCmd)
    {
        UEGSS2CUnlockInventorySlot cmd = gsCmd as UEGSS2CUnlockInventorySlot;
        if (null != UEGlobal.GetHostPackSet())
        {
            // Passing false to FreezeItem clears the frozen state of that single slot.
            UEGlobal.GetHostPackSet().FreezeItem((IVTR_TYPE)(cmd.where), (int)(cmd.index), false);
        }
        return 0;
    }

    public static int On_GSCmd_Move_Multi_Item(UEGSCmd gsCmd)
    {
        UEGSS2CMoveMultiItem cmd = gsCmd as UEGSS2CMoveMultiItem;
        // Resolves the target pack through the pack set. Both a missing pack set and a missing
        // pack end the handler with success.
        UEInventory inventory = (null != UEGlobal.GetHostPackSet()) ? UEGlobal.GetHostPackSet().GetPack((IVTR_TYPE)cmd.where) : null;
        if (null == inventory)
            return (int)PubError.SERR_SUCCESS;

        // A count of zero or less shows the server-error notice, but the unfreeze, refresh and
        // sort steps below still run.
        if (cmd.req_ok_count <= 0)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARRANGE_PACK_SERVER_ERROR"), DlgTipMan.MessageType.ERROR, false);
        }
        // Only the first req_ok_count entries of req are applied, in message order. For example,
        // with three requests and req_ok_count 2, only the first two moves happen.
        for (int i = 0; i < cmd.req_ok_count; ++i)
        {
            inventory.MoveItem((int)(cmd.req[i].src_index), (int)(cmd.req[i].dst_index), (int)(cmd.req[i].amount));
        }
        // All items in the pack are unfrozen after the batch, whether or not any move succeeded.
        inventory.UnfreezeAllItems();

        DlgInventory pDlg = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
        if (null != pDlg && pDlg.IsShow())
            pDlg.RefreshItemNum();

        if (null != UEGlobal.GetHostPackSet())
        {
            // Sorting runs last so it works on the pack after all accepted moves.
            UEGlobal.GetHostPackSet().SortInventory((IVTR_TYPE)cmd.where);
        }
        return (int)PubError.SERR_SUCCESS;
    }

    public static int On_GSCmd_Sort_Inventory(UEGSCmd gsCmd)
    {
        UEGSS2CSortInventory cmd = gsCmd as UEGSS2CSortInventory;
        UEInventory inventory = (null != UEGlobal.GetHostPackSet()) ? UEGlobal.GetHostPackSet().GetPack((IVTR_TYPE)cmd.where) : null;
        if (null == inventory)
            return (int)PubError.SERR_SUCCESS;

        List<SortIvtrItem> sortedItems = new List<SortIvtrItem>();
        // Each server entry becomes one (source, destination) pair in the same order. The whole
        // list is handed to SortItem in one call, so an empty req passes an empty list.
        for (int i = 0; i < cmd.req.Length; ++i)
        {
            SortIvtrItem srtItem = new SortIvtrItem((int)(cmd.req[i].srcIndex), (int)(cmd.req[i].dstIndex));
            sortedItems.Add(srtItem);
        }
        inventory.SortItem(sortedItems);
        return (int)PubError.SERR_SUCCESS;
    }

    public static int On_GSCmd_Self_Item_Info(UEGSCmd gsCmd)
    {
        UEGSS2CSelfItemInfo cmd = gsCmd as UEGSS2CSelfItemInfo;
        if (UEGlobal.GetHostPlayer() != null)
        {
            // The effect level is applied to the host player before the pack lookup, so it takes
            // effect even if the pack is missing.
            UEGlobal.GetHostPlayer().SetMaxEffectLv(cmd.effectLvl);
        }
        IVTR_TYPE where = (IVTR_TYPE)cmd.where;
        UEInventory pack = (null != UEGlobal.GetHostPackSet()) ? UEGlobal.GetHostPackSet().GetPack(where) : null;
        if (null == pack)
            return (int)PubError.SERR_SUCCESS;
        // A tid of -1 means the slot is now empty; the item there is removed and nothing else
        // runs.
        if (-1 == cmd.tid)
        {
            pack.RemoveItem((int)cmd.index);
            return (int)PubError.SERR_SUCCESS;
        }

        UEIvtrItem item = pack.GetItem((int)cmd.index, false);
        bool bNewTip = false;
        // A new item object is created when the slot is empty or holds a different template. When
        // the template matches, the existing object is kept, its count is overwritten, and a
        // change in bind state is recorded in bNewTip.
        if (null == item || (item.Tid != cmd.tid))
        {
            item = UEIvtrItem.CreateItem((uint)cmd.tid, (uint)cmd.expire_date, (int)cmd.count);
            pack.PutItem((int)cmd.index, item);
        }
        else
        {
            bNewTip = ((int)item.BindState != cmd.state);
            item.Count = (int)cmd.count;
        }
        // Both flags are read before SetItemInfo, so they reflect the item as it was before this
        // message's content is applied.
        bool bShowNewTag = !item.DetailDataReady && item.IsEquipment(); //装备类型ShowNewTag在获取详细信息后变换
        bool newEquipSoul = !item.DetailDataReady && item.ClassID == IVTR_ITEMCLASS.ICID_EQUIPSOUL;
        
        item.SetItemInfo(cmd.content);
        item.BindState = (uint)cmd.state;

        // The pack is notified after content and bind state are both set, so listeners see the
        // final item.
        pack.UpdateNotify(true);
        pack.InventoryItemChange();

        // The bind-success notice is shown only for non-equipment items whose bind state changed.
        // It also closes the hover dialog.
        if (bNewTip && !item.IsEquipment())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("BIND_SUCCEED"), DlgTipMan.MessageType.ERROR, false);
            UEGlobal.GetUIMan().CloseDialog<DlgItemHover>();
            DlgInventory inventoryDlg = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
            if (null != inventoryDlg && inventoryDlg.IsShow())
            {
                inventoryDlg.UpdateShow();
            }
        }

        if (newEquipSoul)
        {
            item.ShowNewTag = true;
            DlgInventory inventoryDlg = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
            if (null != inventoryDlg && inventoryDlg.IsShow())
            {
                inventoryDlg.UpdateShow();
            }
        }

        // The new-equipment path runs only for items in IVTR_EQUIP_PACK whose flag was set
        // earlier. It marks the item new, refreshes the inventory and equip dialogs, queues a
        // quick action for the slot index and reports the gain.
        if (bShowNewTag && (where == IVTR_TYPE.IVTR_EQUIP_PACK))
        {
            item.ShowNewTag = bShowNewTag;
            DlgInventory inventoryDlg = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
            if (null != inventoryDlg && inventoryDlg.IsShow())
            {
                inventoryDlg.UpdateShow();
            }

            DlgEquip equipDlg = UEGlobal.GetUIMan().GetDialog<DlgEquip>();
            if (null != equipDlg)
            {
                equipDlg.UpdateShow(false);
            }
            if (UEGlobal.GetQuickActionMan() != null)
            {
                UEGlobal.GetQuickActionMan().AddNewAction(UEQuickActionMan.ActionType.NEW_EQUIP, (int)cmd.index);
            }

            UEGlobal.NotifyGetItem(item, (int)cmd.count);
        }

        return (int)PubError.SERR_SUCCESS;
    }

    /** Obtain item
     */
    public static int On_GSCmd_Obtain_Item(UEGSCmd gsCmd)
    {
        UEGSS2CObtainItem cmd = gsCmd as UEGSS2CObtainItem;
        UEHostPackSet hostPack = UEGlobal.GetHostPackSet();
        if (null == hostPack)
            return (int)PubError.SERR_INVALID_PARAMETER;
        // A numeric bind of 0 becomes false and any other value becomes true. For example, 2 is
        // treated as bound.
        hostPack.OnMsgHstPickupItem(cmd.tid, cmd.expire_date, ((0 == cmd.bind) ? false : true), cmd.amount,
            (int)(cmd.index), cmd.slot_amount, (IVTR_TYPE)cmd.where);


        DlgInventory pDlg = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
        if (null != pDlg && pDlg.IsShow())
            pDlg.UpdateShow();


        // The reinforce dialog refreshes its cost numbers whether or not it is shown, since the
        // new item may be a reinforce material.
        DlgEquipReinforce reinforceDlg = UEGlobal.GetUIMan().GetDialog<DlgEquipReinforce>();
        if (null != reinforceDlg)
            reinforceDlg.RefreshCostNum();

        return (int)PubError.SERR_SUCCESS;
    }

    /// <summary>
    /// Builds the list of equipment for the player being observed and opens the observe window once
    /// all required data has arrived.
    /// </summary>
    public static int On_GSCmd_Player_Equip_Detail(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerEquipDetail cmd = gsCmd as UEGSS2CPlayerEquipDetail;

        for (int i = 0; i < cmd.equip_length; ++i)
        {
            // Each entry becomes a fresh item carrying its detail content and bind state.
            // UpdateInfoMD5 runs after both are set.
            UEIvtrItem item = UEIvtrItem.CreateItem(cmd.equipIteams[i].tid, (uint)cmd.equipIteams[i].expire_date);
            if (null != item)
            {
                item.SetItemInfo(cmd.equipIteams[i].content);
                item.BindState = (uint)cmd.equipIteams[i].ProctypeState;
                item.UpdateInfoMD5();
            }
            // Entry i is stored at slot i even when item creation returned null. This clears that
            // slot rather than keeping an older item.
            UEObserveMan.Get()._ivtrItems[i] = item;
            // Slot 0 supplies the weapon id shown in the observe info. It is re-read on every
            // pass, so it uses the first entry once that entry is stored.
            if (UEObserveMan.Get()._ivtrItems[0] != null)
            {
                UEObserveMan.Get().Demoinfo.weaponId = UEObserveMan.Get()._ivtrItems[0].Tid;
            }

            // The flag is set inside the loop, so it stays unchanged when equip_length is 0.
            UEObserveMan.Get().isGetIvtr = true;
        }

        // The observe main dialog opens only after is_getAllInfo reports that every required part
        // has arrived, so the order of the observe messages does not matter.
        if (UEObserveMan.Get().is_getAllInfo())
        {
            DlgObserveMain pDlgobserve = UEGlobal.GetUIMan().OpenDialog<DlgObserveMain>(false);
        }

        return (int)PubError.SERR_SUCCESS;
    }

    public static int On_GSCmd_Equip_Data(UEGSCmd gsCmd)
    {
        UEGSS2CEquipData cmd = gsCmd as UEGSS2CEquipData;
        UEElsePlayer pPlayer = UEGlobal.SeekOutElsePlayer(cmd.idPlayer);
        // Returns 0 without changes when the player id is not among the known other players.
        if (null == pPlayer)
        {
            return 0;
        }

        // Only the weapon is sent. A weaponID above 0 yields mask 1 and a one-element data array,
        // while 0 yields mask 0 and null data. The count argument stays 0 either way.
        uint count = 0;
        uint cmask = 0;
        int len = (int)cmd.weaponID;
        uint[] data = null;
        if (len > 0)
        {
            cmask = 1;
            data = new uint[1];
            data[0] = cmd.weaponID;
        }

        pPlayer.ChangeEquipments(true, cmd.effectLvl, cmd.crc, cmask, count, data);

        return (int)PubError.SERR_SUCCESS;
    }

    /// <summary>
    /// Same handling as On_GSCmd_Equip_Data, registered under the equip-info-changed command.
    /// </summary>
    public static int On_GSCmd_Equip_Info_Changed(UEGSCmd gsCmd)
    {
        UEGSS2CEquipInfoChanged cmd = gsCmd as UEGSS2CEquipInfoChanged;
        UEElsePlayer pPlayer = UEGlobal.SeekOutElsePlayer(cmd.idPlayer);
        if (null == pPlayer)
        {
            return 0;
        }

        uint count = 0;
        uint cmask = 0;
        int len = (int)cmd.weaponID;
        uint[] data = null;
        if (len > 0)
        {
            cmask = 1;
            data = new uint[1];
            data[0] = cmd.weaponID;
        }

        pPlayer.ChangeEquipments(true, cmd.effectLvl, cmd.crc, cmask, count, data);

        return (int)PubError.SERR_SUCCESS;
    }

    public static int On_GSCmd_Player_Change_Inventory_Size(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerChangeInventorySize cmd = gsCmd as UEGSS2CPlayerChangeInventorySize;
        // Resizes the pack named by location to new_size; a missing pack set or pack skips the
        // resize.
        UEInventory inventory = (null != UEGlobal.GetHostPackSet()) ? UEGlobal.GetHostPackSet().GetPack((IVTR_TYPE)cmd.location) : null;
        if (inventory != null)
        {
            inventory.Resize(cmd.new_size);
        }

        DlgInventory pDlg = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
        if (null != pDlg && pDlg.IsShow())
            pDlg.RefreshItemNum();


        DlgInventoryUnlock pDlgUnlock = UEGlobal.GetUIMan().GetDialog<DlgInventoryUnlock>();
        if (null != pDlgUnlock)
        {
            // The remaining unlockable slots are max_pack_size minus the current size, with 0 used
            // when no pack was found. For example, a maximum of 200 and a current size of 150
            // leaves 50, so the dialog is re-initialised with 50. At 200 the dialog closes with
            // the maximum-reached notice.
            int nCurSize = (null != inventory) ? inventory.GetSize() : 0;
            SPECIAL_ID_CONFIG pConfig = UEDataUtil.GetSpecialIDConfig();
            if (pConfig.max_pack_size - nCurSize > 0)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("PACK_EXTEND_BUY_SUCCES"), DlgTipMan.MessageType.ERROR, false);
                pDlgUnlock.InitData(pConfig.max_pack_size - nCurSize);
            }
            else
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("PACK_EXTEND_BUY_SUCCES_MAX"), DlgTipMan.MessageType.ERROR, false);
                pDlgUnlock.Close();
            }
        }
        return (int)PubError.SERR_SUCCESS;
    }

    public static int On_GSCmd_Player_Drop_Item(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerDropItem cmd = gsCmd as UEGSS2CPlayerDropItem;
        UEInventory inventory = UEGlobal.GetHostPack((IVTR_TYPE)cmd.where);
        if (null != inventory)
        {
            // Removes count units from slot index of the pack named by where.
            inventory.RemoveItem((int)cmd.index, (int)cmd.count);

            // For the require drop type, drop_param is resolved as a player id. The chat message
            // is written only when that id maps to a non-empty name.
            if ((GNET.ITEM_DROP_TYPE)cmd.drop_type == GNET.ITEM_DROP_TYPE.ITEM_DROP_TYPE_REQUIRE)
            {
                string playerName = UEGlobal.GetPlayerName(cmd.drop_param, true);
                if (!string.IsNullOrEmpty(playerName))
                {
                    inventory.ShowRemoveItemChatMesseage(playerName, (int)cmd.index, (int)cmd.count);
                }
            }
        }
        DlgInventory pDlg = UEGlobal.GetUIMan().GetDialog<DlgInventory>();
        if (null != pDlg && pDlg.IsShow())
            pDlg.RefreshItemNum();

        DlgEquip pEquipDlg = UEGlobal.GetUIMan().GetDialog<DlgEquip>();
        if (null != pEquipDlg && pEquipDlg.IsShow())
        {
            pEquipDlg.UpdateShow(false);
        }


        // The servant dialogs are updated after every drop, whether or not the pack was found,
        // since the dropped item may be one they display.
        DlgServantInfo pDlgServantInfo = UEGlobal.GetUIMan().GetDialog<DlgServantInfo>();
        if (null != pDlgServantInfo)
        {
            pDlgServantInfo.UpdateView(false);
        }

        DlgServantExpStone pDlgServantStone = UEGlobal.GetUIMan().GetDialog<DlgServantExpStone>();
        if (null != pDlgServantStone)
        {
            pDlgServantStone.UpdateView();
        }
        return (int)PubError.SERR_SUCCESS;
    }

    public static int On_GsCmd_Compose_Equip_result(UEGSCmd gsCmd)
    {
        UEGSS2CEquipCompose cmd = gsCmd as UEGSS2CEquipCompose;
        // A result of 0 means success and passes the new equipment's template id to the open
        // compose dialog. Any other value is looked up as a server error, and the notice is shown
        // only when the lookup yields a non-empty string.
        if (cmd.result == 0)
        {
            DlgEquipCompose pDlgCompose = UEGlobal.GetUIMan().GetDialog<DlgEquipCompose>();
            if (pDlgCompose != null && pDlgCompose.IsShow())
            {
                pDlgCompose.ComposeResult(cmd.equip_tid);
            }
        }
        else
        {
            string pStr = UEGlobal.GetGSErrorMsg((GNET.GS_ERROR)cmd.result);
            if (null != pStr && pStr != string.Empty)
            {
                UEGlobal.ShowNotify(pStr, DlgTipMan.MessageType.ERROR, false);
            }
        }
        return (int)PubError.SERR_SUCCESS;
    }

    public static int On_GSCmd_Decompose_Equip_result(UEGSCmd gsCmd)
    {
        UEGSS2CEquipDecompose cmd = gsCmd as UEGSS2CEquipDecompose;
        // A result of 0 hands the product list to the decompose dialog when it is shown; other
        // results follow the same error path as compose.
        if (cmd.result == 0)
        {
            DlgEquipDecompose pDlg = UEGlobal.GetUIMan().GetDialog<DlgEquipDecompose>();
            if (null != pDlg && pDlg.IsShow())
            {
                pDlg.DeComposeResult(cmd.products);
            }
        }
        else
        {
            string pStr = UEGlobal.GetGSErrorMsg((GNET.GS_ERROR)cmd.result);
            if (null != pStr && pStr != string.Empty)
            {
                UEGlobal.ShowNotify(pStr, DlgTipMan.MessageType.ERROR, false);
            }
        }
        return (int)PubError.SERR_SUCCESS;
    }

    public static int On_GSCmd_EquipSoul_Inaly_result(UEGSCmd gsCmd)
    {
        UEGSS2CEquipSoulInlay_Re cmd = gsCmd as UEGSS2CEquipSoulInlay_Re;
        // A non-success return code ends the handler early with SERR_SUCCESS, so the inlay dialog
        // is not updated.
        if (cmd.retcode != (int)GNET.GS_ERROR.ERROR_SUCCESS)
        {
            string pStr = UEGlobal.GetGSErrorMsg((GNET.GS_ERROR)cmd.retcode);
            return (int)PubError.SERR_SUCCESS;
        }
        DlgEquipSoulInlay pDlgInlay = UEGlobal.GetUIMan().GetDialog<DlgEquipSoulInlay>();
        if (null != pDlgInlay)
        {
            pDlgInlay.InlayRe(cmd.index);
        }
        return (int)PubError.SERR_SUCCESS;
    }

    public static int On_GSCmd_EquipSoul_Remove_result(UEGSCmd gsCmd)
    {
        UEGSS2CEquipSoulRemove_Re cmd = gsCmd as UEGSS2CEquipSoulRemove_Re;
        // A non-success return code ends the handler early, so the inlay dialog's removal callback
        // does not run.
        if (cmd.retcode != (int)GNET.GS_ERROR.ERROR_SUCCESS)
        {
            string pStr = UEGlobal.GetGSErrorMsg((GNET.GS_ERROR)cmd.retcode);
            return (int)PubError.SERR_SUCCESS;
        }
        DlgEquipSoulInlay pDlgInlay = UEGlobal.GetUIMan().GetDialog<DlgEquipSoulInlay>();
        if (null != pDlgInlay)
        {
            pDlgInlay.RemoveRe(cmd.index);
        }
        return (int)PubError.SERR_SUCCESS;
    }

    public static int On_GSCmd_EquipSoul_Reinforce_result(UEGSCmd gsCmd)
    {
        UEGSS2CEquipSoulReinforce_Re cmd = gsCmd as UEGSS2CEquipSoulReinforce_Re;
        // A non-success return code ends the handler early. On success the dialog gets the pack
        // type and index, and the success notice is shown even if the dialog is not open.
        if (cmd.retcode != (int)GNET.GS_ERROR.ERROR_SUCCESS)
        {
            string pStr = UEGlobal.GetGSErrorMsg((GNET.GS_ERROR)cmd.retcode);
            return (int)PubError.SERR_SUCCESS;
        }
        DlgEquipSoulReinforce pDlgInlay = UEGlobal.GetUIMan().GetDialog<DlgEquipSoulReinforce>();
        if (null != pDlgInlay)
        {
            pDlgInlay.ReinforceRe(cmd.packType, cmd.index);
        }

        UEGlobal.ShowNotify(UEGlobal.GetString("EQUIP_SOUL_REINFORCE_OK"), DlgTipMan.MessageType.ERROR, false);

        return (int) PubError.SERR_SUCCESS;
    }

    public static int On_GSCmd_EquipSoul_Decompose_result(UEGSCmd gsCmd)
    {
        UEGSS2CEquipSoulDecompose_Re cmd = gsCmd as UEGSS2CEquipSoulDecompose_Re;
        // A non-success return code ends the handler early. On success the notice is shown before
        // the dialog is refreshed.
        if (cmd.retcode != (int)GNET.GS_ERROR.ERROR_SUCCESS)
        {
            string pStr = UEGlobal.GetGSErrorMsg((GNET.GS_ERROR)cmd.retcode);
            return (int)PubError.SERR_SUCCESS;
        }
        UEGlobal.ShowNotify(UEGlobal.GetString("EQUIP_SOUL_DECOMPOSE_OK"), DlgTipMan.MessageType.ERROR, false);

        DlgEquipSoulDecompose pDlgInlay = UEGlobal.GetUIMan().GetDialog<DlgEquipSoulDecompose>();
        if (null != pDlgInlay)
        {
            pDlgInlay.DecomposeRe();
        }
        return (int)PubError.SERR_SUCCESS;
    }

    public static int On_GSCmd_Use_Item_Re(UEGSCmd gsCmd)
    {
        UEGSS2CUseItemRe cmd = gsCmd as UEGSS2CUseItemRe;
        // Any non-zero result is shown as the matching server error string, and 0 shows the
        // success string.
        if (cmd.result != 0)
        {
            UEGlobal.ShowNotify(UEGlobal.GetGSErrorMsg((GNET.GS_ERROR)cmd.result), DlgTipMan.MessageType.ERROR, false);
        }
        else
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("TASKDICE_SUCCESS"), DlgTipMan.MessageType.ERROR, false);
        }
        return (int)PubError.SERR_SUCCESS;
    }




    public static void RegistGSCmdIvtr(UEGSCmdHandler handler)
    {
        // With no handler nothing is registered, so none of the messages below would reach this
        // class.
        if (null == handler)
            return;

        // Each command ID is bound to exactly one handler. The player-equipment-data and
        // equip-info-changed IDs use two handlers with the same body.
        handler.RegisterCmdHandler((int)CMD_ID.CMD_SC_PLAYER_EQUIPMENT_HIDE, On_GSCmd_PLAYER_EQUIPMENT_HIDE);
        handler.RegisterCmdHandler((int)CMD_ID.CMD_SC_PICKUP_ITEM, On_GSCmd_PICKUP_ITEM);
        handler.RegisterCmdHandler((int)CMD_ID.CMD_SC_INVENTORY_DATA, On_GSCmd_Self_Inventory_Data);
        handler.RegisterCmdHandler((int)CMD_ID.CMD_SC_INVENTORY_DETAIL_DATA, On_GSCmd_Self_Inventory_Detail_Data);
        handler.RegisterCmdHandler((int)CMD_ID.CMD_SC_SWAP_ITEM, On_GSCmd_Swap_Item);
        handler.RegisterCmdHandler((int)CMD_ID.CMD_SC_MOVE_ITEM, On_GSCmd_Move_Item);
        handler.RegisterCmdHandler((int)CMD_ID.CMD_SC_UNLOCK_INVENTORY_SLOT, On_GSCmd_Unlock_Inventory_Slot);
        handler.RegisterCmdHandler((int)CMD_ID.CMD_SC_MOVE_MULTI_ITEM, On_GSCmd_Move_Multi_Item);
        handler.RegisterCmdHandler((int)CMD_ID.CMD_SC_SORT_INVENTORY, On_GSCmd_Sort_Inventory);
        handler.RegisterCmdHandler((int)CMD_ID.CMD_SC_ITEM_INFO, On_GSCmd_Self_Item_Info);
        handler.RegisterCmdHandler((int)CMD_ID.CMD_SC_OBTAIN_ITEM, On_GSCmd_Obtain_Item);
        handler.RegisterCmdHandler((int)CMD_ID.CMD_SC_EQUIPMENT_DETAIL, On_GSCmd_Player_Equip_Detail);
        handler.RegisterCmdHandler((int)CMD_ID.CMD_SC_PLAYER_EQUIPMENT_DATA, On_GSCmd_Equip_Data);
        handler.RegisterCmdHandler((int)CMD_ID.CMD_SC_EQUIP_INFO_CHANGED, On_GSCmd_Equip_Info_Changed);
        handler.RegisterCmdHandler((int)CMD_ID.CMD_SC_PLAYER_ENLARGE_INVENTORY, On_GSCmd_Player_Change_Inventory_Size);
        handler.RegisterCmdHandler((int)CMD_ID.CMD_SC_PLAYER_DROP_ITEM, On_GSCmd_Player_Drop_Item);

        handler.RegisterCmdHandler((int)CMD_ID.CMD_SC_EQUIP_COMPOSE_RESULT, On_GsCmd_Compose_Equip_result);
        handler.RegisterCmdHandler((int)CMD_ID.CMD_SC_EQUIP_DECOMPOSE_RESULT, On_GSCmd_Decompose_Equip_result);

        handler.RegisterCmdHandler((int)CMD_ID.CMD_SC_EQUIPSOUL_INLAY_RESULT, On_GSCmd_EquipSoul_Inaly_result);
        handler.RegisterCmdHandler((int)CMD_ID.CMD_SC_EQUIPSOUL_REMOVE_RESULT, On_GSCmd_EquipSoul_Remove_result);
        handler.RegisterCmdHandler((int)CMD_ID.CMD_SC_EQUIPSOUL_REINFORCE_RESULT, On_GSCmd_EquipSoul_Reinforce_result);
        handler.RegisterCmdHandler((int)CMD_ID.CMD_SC_EQUIPSOUL_DECOMPOSE_RESULT, On_GSCmd_EquipSoul_Decompose_result);

        handler.RegisterCmdHandler((int)CMD_ID.CMD_SC_USE_ITEM_RESULT, On_GSCmd_Use_Item_Re);
    }
}
