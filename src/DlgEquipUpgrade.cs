/*
 * Runs an equipment upgrade panel. The player picks an upgradable item, either from the equipped
 * grid managed by the base panel or from a pack list opened with PackBtn. The center area then
 * shows the current and next level, up to three boosted attributes, and the materials and money
 * required. The selection lives in mSelectIvtrType, mSelectSlot and mSelectItem, which are
 * declared outside this class. SelectItem refreshes the center, which loads mMaterial and
 * mNeedMoney; CheckCanUpgarede later reads both when the upgrade button is pressed, and
 * confirmation boxes may come before the request is sent. The public UpgradeBack and PackItemSwap
 * react to upgrade results and item moves by refreshing the affected cell and the selection.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
///     装备强化界面
/// </summary>
public class DlgEquipUpgrade : DlgEquipmentPanel
{
    public DlgButton PackBtn;
    public UILabel CurLvLabel;
    public UILabel NextLvLabel;
    public UILabel NoEquipTip;
    public DlgContainer CenterNode;
    public DlgContainer MaterialNode;
    public DlgContainer NoUpgradeTip;
    public DlgContainer PackNode;
    public DlgButton PackCloseBtn;
    public DlgGridView AttributeView;
    public DlgGridView MaterialView;
    public DlgGridView PackView;
    public DlgButton UpgradeBtn;
    public UILabel MoneyLabel;
    public UIPlayTween SucPlayTween;
    public Transform EffectNode;
    /// <summary>
    /// Resource path passed with EffectNode to UEGlobal.AddUIEffect after a successful upgrade of
    /// the selected item.
    /// </summary>
    public string EffectPath;

    private const int MAX_ATTRI_NUM = 3;    //界面可以显示最大属性数
    /// <summary>
    /// Holds one row wrapper per attribute cell, filled by CreateAttribute. UpdateAttributeInfo and
    /// SucessTween index all three entries with no null check, so the attribute grid must have
    /// built its cells before either runs.
    /// </summary>
    private DlgEquipUpgradeAttribute[] ReinforceAttris = new DlgEquipUpgradeAttribute[3];
    /// <summary>
    /// Material set for the selected item's current level, loaded by UpdateMaterialInfo. The
    /// material cell callbacks read it, and CheckCanUpgarede does too; when it is null, the
    /// material check is skipped.
    /// </summary>
    private UPGRADE_EQUIP_CONFIG.upgrade_material mMaterial;
    /// <summary>
    /// Money cost loaded alongside mMaterial. It starts at 0 and keeps its last value whenever the
    /// config lookup is skipped.
    /// </summary>
    private uint mNeedMoney;
    /// <summary>
    /// Pairs a pack item with its real pack slot. The list skips non-upgradable items, so list
    /// index and slot differ: if slots 0 and 2 are upgradable and slot 1 is not, list index 1 maps
    /// to slot 2.
    /// </summary>
    private struct BagEquipData
    {
        public UEIvtrEquip Equip;
        public int Slot;
    }
    /// <summary>
    /// Rebuilt on every PackBtn click and null until the first one; the pack grid callbacks index
    /// into it.
    /// </summary>
    private List<BagEquipData> mBagEquips;
    public override void OnPostInit()
    {
        if (AttributeView != null)
        {
            // Builds the attribute grid with MAX_ATTRI_NUM cells, and CreateAttribute binds each
            // cell to a ReinforceAttris entry.
            AttributeView.Init(MAX_ATTRI_NUM, CreateAttribute, null);
            AttributeView.UpdateView();
        }

        if (SucPlayTween != null)
        {
            // With resetOnPlay set, each success replays the tween from its start instead of
            // continuing from where it stopped.
            SucPlayTween.resetOnPlay = true;
        }

        base.OnPostInit();

        if (UpgradeBtn != null)
        {
            UpgradeBtn.SetOnClickCallback(UpgradeOnClick);
        }

        if (PackBtn != null)
        {
            PackBtn.SetOnClickCallback(PackBtnOnClick);
        }

        if (PackCloseBtn != null)
        {
            PackCloseBtn.SetOnClickCallback(PackCloseBtnOnClick);
        }
    }

    /// <summary>
    ///     更新背包装备信息
    /// </summary>
    private void UpdateBagEuipInfo()
    {
        // A fresh list on every call, so items that left the pack since the last opening are
        // dropped.
        mBagEquips = new List<BagEquipData>();
        UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK);
        if (pack != null)
        {
            for (int i = 0; i < pack.GetSize(); ++i)
            {
                UEIvtrItem item = pack.GetItem(i);
                if (item != null && item is UEIvtrEquip)
                {
                    UEIvtrEquip equip = item as UEIvtrEquip;
                    // Only items whose essence allows upgrading are listed, so the pack view never
                    // offers an item the center would reject.
                    if (equip != null && equip.DBEssence.can_upgrade)
                    {
                        BagEquipData equipData = new BagEquipData();
                        equipData.Equip = equip;
                        equipData.Slot = i;
                        mBagEquips.Add(equipData);
                    }
                }
            }
        }

        if (PackView != null)
        {
            // The cell count equals the list count, which keeps the create and select callbacks'
            // index inside mBagEquips.
            PackView.Init(mBagEquips.Count, BagViewCellCreate, BagViewCellSelect);
            PackView.UpdateView();
        }
    }

    /// <summary>
    ///     装备背包创建回调
    /// </summary>
    /// <param name="cell"></param>
    /// <param name="index"></param>
    private void BagViewCellCreate(DlgGridCell cell, int index)
    {
        DlgInventoryItem inventoryItem = cell.GetCellComponent<DlgInventoryItem>(0);
        if (inventoryItem != null)
        {
            inventoryItem.SetItem(mBagEquips[index].Equip);
        }
    }
    /// <summary>
    ///     装备背包选中回调
    /// </summary>
    /// <param name="cell"></param>
    /// <param name="index"></param>
    private void BagViewCellSelect(DlgGridCell cell, int index)
    {
        // Switches the selection to the equipment pack and stores the item's real slot, not its
        // list index, because the upgrade request uses the slot.
        mSelectIvtrType = IVTR_TYPE.IVTR_EQUIP_PACK;
        mSelectSlot = mBagEquips[index].Slot;
        mSelectItem = mBagEquips[index].Equip;
        SelectItem();           
    }

    /// <summary>
    ///     创建属性
    /// </summary>
    /// <param name="cell"></param>
    /// <param name="index"></param>
    private void CreateAttribute(DlgGridCell cell, int index)
    {
        // An existing wrapper is reused when the grid rebuilds its cells; only its object and
        // label bindings are replaced.
        if (ReinforceAttris[index] == null)
        {
            ReinforceAttris[index] = new DlgEquipUpgradeAttribute();
        }
        ReinforceAttris[index].AttributeCon = cell.gameObject;
        ReinforceAttris[index].AttriBaseLabel = cell.GetCellComponent<UILabel>(0);
        ReinforceAttris[index].AttriAddCurrLabel = cell.GetCellComponent<UILabel>(1);
        ReinforceAttris[index].AttriNextLabel = cell.GetCellComponent<UILabel>(2);
        ReinforceAttris[index].nextLabelPos = ReinforceAttris[index].AttriNextLabel.transform.localPosition;
    }


    /// <summary>
    ///     强化返回
    /// </summary>
    /// <param name="level">-1:失败</param>
    public void UpgradeBack(IVTR_TYPE ivtrType, int slot, int level)
    {
        // Any level other than -1 counts as success and raises the success notice; the branches
        // below then split on the same test.
        if (level != -1)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("EQUIP_UPGRADE_SUC"), DlgTipMan.MessageType.SUCCES, false);
        }
        if (level == -1)
        {
            // On failure, the worn item's cell in EquipView is redrawn through the base panel's
            // SetItemCellInfo.
            if (ivtrType == IVTR_TYPE.IVTR_EQUIPMENT && EquipView != null)
            {
                //修改身上装备强化等级页面显示
                DlgGridCell curCell = EquipView.GetCell(slot);
                if (curCell != null)
                {
                    DlgInventoryItem item = curCell.GetComponent<DlgInventoryItem>();
                    SetItemCellInfo(item, slot);
                }
            }
            // If the failed slot is the current selection, the item is read again from its pack
            // and reselected, which redraws the whole center with fresh data.
            if (ivtrType == mSelectIvtrType && slot == mSelectSlot)
            {
                UEInventory phash = UEGlobal.GetHostPack(ivtrType);
                if (phash != null)
                {
                    mSelectItem = phash.GetItem(slot) as UEIvtrEquip;
                    SelectItem();
                }
            }
        }
        else
        {
            // A successful upgrade of any other slot changes nothing in the center.
            if (ivtrType == mSelectIvtrType && slot == mSelectSlot && mSelectItem != null)
            {
                if (CurLvLabel != null)
                {
                    CurLvLabel.text = mSelectItem.GetLevelRequirement().ToString();
                }

                if (NextLvLabel != null)
                {
                    NextLvLabel.text = (mSelectItem.GetLevelRequirement() + 1).ToString();
                }

                // At or past upgrade_max, the material area is replaced by the no-upgrade tip,
                // matching UpdateCenterInfo.
                if (mSelectItem.DynaData.upgrade_level >= mSelectItem.DBEssence.upgrade_max)
                {
                    if (MaterialNode != null)
                    {
                        MaterialNode.Show(false);
                    }

                    if (NoUpgradeTip != null)
                    {
                        NoUpgradeTip.Show(true);
                    }
                }
                else
                {
                    if (MaterialNode != null)
                    {
                        MaterialNode.Show(true);
                    }

                    if (NoUpgradeTip != null)
                    {
                        NoUpgradeTip.Show(false);
                    }
                }
                if (SucPlayTween != null)
                {
                    // Handlers are cleared before adding, so repeated successes do not stack
                    // several SucessTween calls on one play.
                    SucPlayTween.onFinished.Clear();
                    EventDelegate finish = new EventDelegate(SucessTween);
                    SucPlayTween.onFinished.Add(finish);
                    SucPlayTween.Play();
                }
                else
                {
                    // With no tween, attributes are refreshed at once instead of when the tween
                    // finishes.
                    UpdateAttributeInfo();
                }

                // Runs after the level change. Once the item has reached upgrade_max,
                // UpdateMaterialInfo does nothing and the old values stay in the hidden material
                // area.
                UpdateMaterialInfo();

                if (EffectNode != null)
                {
                    UEGlobal.AddUIEffect(EffectPath, EffectNode);
                }
            }
        }
    }

    public void PackItemSwap(IVTR_TYPE ivtrType1, int slot1, IVTR_TYPE ivtrType2, int slot2)
    {
        // If either end of the move is the selected slot, that slot now holds a different object
        // (or none), so it is read again and reselected.
        if ((ivtrType1 == mSelectIvtrType && slot1 == mSelectSlot) || (ivtrType2 == mSelectIvtrType && slot2 == mSelectSlot))
        {
            UEInventory phash = UEGlobal.GetHostPack(mSelectIvtrType);
            if (phash != null)
            {
                mSelectItem = phash.GetItem(mSelectSlot) as UEIvtrEquip;
                SelectItem();
            }
        }

        // Only one equipped cell is redrawn. If both sides are equipment, the second check wins: a
        // swap of equipment slots 1 and 4 redraws cell 4.
        int slot = 0;
        bool bEquip = false;
        if (ivtrType1 == IVTR_TYPE.IVTR_EQUIPMENT)
        {
            slot = slot1;
            bEquip = true;
        }
        if (ivtrType2 == IVTR_TYPE.IVTR_EQUIPMENT)
        {
            slot = slot2;
            bEquip = true;
        }
        if (bEquip && EquipView != null)
        {
            //修改身上装备强化等级页面显示
            DlgGridCell curCell = EquipView.GetCell(slot);
            if (curCell != null)
            {
                DlgInventoryItem item = curCell.GetComponent<DlgInventoryItem>();
                SetItemCellInfo(item, slot);
            }
        }
    }

    /// <summary>
    ///     强化成功后动画闪一下
    /// </summary>
    private void SucessTween()
    {
        // Called when the success tween finishes. It fills in the new attribute values, then
        // resets each row's next-level label.
        UpdateAttributeInfo();
        for (int i = 0; i < MAX_ATTRI_NUM; i++)
        {
            ReinforceAttris[i].ResetAttriNextLabel();
        }
    }

    /// <summary>
    ///     选中装备
    /// </summary>
    public override void SelectItem()
    {
        // The base class handles the selection first; the center is then rebuilt with data
        // reloaded.
        base.SelectItem();

        //修改中间显示
        UpdateCenterInfo(true);
    }

    /// <summary>
    ///     修改中间显示
    /// </summary>
    private void UpdateCenterInfo(bool refreshData)
    {
        // The pack list always closes here, so selecting an item or closing the pack brings the
        // center back.
        if (PackNode != null)
        {
            PackNode.Show(false);
        }
        if (mSelectItem != null && mSelectItem.DBEssence.can_upgrade)
        {
            if (CenterNode != null)
            {
                CenterNode.Show(true);
            }
            if (NoEquipTip != null)
            {
                NoEquipTip.gameObject.SetActive(false);
            }
            if (CurLvLabel != null)
            {
                CurLvLabel.text = mSelectItem.GetLevelRequirement().ToString();
            }

            if (NextLvLabel != null)
            {
                NextLvLabel.text = (mSelectItem.GetLevelRequirement() + 1).ToString();
            }

            if (mSelectItem.DynaData.upgrade_level >= mSelectItem.DBEssence.upgrade_max)
            {
                if (MaterialNode != null)
                {
                    MaterialNode.Show(false);
                }

                if (NoUpgradeTip != null)
                {
                    NoUpgradeTip.Show(true);
                }
            }
            else
            {
                if (MaterialNode != null)
                {
                    MaterialNode.Show(true);
                }

                if (NoUpgradeTip != null)
                {
                    NoUpgradeTip.Show(false);
                }
            }
            // When refreshData is false, as from PackCloseBtnOnClick, attributes and materials
            // keep what they showed before the pack was opened.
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
            // The tip explains why the center is empty: nothing selected, or the selected item
            // cannot be upgraded.
            if (mSelectItem == null)
            {
                if (NoEquipTip != null)
                {
                    NoEquipTip.text = UEGlobal.GetString("EQUIP_UNDRESSED");
                }
            }
            else
            {
                if (!mSelectItem.DBEssence.can_upgrade)
                {
                    if (NoEquipTip != null)
                    {
                        NoEquipTip.text = UEGlobal.GetString("EQUIP_UPGRADE_NOT");
                    }
                }
            }
        }
    }

    /// <summary>
    ///     创建材料材料格子
    /// </summary>
    /// <param name="cell"></param>
    /// <param name="index"></param>
    private void MaterialCellCreate(DlgGridCell cell, int index)
    {
        DlgInventoryItem inventoryItem = cell.GetCellComponent<DlgInventoryItem>(0);
        if (inventoryItem != null)
        {
            // The index runs over mMaterial.material, whose length set the cell count in
            // UpdateMaterialInfo.
            inventoryItem.SetItem(UEDataUtil.GetIvrtInfo(mMaterial.material[index].itemId));
        }

        UILabel needNumLabel = cell.GetCellComponent<UILabel>(1);
        if (needNumLabel != null)
        {
            needNumLabel.text = mMaterial.material[index].itemNum.ToString();
        }

        UILabel currNumLabel = cell.GetCellComponent<UILabel>(2);
        if (currNumLabel != null)
        {
            UEHostPackSet packSet = UEGlobal.GetHostPackSet();
            // Owned count of the material across the host pack set; it shows 0 when the pack set
            // is unavailable.
            int itemNum = packSet != null ? packSet.GetItemNum(mMaterial.material[index].itemId, true) : 0;
            currNumLabel.text = itemNum.ToString();
        }
    }
    /// <summary>
    ///     材料格子点击
    /// </summary>
    /// <param name="cell"></param>
    /// <param name="index"></param>
    private void MaterialCellSelect(DlgGridCell cell, int index)
    {
        // Clicking a material cell only shows an item hover for that material id.
        UIUtility.ShowIvtrItemHover(mMaterial.material[index].itemId, DlgEquipHover.From.Other);
    }
    /// <summary>
    ///     更新属性信息
    /// </summary>
    private void UpdateAttributeInfo()
    {
        if (mSelectItem == null)
        {
            return;
        }

        // All three rows are hidden first; only rows passed to SetInfo below are filled again, so
        // an item with fewer boosted properties leaves no stale rows.
        for (int i = 0; i < MAX_ATTRI_NUM; ++i)
        {
            ReinforceAttris[i].AttributeCon.SetActive(false);
        }

        int level = mSelectItem.DynaData.upgrade_level;         //当前属性等级
        float currLv = mSelectItem.GetUpgradeRatio(level);      //当前属性等级的系数
        float nextLv = 0.0f;                                    //下一级属性的系数

        // At the cap, nextLv stays 0.0 because there is no next ratio to read.
        if (level < mSelectItem.DBEssence.upgrade_max)
        {
            nextLv = mSelectItem.GetUpgradeRatio(level + 1);
        }

        // Properties are tried in the fixed order damage, defence, HP, hit, dodge, and each
        // positive one takes the next row. With at most three rows, an item with defence, HP, hit
        // and dodge shows only the first three.
        int index = 0;
        if (mSelectItem.EquipProp.damageMax > 0 && index < MAX_ATTRI_NUM)
        {
            ReinforceAttris[index].SetInfo(mSelectItem, IVTR_BASE_PROP.DMAGE, currLv, nextLv);
            //特化区固定是在最后一级出现的，所以判断只要是最后一级时显示
            if (level == mSelectItem.DBEssence.upgrade_max - 1 && mSelectItem.DBEssence.casting_res_tid != 0)
            {
                ReinforceAttris[index].SpecialSetNextAttri(level + 1);
            }
            index++;
        }
        if (mSelectItem.EquipProp.defence > 0 && index < MAX_ATTRI_NUM)
        {
            ReinforceAttris[index].SetInfo(mSelectItem, IVTR_BASE_PROP.DEFENCE, currLv, nextLv);
            if (level == mSelectItem.DBEssence.upgrade_max - 1 && mSelectItem.DBEssence.casting_res_tid != 0)
            {
                ReinforceAttris[index].SpecialSetNextAttri(level + 1);
            }
            index++;
        }
        if (mSelectItem.EquipProp.hpAdded > 0 && index < MAX_ATTRI_NUM)
        {
            ReinforceAttris[index].SetInfo(mSelectItem, IVTR_BASE_PROP.HP, currLv, nextLv);
            if (level == mSelectItem.DBEssence.upgrade_max - 1 && mSelectItem.DBEssence.casting_res_tid != 0)
            {
                ReinforceAttris[index].SpecialSetNextAttri(level + 1);
            }
            index++;
        }
        if (mSelectItem.EquipProp.hit > 0 && index < MAX_ATTRI_NUM)
        {
            ReinforceAttris[index].SetInfo(mSelectItem, IVTR_BASE_PROP.HIT, currLv, nextLv);
            if (level == mSelectItem.DBEssence.upgrade_max - 1 && mSelectItem.DBEssence.casting_res_tid != 0)
            {
                ReinforceAttris[index].SpecialSetNextAttri(level + 1);
            }
            index++;
        }
        if (mSelectItem.EquipProp.dodge > 0 && index < MAX_ATTRI_NUM)
        {
            ReinforceAttris[index].SetInfo(mSelectItem, IVTR_BASE_PROP.DODGE, currLv, nextLv);
            if (level == mSelectItem.DBEssence.upgrade_max - 1 && mSelectItem.DBEssence.casting_res_tid != 0)
            {
                ReinforceAttris[index].SpecialSetNextAttri(level + 1);
            }
            index++;
        }
    }
    /// <summary>
    ///     更新材料信息
    /// </summary>
    private void UpdateMaterialInfo()
    {
        // Callers reach this only with mSelectItem set; at the cap nothing is loaded or redrawn.
        if (mSelectItem.DynaData.upgrade_level < mSelectItem.DBEssence.upgrade_max)
        {
            if (mSelectItem.UpgradeConfig != null)
            {
                // The config arrays are indexed by the item's level - 1: its upgrade level, or its
                // level requirement before any upgrade. For example, level 3 reads entry [2]. The
                // level must lie in 1..Length. Outside that range, mMaterial and mNeedMoney keep
                // the values they last held.
                if (mSelectItem.GetLevelRequirement() > 0 && mSelectItem.GetLevelRequirement() <= mSelectItem.UpgradeConfig.all_upgrage_material.Length)
                    mMaterial = mSelectItem.UpgradeConfig.all_upgrage_material[mSelectItem.GetLevelRequirement() - 1];
                if (mSelectItem.GetLevelRequirement() > 0 && mSelectItem.GetLevelRequirement() <= mSelectItem.UpgradeConfig.all_upgrade_momey.Length)
                    mNeedMoney = mSelectItem.UpgradeConfig.all_upgrade_momey[mSelectItem.GetLevelRequirement() - 1];
            }
            // The material grid is rebuilt with one cell per required material, whose create
            // callback reads mMaterial.
            if (mMaterial != null && MaterialView != null)
            {
                MaterialView.Init(mMaterial.material.Length, MaterialCellCreate, MaterialCellSelect);
                MaterialView.UpdateView();
            }
            if (MoneyLabel != null)
            {
                MoneyLabel.text = mNeedMoney.ToString();
            }
        }
    }
    /// <summary>
    /// /强化
    /// </summary>
    private void UpgradeOnClick()
    {
        // With nothing selected, the click does nothing and raises no notice.
        if (mSelectItem == null)
        {
            return;
        }
        
        // Level, material and money checks run first; each failure reports itself and stops the
        // click.
        if (!CheckCanUpgarede())
        {
            return;
        }

        // Extra steps apply only when this upgrade is the last one and the item has a casting
        // resource. For example, with upgrade_max 10 and a level of 9: worn gems come first, then
        // an inlaid soul, then a reset that would wipe merged items.
        if (mSelectItem.GetLevelRequirement() == (mSelectItem.DBEssence.upgrade_max - 1) && mSelectItem.DBEssence.casting_res_tid > 0)
        {
            int gemNum = mSelectItem.GetNowGemNum();
            if (mSelectIvtrType == IVTR_TYPE.IVTR_EQUIPMENT && gemNum > 0)
            {
                // The slot travels to UnlayConfirm as info1 so the gem panel can open on this
                // item.
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, UEGlobal.GetString("EQUIP_UPGRADE_GEM"),
                    UEGlobal.GetString("EQUIP_UPGRADE_TITLE"), UnlayConfirm, mSelectSlot);
            }
            else if (mSelectItem.GetInlayEquipSoul() != null)
            {
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, UEGlobal.GetString("EQUIP_UPGRADE_EQUIPSOUL"),
                    UEGlobal.GetString("EQUIP_UPGRADE_TITLE"), UnlayEquipSoulConfirm, mSelectSlot);
            }
            else if (mSelectItem.UpgradeConfig.reset_property)
            {
                // Merged items would be lost, so their count is shown and the request waits for
                // ConfirmCheck; otherwise the checks run again before sending.
                if (mSelectItem.DynaData != null && mSelectItem.DynaData.special_merge_item_num > 0)
                {
                    UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL,
                        string.Format(UEGlobal.GetString("EQUIP_UPGRADE_RECAST"), mSelectItem.DynaData.special_merge_item_num),
                        UEGlobal.GetString("EQUIP_UPGRADE_TITLE"), ConfirmCheck);
                }
                else if (CheckCanUpgarede())
                {
                    UEC2SCmd.UpgradeEquip(mSelectIvtrType, mSelectSlot, mSelectItem.Tid);
                }
            }
            else
            {
                UEC2SCmd.UpgradeEquip(mSelectIvtrType, mSelectSlot, mSelectItem.Tid);
            }
        }
        else
        {
            UEC2SCmd.UpgradeEquip(mSelectIvtrType, mSelectSlot, mSelectItem.Tid);           
        }
    }

    /// <summary>
    ///     器魂拆卸提示框
    /// </summary>
    /// <param name="whichBtn"></param>
    private void UnlayEquipSoulConfirm(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            // info1 carries the boxed slot given to PopupMsgBox; only the OK button acts on it.
            int slot = (int)info1;
            // The outer equipment tab, then the soul sub-panel, then its inlay child are shown,
            // and finally the item is selected there.
            DlgEquipMain dlgEquipMain = UEGlobal.GetUIMan().GetDialog<DlgEquipMain>();
            if (dlgEquipMain != null)
                dlgEquipMain.ShowChild(DlgEquipMain.ChildPanelEnum.equipSoul);

            DlgEquipSoul equipSoulDlg = UEGlobal.GetUIMan().GetDialog<DlgEquipSoul>();
            if (equipSoulDlg != null)
            {
                equipSoulDlg.ShowChild(DlgEquipSoul.CHILD_TYPE.EQUIP_SOUL_INLAY);
            }

            DlgEquipSoulInlay equipSoulInlayDlg = UEGlobal.GetUIMan().GetDialog<DlgEquipSoulInlay>();
            if (equipSoulInlayDlg != null)
            {
                equipSoulInlayDlg.SelectEquip(slot);
            }
        }
    }

    /// <summary>
    ///     宝石拆卸提示框
    /// </summary>
    /// <param name="whichBtn"></param>
    private void UnlayConfirm(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            // The same flow as the soul version, leading to the gem inlay panel with the slot
            // preselected.
            int slot = (int)info1;
            DlgEquipMain dlgEquipMain = UEGlobal.GetUIMan().GetDialog<DlgEquipMain>();
            if (dlgEquipMain != null)
                dlgEquipMain.ShowChild(DlgEquipMain.ChildPanelEnum.gem);

            DlgGemMain gemDlg = UEGlobal.GetUIMan().GetDialog<DlgGemMain>();
            if (gemDlg != null)
            {
                gemDlg.ShowChild(DlgGemMain.GEM_CHILD.GEM_INLAY);
            }

            DlgGemInlay gemInlayDlg = UEGlobal.GetUIMan().GetDialog<DlgGemInlay>();
            if (gemInlayDlg != null)
            {
                gemInlayDlg.SelectEquip(slot);
            }
        }
    }
    //二次确认框
    private void ConfirmCheck(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            // The checks run again on OK, so a change in level, materials or money while the box
            // was open still blocks the request.
            if (CheckCanUpgarede())
            {
                UEC2SCmd.UpgradeEquip(mSelectIvtrType, mSelectSlot, mSelectItem.Tid);
            }
        }      
    }

    /// <summary>
    ///     检查是否合法
    /// </summary>
    private bool CheckCanUpgarede()
    {
        // Each check below reports its own failure except the null case, which fails silently.
        if (mSelectItem == null)
        {
            return false;
        }

        //已强化等级限制
        if (mSelectItem.GetLevelRequirement() >= UEGlobal.GetHostPlayerLevel())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("EQUIP_UPGRADE_ERR_LV"), DlgTipMan.MessageType.ERROR, false);
            return false;
        }

        //材料
        if (mMaterial != null)
        {
            UEHostPackSet hostPack = UEGlobal.GetHostPackSet();
            long num = 0;
            // The first short material stops the scan and names that item in the error notice.
            for (int i = 0; i < mMaterial.material.Length; ++i)
            {
                num = hostPack != null ? hostPack.GetItemNum(mMaterial.material[i].itemId, true) : 0;
                if (num < mMaterial.material[i].itemNum)
                {
                    string itemName = UEGlobal.GetDataMan().GetNameByID(ID_SPACE.ID_SPACE_ESSENCE, mMaterial.material[i].itemId);
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("EQUIP_UPGRADE_NOENOUGH_ITEM"), itemName), DlgTipMan.MessageType.ERROR, false);
                    return false;
                }
            }
        }

        //金钱
        if (!UEGlobal.GetHostTreasure().CheckMoney(mNeedMoney, true))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 
    /// 打开背包按钮点击
    /// 
    /// </summary>
    private void PackBtnOnClick()
    {
        // The pack list is rebuilt first, then shown while the center's tip, materials and
        // max-level tip are hidden.
        UpdateBagEuipInfo();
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
        if (NoUpgradeTip != null)
        {
            NoUpgradeTip.Show(false);
        }
    }

    /// <summary>
    ///  关闭背包按钮点击
    /// </summary>
    private void PackCloseBtnOnClick()
    {
        // Closing the pack shows the center again from current state without reloading data;
        // UpdateCenterInfo also hides PackNode.
        UpdateCenterInfo(false);
    }
}
