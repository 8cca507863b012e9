/*
 * Equipment recast panel: the player picks an equipment item, sees its base and addon attributes
 * and the recast cost, and sends a recast request. The item comes either from the inherited
 * selection through SelectItem or from the bag grid, which lists only equip-pack items that have a
 * recast config and keeps their pack slots. UpdateCenterInfo switches between the attribute and
 * material view and a tip, refreshing the grids from the selected item. RecastOnClick checks
 * either the replacement item or every listed material, then money, before sending the command.
 * RecastBack and PackItemSwap re-read the selected slot after it changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class DlgEquipRecast : DlgEquipmentPanel
{
    // the button to open pack
    public DlgButton PackBtn;

    // the tip when no equip is on 
    public UILabel NoEquipTip;

    // root node of center panel
    public DlgContainer CenterNode;

    // root node of material 
    public DlgContainer MaterialNode;

    // node to show when no attribute is on
    public DlgContainer NoRecastTip;

    // root node of bag panel
    public DlgContainer PackNode;

    // close button from pack node
    public DlgButton PackCloseBtn;

    // view to show base attribute
    public DlgGridView BasePropView;

    // view to show addon attribute
    public DlgGridView AddonView;

    // view to show material 
    public DlgGridView MaterialView;

    // the root node when replace material is checked
    public GameObject ReplaceMaterialNode;

    // inventory item to show replace material
    public DlgInventoryItem ReplaceMaterialItem;

    // label to show replace material single cost
    public UILabel ReplaceMaterialLabel;

    // check box to use replace material
    public DlgCheckBox ReplaceCheckBox;

    // button to show replace material hover
    public DlgButton ReplaceMaterialHoverBtn;

    // view to show packs
    public DlgGridView PackView;

    // the button the execute the recast
    public DlgButton RecastBtn;

    // the label to show recast money
    public UILabel MoneyLabel;

    // the max number of attributes
    private const int MAX_ATTRI_NUM = 3;

    /// <summary>
    /// Pairs a bag equipment with its index in the equip pack, because grid indexes and pack slots
    /// differ once items without a recast config are skipped.
    /// </summary>
    private struct BagEquipData
    {
        public UEIvtrEquip Equip;

        public int Slot;
    }

    /// <summary>
    /// Rebuilt on every bag open; grid cell i maps to mBagEquips[i].
    /// </summary>
    private List<BagEquipData> mBagEquips;

    /// <summary>
    /// Cached text lists read by the attribute cell callbacks, filled by UpdateAttributeInfo before
    /// the grids are initialized.
    /// </summary>
    private List<string> mBasePropDesc;

    private List<string> mAddonDesc;

    /// <summary>
    /// Each control is optional; a missing one simply gets no handler.
    /// </summary>
    public override void OnPostInit()
    {
        if (ReplaceMaterialHoverBtn != null)
        {
            ReplaceMaterialHoverBtn.SetOnClickCallback(new DlgButton.ButtonDelegate(ReplaceHoverOnClick));
        }
        if (ReplaceCheckBox != null)
        {
            ReplaceCheckBox.SetOnCheckCallback(new DlgCheckBox.DelegateCheckBox(ReplaceCheckBoxOnCheck));
        }
        if (RecastBtn != null)
        {
            RecastBtn.SetOnClickCallback(new DlgButton.ButtonDelegate(RecastOnClick));
        }
        if (PackBtn != null)
        {
            PackBtn.SetOnClickCallback(new DlgButton.ButtonDelegate(PackBtnOnClick));
        }
        if (PackCloseBtn != null)
        {
            PackCloseBtn.SetOnClickCallback(new DlgButton.ButtonDelegate(PackCloseBtnOnClick));
        }
        base.OnPostInit();
    }

    /// <summary>
    /// Scans every pack slot and keeps only equipment with a recast config. Example: in a 5-slot
    /// pack where slots 1 and 3 hold recastable equipment, mBagEquips becomes [slot 1, slot 3], so
    /// grid cell 1 selects pack slot 3.
    /// </summary>
    private void UpdateBagEuipInfo()
    {
        mBagEquips = new List<BagEquipData>();
        UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK);
        if (pack != null)
        {
            for (int i = 0; i < pack.GetSize(); i++)
            {
                UEIvtrItem item = pack.GetItem(i);
                if (item != null && item is UEIvtrEquip)
                {
                    UEIvtrEquip currentEquip = item as UEIvtrEquip;
                    if (currentEquip != null && currentEquip.RecastConfig != null)
                    {
                        BagEquipData bagData = new BagEquipData();
                        bagData.Equip = currentEquip;
                        bagData.Slot = i;
                        mBagEquips.Add(bagData);
                    }
                }
            }
        }
        if (PackView != null)
        {
            // The grid is re-initialized with the new count each time, so cell indexes stay
            // aligned with the freshly built list.
            PackView.Init(mBagEquips.Count, new DlgGridViewBase.DelegateCellEvent(BagViewCellCreate), new DlgGridViewBase.DelegateCellEvent(BagViewCellSelect));
            PackView.UpdateView();
        }
    }

    private void BagViewCellCreate(DlgGridCell cell, int index)
    {
        DlgInventoryItem item = cell.GetCellComponent<DlgInventoryItem>(0);
        if (item != null)
        {
            item.SetItem(mBagEquips[index].Equip);
        }
    }

    /// <summary>
    /// Copies the chosen bag entry into the inherited selection fields and hides the bag before
    /// SelectItem rebuilds the center view from those fields.
    /// </summary>
    private void BagViewCellSelect(DlgGridCell cell, int index)
    {
        mSelectIvtrType = IVTR_TYPE.IVTR_EQUIP_PACK;
        mSelectSlot = mBagEquips[index].Slot;
        mSelectItem = mBagEquips[index].Equip;
        if (PackNode != null)
        {
            PackNode.Show(false);
        }
        SelectItem();
    }

    private void CreateAttribute(DlgGridCell cell, int index)
    {

    }

    /// <summary>
    /// Takes the pack type and slot that changed. Only when they match the current selection is the
    /// item re-read from the pack and the grids rebuilt, so the panel shows the item's new state.
    /// Any other slot is ignored.
    /// </summary>
    public void RecastBack(IVTR_TYPE type, int slot)
    {
        if (mSelectIvtrType == type && slot == mSelectSlot)
        {
            UEInventory pack = UEGlobal.GetHostPack(type);
            if (pack != null)
            {
                mSelectItem = pack.GetItem(slot) as UEIvtrEquip;
            }
            UpdateCenterInfo(true);
        }
    }

    /// <summary>
    /// After the base selection, the center view is rebuilt and the replace option is reset to
    /// unchecked.
    /// </summary>
    public override void SelectItem()
    {
        base.SelectItem();
        UpdateCenterInfo(true);
        if (ReplaceCheckBox != null)
        {
            ReplaceCheckBox.SetChecked(false, true);
        }
        else
        {
            // With no check box, the handler is called directly, so the replace node is hidden and
            // the material grid shown as if the box were unchecked.
            ReplaceCheckBoxOnCheck(false);
        }
    }

    /// <summary>
    /// With refreshData false, only visibility is toggled and the grids stay as they were;
    /// PackCloseBtnOnClick uses this to leave the bag without rebuilding them. The center view
    /// needs a selected item with a recast config. Otherwise a tip says whether nothing is selected
    /// or the item cannot be recast.
    /// </summary>
    private void UpdateCenterInfo(bool refreshData)
    {
        // Hidden in both branches, so every path through here leaves the bag closed.
        if (PackNode != null)
        {
            PackNode.Show(false);
        }
        if (mSelectItem != null && mSelectItem.RecastConfig != null)
        {
            if (CenterNode != null)
            {
                CenterNode.Show(true);
            }
            if (NoEquipTip != null)
            {
                NoEquipTip.gameObject.SetActive(false);
            }
            if (MaterialNode != null)
            {
                MaterialNode.Show(true);
            }
            if (NoRecastTip != null)
            {
                NoRecastTip.Show(false);
            }

            if (refreshData)
            {
                UpdateAttributeInfo();
                UpdateMaterialInfo();
            }
        }
        else
        {
            if (CenterNode != null)
            {
                CenterNode.Show(false);
            }
            if (NoEquipTip != null)
            {
                NoEquipTip.gameObject.SetActive(true);
            }
            // A null selection gets the undressed text; a non-null item that reaches this branch
            // has no recast config.
            if (mSelectItem == null)
            {
                if (NoEquipTip != null)
                {
                    NoEquipTip.text = UEGlobal.GetString("EQUIP_UNDRESSED");
                }
            }
            else if (NoEquipTip != null)
            {
                NoEquipTip.text = UEGlobal.GetString("EQUIP_RECAST_NOT");
            }
        }
    }
    /// <summary>
    /// The cell index is an index into RecastConfig.materials, since MaterialView is sized from
    /// that array's length. Label 1 shows the required count, and label 2 shows the count owned, or
    /// 0 when there is no host pack set.
    /// </summary>
    private void MaterialCellCreate(DlgGridCell cell, int index)
    {
        DlgInventoryItem item = cell.GetCellComponent<DlgInventoryItem>(0);
        if (item != null)
        {
            item.SetItem(UEDataUtil.GetIvrtInfo(mSelectItem.RecastConfig.materials[index].itemId));
        }
        UILabel materialCostLabel = cell.GetCellComponent<UILabel>(1);
        if (materialCostLabel != null)
        {
            materialCostLabel.text = string.Format(UEGlobal.GetString("CONSUME"), mSelectItem.RecastConfig.materials[index].itemNum.ToString());
        }
        UILabel materialNumLabel = cell.GetCellComponent<UILabel>(2);
        if (materialNumLabel != null)
        {
            UEHostPackSet hostPack = UEGlobal.GetHostPackSet();
            long num = hostPack != null ? hostPack.GetItemNum(mSelectItem.RecastConfig.materials[index].itemId, true) : 0;
            materialNumLabel.text = num.ToString();
        }
    }

    /// <summary>
    /// Opens the hover tip for the material at this index; nothing happens when the selection has
    /// no recast config.
    /// </summary>
    private void MaterialCellSelect(DlgGridCell cell, int index)
    {
        if (mSelectItem != null && mSelectItem.RecastConfig != null)
        {
            UIUtility.ShowIvtrItemHover(mSelectItem.RecastConfig.materials[index].itemId, DlgEquipHover.From.Other);
        }
    }

    /// <summary>
    /// Both lists are replaced before the grids are re-initialized, so each cell callback reads the
    /// current item's text. Nothing changes when no item is selected.
    /// </summary>
    private void UpdateAttributeInfo()
    {
        if (mSelectItem != null)
        {
            mBasePropDesc = mSelectItem.GetBasePropDesc();
            mAddonDesc = mSelectItem.GetAddonDesc();
            if (BasePropView != null)
            {
                BasePropView.Init(mBasePropDesc.Count, new DlgGridViewBase.DelegateCellEvent(BasePropCellCreate));
                BasePropView.UpdateView();
            }
            if (AddonView != null)
            {
                AddonView.Init(mAddonDesc.Count, new DlgGridViewBase.DelegateCellEvent(mAddonCellCreate));
                AddonView.UpdateView();
            }
        }
    }

    private void BasePropCellCreate(DlgGridCell cell, int index)
    {
        UILabel propLabel = cell.GetCellComponent<UILabel>(0);
        if (propLabel != null)
        {
            propLabel.text = mBasePropDesc[index];
        }
    }

    private void mAddonCellCreate(DlgGridCell cell, int index)
    {
        UILabel addLabel = cell.GetCellComponent<UILabel>(0);
        if (addLabel != null)
        {
            addLabel.text = mAddonDesc[index];
        }
    }

    /// <summary>
    /// The replacement item and its per-recast count are filled in even when the replace box is
    /// unchecked; ReplaceCheckBoxOnCheck only decides which of the two cost sources is visible.
    /// </summary>
    public void UpdateMaterialInfo()
    {
        if (mSelectItem != null && mSelectItem.RecastConfig != null && MaterialView != null)
        {
            MaterialView.Init(mSelectItem.RecastConfig.materials.Length, new DlgGridViewBase.DelegateCellEvent(MaterialCellCreate), new DlgGridViewBase.DelegateCellEvent(MaterialCellSelect));
            MaterialView.UpdateView();
            if (MoneyLabel != null)
            {
                MoneyLabel.text = mSelectItem.RecastConfig.needMoney.ToString();
            }
            if (ReplaceMaterialItem != null)
            {
                ReplaceMaterialItem.SetItem(mSelectItem.RecastConfig.replace_id);
            }
            if (ReplaceMaterialLabel != null)
            {
                ReplaceMaterialLabel.text = string.Format(UEGlobal.GetString("CONSUME"), mSelectItem.RecastConfig.replace_num);
            }
        }
    }

    /// <summary>
    /// Checks stop at the first shortfall and show an error notice naming the missing item. With
    /// the replace box checked, only replace_id is compared with replace_num. Otherwise every
    /// material must be owned in its listed amount. Example: materials needing 3 and 2, with 3 and
    /// 1 owned, stop at the second material. Money is checked last, and the request carries the
    /// chosen mode in isRepalce.
    /// </summary>
    private void RecastOnClick()
    {
        if (mSelectItem == null || mSelectItem.RecastConfig == null)
        {
            return;
        }
        // check materials
        UEHostPackSet hostPackSet = UEGlobal.GetHostPackSet();
        long itemNum = 0;
        bool isRepalce = false;
        if (ReplaceCheckBox != null && ReplaceCheckBox.IsChecked())
        {
            isRepalce = true;
            itemNum = hostPackSet != null ? hostPackSet.GetItemNum(mSelectItem.RecastConfig.replace_id, true) : 0;
            if (itemNum < (long)mSelectItem.RecastConfig.replace_num)
            {
                string itemName = UEGlobal.GetDataMan().GetNameByID(ID_SPACE.ID_SPACE_ESSENCE, mSelectItem.RecastConfig.replace_id);
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("EQUIP_UPGRADE_NOENOUGH_ITEM"), itemName), DlgTipMan.MessageType.ERROR, false);
                return;
            }
        }
        else
        {
            isRepalce = false;
            for (int i = 0; i < mSelectItem.RecastConfig.materials.Length; i++)
            {
                itemNum = hostPackSet != null ? hostPackSet.GetItemNum(mSelectItem.RecastConfig.materials[i].itemId, true) : 0;
                if (itemNum < (long)mSelectItem.RecastConfig.materials[i].itemNum)
                {
                    string itemName = UEGlobal.GetDataMan().GetNameByID(ID_SPACE.ID_SPACE_ESSENCE, mSelectItem.RecastConfig.materials[i].itemId);
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("EQUIP_UPGRADE_NOENOUGH_ITEM"), itemName), DlgTipMan.MessageType.ERROR, false);
                    return;
                }
            }
        }

        // check money
        if (!UEGlobal.GetHostTreasure().CheckMoney(mSelectItem.RecastConfig.needMoney, true))
        {
            return;
        }
        // Sends the selected pack type, slot, template id and replace flag; the panel updates
        // afterwards only when RecastBack is called for this slot.
        UEC2SCmd.RecastEquip(mSelectIvtrType, mSelectSlot, mSelectItem.Tid, isRepalce);
    }

    /// <summary>
    /// Shows the bag in place of the center content, hiding the tip, materials and no-recast node,
    /// then rebuilds the bag list from the current pack contents.
    /// </summary>
    private void PackBtnOnClick()
    {
        if (PackNode != null)
        {
            PackNode.Show(true);
        }
        if (NoEquipTip != null)
        {
            NoEquipTip.gameObject.SetActive(false);
        }
        if (MaterialNode != null)
        {
            MaterialNode.Show(false);
        }
        if (NoRecastTip != null)
        {
            NoRecastTip.Show(false);
        }
        UpdateBagEuipInfo();
    }

    /// <summary>
    /// Returns to the center or tip view without refreshing the attribute and material grids.
    /// </summary>
    private void PackCloseBtnOnClick()
    {
        UpdateCenterInfo(false);
    }

    /// <summary>
    /// If either swapped slot is the selected one, the selection is re-read from that slot and
    /// fully refreshed, because a different item may now sit there. Separately, a side in
    /// IVTR_EQUIPMENT gets its equipped cell redrawn; when both sides are equipment, slot2 is the
    /// one redrawn.
    /// </summary>
    public void PackItemSwap(IVTR_TYPE ivtrType1, int slot1, IVTR_TYPE ivtrType2, int slot2)
    {
        if ((ivtrType1 == mSelectIvtrType && slot1 == mSelectSlot) || (ivtrType2 == mSelectIvtrType && slot2 == mSelectSlot))
        {
            UEInventory pack = UEGlobal.GetHostPack(mSelectIvtrType);
            if (pack != null)
            {
                mSelectItem = pack.GetItem(mSelectSlot) as UEIvtrEquip;
                SelectItem();
            }
        }
        int itemSlot = 0;
        bool isEquip = false;
        if (ivtrType1 == IVTR_TYPE.IVTR_EQUIPMENT)
        {
            itemSlot = slot1;
            isEquip = true;
        }
        if (ivtrType2 == IVTR_TYPE.IVTR_EQUIPMENT)
        {
            itemSlot = slot2;
            isEquip = true;
        }
        if (isEquip && EquipView != null)
        {
            DlgGridCell cell = EquipView.GetCell(itemSlot);
            if (cell != null)
            {
                DlgInventoryItem inventoryItem = cell.GetComponent<DlgInventoryItem>();
                SetItemCellInfo(inventoryItem, itemSlot);
            }
        }
    }

    /// <summary>
    /// Checked shows the replacement item and hides the material grid, and unchecked does the
    /// reverse, so only one cost source is visible at a time.
    /// </summary>
    private void ReplaceCheckBoxOnCheck(bool ischecked)
    {
        if (ReplaceMaterialNode != null)
        {
            ReplaceMaterialNode.SetActive(ischecked);
        }
        // and material is check then hide otherwise show!
        if (MaterialView != null)
        {
            MaterialView.Show(!ischecked);
        }

    }

    private void ReplaceHoverOnClick()
    {
        if (mSelectItem != null && mSelectItem.RecastConfig != null)
        {
            UIUtility.ShowIvtrItemHover(mSelectItem.RecastConfig.replace_id, DlgEquipHover.From.Other);
        }
    }

}
