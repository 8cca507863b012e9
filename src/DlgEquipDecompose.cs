/*
 * Lists every equipment item in the host's equip pack that can be decomposed. The player ticks
 * items by hand or through four filter check boxes, and the panel previews the combined materials
 * and money that decomposing them would yield. Whether an item is selected is held by the active
 * flag of its bag cell's first UISprite. mMaterialDic and mNeedMoney hold running totals that
 * AddMatrial and ReduceMatrial adjust per item, and RefreshMatrial copies those totals into the
 * material grid. DecomposeHandler sends the ticked items to the server, and DeComposeResult
 * reloads the bag, clears ticks and filters, and shows the real product counts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class DlgEquipDecompose : DlgPanel
{
    public DlgGridView _bagGridView;
    public DlgGridView _materialGridView;
    public DlgCheckBox _professionCheckBox;
    public DlgCheckBox _greenCheckBox;
    public DlgCheckBox _blueCheckBox;
    public DlgCheckBox _purpleCheckBox;
    public DlgButton _decomposeBtn;

    /// <summary>
    /// Decomposable equips in pack order; entry i matches bag grid cell i and mEquipIndex[i], so
    /// both lists are always cleared and filled together in GetDecomposeEquip.
    /// </summary>
    private List<UEIvtrEquip> mEquiplist = new List<UEIvtrEquip>();
    /// <summary>
    /// Pack slot of each entry in mEquiplist; it is sent to the server as the item's index.
    /// </summary>
    private List<int> mEquipIndex = new List<int>();
    /// <summary>
    /// Filter flags in the order profession, green (quality 2), blue (quality 3), purple (quality
    /// 4); CheckCondition selects an item if any enabled flag matches it.
    /// </summary>
    private bool[] checkCondition = new bool[4];
    /// <summary>
    /// Sum of money_decompose over the currently selected items; DecomposeHandler checks it against
    /// the host's money before sending.
    /// </summary>
    private int mNeedMoney;
    /// <summary>
    /// Supplies special_item_id, under which each equip's special_merge_item_num is totalled; when
    /// it is null those counts are skipped.
    /// </summary>
    private MERGE_EQUIP_CONFIG mMergeConfig;
    /// <summary>
    /// One aggregated output entry: MinCount and MaxCount are summed over every selected item that
    /// yields this id, and isBind is overwritten by whichever item contributed last.
    /// </summary>
    private class MaterialData
    {
        public uint itemId;
        public int MaxCount;
        public int MinCount;
        public bool isBind;
    };
    private List<MaterialData> mCurMaterialList = new List<MaterialData>();
    /// <summary>
    /// Running totals keyed by item id; mCurMaterialList is only a snapshot of its values so the
    /// grid can address entries by index.
    /// </summary>
    private Dictionary<int, MaterialData> mMaterialDic = new Dictionary<int, MaterialData>();

    /// <summary>
    /// Wires the check box and button callbacks and sets the default filters, which take effect
    /// when OnShow calls RefreshData.
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();

        _professionCheckBox.SetOnCheckCallback(ProfessionCheck);
        _greenCheckBox.SetOnCheckCallback(GreenCheck);
        _blueCheckBox.SetOnCheckCallback(BlueCheck);
        _purpleCheckBox.SetOnCheckCallback(PurpleCheck);

        _decomposeBtn.SetOnClickCallback(DecomposeHandler);

        // Defaults: profession, green and blue filters on, purple off.
        checkCondition[0] = true;
        checkCondition[1] = true;
        checkCondition[2] = true;
        checkCondition[3] = false;

        mMergeConfig = UEDataUtil.GetMergeEquipConfig(); 
    }

    /// <summary>
    /// Order matters: RefreshEquip rebuilds the list and the bag grid first, so CheckAllEquipCheck
    /// finds as many cells as equips and can apply the filters; RefreshMatrial then redraws the
    /// totals.
    /// </summary>
    public void RefreshData()
    {
        RefreshEquip();
        CheckAllEquipCheck();
        RefreshMatrial();
    }

    public override void OnShow()
    {
        base.OnShow();

        RefreshData();

        // The boxes are synced to checkCondition after RefreshData, which has already applied
        // these same filters.
        _professionCheckBox.SetChecked(checkCondition[0], false);
        _greenCheckBox.SetChecked(checkCondition[1], false);
        _blueCheckBox.SetChecked(checkCondition[2], false);
        _purpleCheckBox.SetChecked(checkCondition[3], false);
    }

    private void RefreshEquip()
    {
        GetDecomposeEquip();

        // The grid gets one cell per decomposable equip; a tap toggles the item's selection and a
        // long press shows its hover.
        _bagGridView.Init(
            mEquiplist.Count,
            EquipCellCreate,
            EquipCellSelect);
        _bagGridView.SetOnLongPressCallback(EquipCellLongPress);
        _bagGridView.UpdateView();
    }

    void EquipCellCreate(DlgGridCell cell, int index)
    {
        DlgInventoryItem item = cell.gameObject.GetComponent<DlgInventoryItem>();
        item.SetItem(mEquiplist[index]);
    }

    /// <summary>
    /// Toggles the cell's tick sprite; its previous state decides whether the item's outputs are
    /// subtracted or added, so the totals follow the visible ticks. A cell without a sprite is
    /// ignored.
    /// </summary>
    void EquipCellSelect(DlgGridCell cell, int index)
    {
        UISprite checkSprite = cell.GetCellComponent<UISprite>(0);

        if (checkSprite == null)
        {
            return;
        }

        bool bActive = checkSprite.gameObject.activeSelf;

        checkSprite.gameObject.SetActive(!bActive);

        if(bActive)
            ReduceMatrial(mEquiplist[index]);
        else
            AddMatrial(mEquiplist[index]);
        RefreshMatrial();
    }
    
    void EquipCellLongPress(DlgGridCell cell, int index)
    {
        // Guards against a grid index outside the current equip list.
        if (index < 0 || index >= mEquiplist.Count)
        {
            return;
        }

        UIUtility.ShowIvtrItemHover(mEquiplist[index], DlgEquipHover.From.Other);
    }


    /// <summary>
    /// Finds the equip by reference and ticks it, never unticks it, so calling it for an already
    /// ticked item does not count that item twice. It returns quietly if the cell or its sprite is
    /// missing or the equip is not in the list.
    /// </summary>
    public void SelectEquip(UEIvtrEquip equip)
    {
        for (int i = 0; i < mEquiplist.Count; i++)
        {
            if (mEquiplist[i] == equip)
            {
                DlgGridCell cell = _bagGridView.GetCell(i);
                if (cell == null)
                {
                    return;
                }
                UISprite checkSprite = cell.GetCellComponent<UISprite>(0);
                if (checkSprite == null)
                {
                    return;
                }
                bool bActive = checkSprite.gameObject.activeSelf;
                if (!bActive)
                {
                    checkSprite.gameObject.SetActive(true);
                    AddMatrial(equip);
                    RefreshMatrial();
                }

                break;
            }
        }
    }
    /// <summary>
    /// Each filter callback stores its flag and reapplies all filters from scratch, which discards
    /// manual ticks.
    /// </summary>
    private void ProfessionCheck(bool b)
    {
        checkCondition[0] = b;
        CheckAllEquipCheck();
    }
    private void GreenCheck(bool b)
    {
        checkCondition[1] = b;
        CheckAllEquipCheck();
    }
    private void BlueCheck(bool b)
    {
        checkCondition[2] = b;
        CheckAllEquipCheck();
    }
    private void PurpleCheck(bool b)
    {
        checkCondition[3] = b;
        CheckAllEquipCheck();
    }
    /// <summary>
    /// Rebuilds selection and totals from the filters alone. It returns without changes when the
    /// bag grid's cell count differs from mEquiplist, meaning the grid was not built for the
    /// current list.
    /// </summary>
    private void CheckAllEquipCheck()
    {
		List<DlgGridCell> cells = _bagGridView.GetCellList();
		if (null == cells || null == mEquiplist || cells.Count != mEquiplist.Count)
		{
			return;
		}
				
		// Totals are reset before re-adding, so each selected item is counted exactly once.
		mMaterialDic.Clear();
        mNeedMoney = 0;
        for (int i = 0; i < cells.Count; i++)
        {
            UISprite checkSprite = cells[i].GetCellComponent<UISprite>(0);
            bool bSelect = CheckCondition(mEquiplist[i]);

            checkSprite.gameObject.SetActive(bSelect);
            if (bSelect)
            {
                AddMatrial(mEquiplist[i]);
            }
        }
        RefreshMatrial();
    }
    /// <summary>
    /// Adds one item's outputs to the totals. If its decompose config is missing, nothing is added,
    /// including money and advance materials. Example: two items each yielding item 500 at 1 to 3
    /// give the entry 500 MinCount 2 and MaxCount 6.
    /// </summary>
    private void AddMatrial(UEIvtrEquip equipItem)
    {
        DATA_TYPE dt;
        EQUIPMENT_DECOMPOSE_CONFIG config = UEGlobal.GetGame().DataMan.GetData(equipItem.DBEssence.decompose_conf_id, ID_SPACE.ID_SPACE_CONFIG, out dt) as EQUIPMENT_DECOMPOSE_CONFIG;
        if (config == null)
        {
            return;
        }
        MaterialData materialData = null;
        for (int j = 0; j < config.output_items.Length; j++)
        {
            // Output slots with an id of zero or less are empty and skipped.
            if (config.output_items[j].item_id <= 0)
            {
                continue;
            }
            if (!mMaterialDic.TryGetValue(config.output_items[j].item_id, out materialData))
            {
                materialData = new MaterialData();
                materialData.itemId = (uint)config.output_items[j].item_id;
                materialData.MaxCount = 0;
                materialData.MinCount = 0;
                mMaterialDic.Add(config.output_items[j].item_id, materialData);
            }
            materialData.MaxCount += config.output_items[j].item_count_max;
            materialData.MinCount += config.output_items[j].item_count_min;
            materialData.isBind = config.is_bind == 1 ? true : false;
        }
        // Special merge items are a fixed amount, so MinCount and MaxCount grow by the same
        // number, and the entry is marked bound.
        if (equipItem.DynaData.special_merge_item_num != 0 && mMergeConfig != null)
        {            
            if (!mMaterialDic.TryGetValue(mMergeConfig.special_item_id, out materialData))
            {
                materialData = new MaterialData();
                materialData.itemId = (uint)mMergeConfig.special_item_id;
                materialData.MaxCount = 0;
                materialData.MinCount = 0;
                mMaterialDic.Add(mMergeConfig.special_item_id, materialData);
            }
            materialData.MaxCount += equipItem.DynaData.special_merge_item_num;
            materialData.MinCount += equipItem.DynaData.special_merge_item_num;
            materialData.isBind = true;
        }
        // Money is added only after a config was found, matching ReduceMatrial, which also returns
        // early without one.
        mNeedMoney += (int)equipItem.DBEssence.money_decompose;

        //进阶装备增加分解获得的物品及数目
        AddMaterialByEquipAdvanceInfo(equipItem);
    }

    /// <summary>
    /// Adds advance-return materials as fixed, bound amounts; non-advance equips, a null map and
    /// pairs with non-positive id or amount add nothing.
    /// </summary>
    private void AddMaterialByEquipAdvanceInfo(UEIvtrEquip equipItem)
    {
        if (equipItem == null)
        {
            return;
        }
        UEIvtrEquipAdvance equipAdvance = equipItem.GetEquipAdvanceInfo();
        if (equipAdvance == null || !equipAdvance.CanEquipAdvance())
        {
            return;
        }
        Dictionary<int, int> itemAndAmmoutDic = equipAdvance.GetEquipDecomposeReturnMaterialAndAmount();
        if (itemAndAmmoutDic == null)
        {
            return;
        }
        MaterialData materialData = null;
        var enumer = itemAndAmmoutDic.GetEnumerator();
        while(enumer.MoveNext())
        {
            if (enumer.Current.Key <= 0 || enumer.Current.Value <= 0)
            {
                continue;
            }

            if (!mMaterialDic.TryGetValue(enumer.Current.Key, out materialData))
            {
                materialData = new MaterialData();
                materialData.itemId = (uint)enumer.Current.Key;
                materialData.MaxCount = 0;
                materialData.MinCount = 0;
                mMaterialDic.Add(enumer.Current.Key, materialData);
            }
            materialData.MaxCount += enumer.Current.Value;
            materialData.MinCount += enumer.Current.Value;
            materialData.isBind = true;
        }
    }

    /// <summary>
    /// Mirror of AddMatrial. An entry whose MaxCount falls to zero or below is removed. Example:
    /// entry 500 at 2 to 6 minus an item yielding 1 to 3 leaves 1 to 3, and a second removal drops
    /// it. Ids absent from the dictionary are skipped.
    /// </summary>
    private void ReduceMatrial(UEIvtrEquip equipItem)
    {
        DATA_TYPE dt;
        EQUIPMENT_DECOMPOSE_CONFIG config = UEGlobal.GetGame().DataMan.GetData(equipItem.DBEssence.decompose_conf_id, ID_SPACE.ID_SPACE_CONFIG, out dt) as EQUIPMENT_DECOMPOSE_CONFIG;
        if (config == null)
        {
            return;
        }

        MaterialData materialData = null;
        for (int j = 0; j < config.output_items.Length; j++)
        {
            if (config.output_items[j].item_id <= 0)
            {
                continue;
            }
            if (mMaterialDic.TryGetValue(config.output_items[j].item_id, out materialData))
            {
                materialData.MaxCount -= config.output_items[j].item_count_max;
                materialData.MinCount -= config.output_items[j].item_count_min;
                if (materialData.MaxCount <= 0)
                {
                    mMaterialDic.Remove(config.output_items[j].item_id);
                }
            }
        }
        // Uses > 0 where AddMatrial uses != 0 before adjusting the special merge entry.
        if (equipItem.DynaData.special_merge_item_num > 0 && mMergeConfig != null)
        {
            if (mMaterialDic.TryGetValue(mMergeConfig.special_item_id, out materialData))
            {
                materialData.MaxCount -= equipItem.DynaData.special_merge_item_num;
                materialData.MinCount -= equipItem.DynaData.special_merge_item_num;
                if (materialData.MaxCount <= 0)
                {
                    mMaterialDic.Remove(mMergeConfig.special_item_id);
                }
            }
        }
        mNeedMoney -= (int)equipItem.DBEssence.money_decompose;

        // 减少分解进阶装备后回收的材料
        ReduceMaterialByEquipAdvanceInfo(equipItem);
    }

    /// <summary>
    /// Mirror of AddMaterialByEquipAdvanceInfo, removing an entry once its MaxCount reaches zero or
    /// below.
    /// </summary>
    private void ReduceMaterialByEquipAdvanceInfo(UEIvtrEquip equipItem)
    {
        if (equipItem == null)
        {
            return;
        }
        UEIvtrEquipAdvance equipAdvance = equipItem.GetEquipAdvanceInfo();
        if (equipAdvance == null || !equipAdvance.CanEquipAdvance())
        {
            return;
        }
        Dictionary<int, int> itemAndAmmoutDic = equipAdvance.GetEquipDecomposeReturnMaterialAndAmount();
        if (itemAndAmmoutDic == null)
        {
            return;
        }
        MaterialData materialData = null;
        var enumer = itemAndAmmoutDic.GetEnumerator();
        while(enumer.MoveNext())
        {
            if (enumer.Current.Key <= 0 || enumer.Current.Value <= 0)
            {
                continue;
            }

            if (mMaterialDic.TryGetValue(enumer.Current.Key, out materialData))
            {
                materialData.MaxCount -= enumer.Current.Value;
                materialData.MinCount -= enumer.Current.Value;
                if (materialData.MaxCount <= 0)
                {
                    mMaterialDic.Remove(enumer.Current.Key);
                }
            }
        }
    }

    /// <summary>
    /// Copies the dictionary values into mCurMaterialList in enumeration order and re-initialises
    /// the material grid with that count, so cell i shows mCurMaterialList[i].
    /// </summary>
    private void RefreshMatrial()
    {
        mCurMaterialList.Clear();

        var enumer = mMaterialDic.GetEnumerator();
        while (enumer.MoveNext())
        {
            mCurMaterialList.Add(enumer.Current.Value);
        }
        _materialGridView.Init(
           mCurMaterialList.Count,
           MaterialCreate,
           MaterialSelect);
        _materialGridView.UpdateView();
    }

    /// <summary>
    /// Builds a display item for the material id, applies its bind flag and labels the range as
    /// "min~max", for example "2~6".
    /// </summary>
    private void MaterialCreate(DlgGridCell cell, int index)
    {

        DlgInventoryItem item = cell.GetComponent<DlgInventoryItem>();
        if (item != null)
        {
            UEIvtrItem ivtrItem = UEIvtrItem.CreateItem(mCurMaterialList[index].itemId, 0, 2, null);
            ivtrItem.SetBind(mCurMaterialList[index].isBind);
            item.SetItem(ivtrItem);
            StringBuilder content = new StringBuilder();
            content.Append(mCurMaterialList[index].MinCount.ToString());
            content.Append("~");
            content.Append(mCurMaterialList[index].MaxCount.ToString());
            if (item._countLabel != null)
                item._countLabel.text = content.ToString();
        }
    }

    private void MaterialSelect(DlgGridCell cell, int index)
    {
        // Guards against a grid index outside the snapshot list.
        if(index<0 || index>= mCurMaterialList.Count)
        {
            return;
        }
        UIUtility.ShowIvtrItemHover(mCurMaterialList[index].itemId, DlgEquipHover.From.Other);
    }

    /// <summary>
    /// Scans every slot of the equip pack, keeping items that are UEIvtrEquip and report
    /// CanDecompose, together with their slot numbers.
    /// </summary>
    private void GetDecomposeEquip()
    {
        mEquiplist.Clear();
        mEquipIndex.Clear();
        UEInventory inv = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK);
        int nSize = inv.GetSize();

        for (int nPacketIndex = 0; nPacketIndex < nSize; ++nPacketIndex)
        {
            UEIvtrItem item = inv.GetItem(nPacketIndex, false);
            if (item == null)
                continue;

            UEIvtrEquip equip = item as UEIvtrEquip;
            if (equip == null)
                continue;

            if (equip.CanDecompose())
            {
                mEquiplist.Add(equip);
                mEquipIndex.Add(nPacketIndex);
            }
        }
    }

    /// <summary>
    /// Filters are combined with OR. With purple off, a quality-4 item is selected only if the
    /// profession filter picks it.
    /// </summary>
    private bool CheckCondition(UEIvtrEquip equip)
    {
        if (checkCondition[0] && CheckPrefession(equip))
        {
            return true;
        }        
        if (checkCondition[1] && CheckQuality(equip, 2))
        {
            return true;
        }
        if (checkCondition[2] && CheckQuality(equip, 3))
        {
            return true;
        }
        if (checkCondition[3] && CheckQuality(equip, 4))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// ProfReq is used as a bit mask indexed by profession. For profession 3 the bit is 0x8; the
    /// equip matches when that bit is clear and the equip is bound.
    /// </summary>
    private bool CheckPrefession(UEIvtrEquip equip)
    {
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        long temp = equip.ProfReq & (0x00000001 << (int)player.Profession);
        if (temp == 0 && equip.IsBind())
        {
            return true;
        }
        return false;
    }

    private bool CheckQuality(UEIvtrEquip equip, int quality)
    {
        return equip.Quality == quality;
    }

    /// <summary>
    /// Collects ticked cells into requests of tid and pack slot. Nothing is sent when none are
    /// ticked, more than 100 are ticked (a notification is shown), the treasure object is missing
    /// or CheckMoney fails for mNeedMoney.
    /// </summary>
    private void DecomposeHandler()
    {
        List<DlgGridCell> cells = _bagGridView.GetCellList();
        List<UEGSC2SDecomposeEquip.EQUIP> equips=new List<UEGSC2SDecomposeEquip.EQUIP>();
        for (int i=0;i<cells.Count;i++)
        {
            UISprite checkSprite=cells[i].GetCellComponent<UISprite>(0);
            if( checkSprite!=null &&checkSprite.gameObject.activeSelf)
            {
                UEGSC2SDecomposeEquip.EQUIP equip;
                equip=new UEGSC2SDecomposeEquip.EQUIP();
                equip.tid=mEquiplist[i].Tid;
                // The pack slot is narrowed to short for the request.
                equip.index=(short)mEquipIndex[i];
                equips.Add(equip);
            }
        }
        if(equips.Count==0)
        {
            return;
        }
        if (equips.Count > 100)
        {
            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("DECOMPOSE_TOOMUCH"), 100), DlgTipMan.MessageType.ERROR);
            return;
        }
        if(UEGlobal.GetHostTreasure()==null || !UEGlobal.GetHostTreasure().CheckMoney(mNeedMoney, true))
        {
            return;
        }
       
        // The list is copied into an array because CmdEquipDeCompose takes an array.
        UEGSC2SDecomposeEquip.EQUIP[] arrEquip=new UEGSC2SDecomposeEquip.EQUIP[equips.Count];
        for (int i = 0; i < equips.Count;i++)
        {
            arrEquip[i]=equips[i];
        }
        UEC2SCmd.CmdEquipDeCompose(arrEquip);
    }

    /// <summary>
    /// Rebuilds the bag from the pack and clears all filters and ticks. It then writes actual
    /// product counts into material cells matched by item id; cells whose id is not among the
    /// products keep their "min~max" text.
    /// </summary>
    public void DeComposeResult(UEGSS2CEquipDecompose.PRODUCT[] products)
    {
        RefreshEquip();
        Array.Clear(checkCondition, 0, checkCondition.Length);
        _professionCheckBox.SetChecked(false,false);
        _greenCheckBox.SetChecked(false, false);
        _blueCheckBox.SetChecked(false, false);
        _purpleCheckBox.SetChecked(false, false);
        List<DlgGridCell> checkcells = _bagGridView.GetCellList();
        for (int i = 0; i < checkcells.Count; i++)
        {
            UISprite checkSprite = checkcells[i].GetCellComponent<UISprite>(0);
            if (checkSprite != null)
            {
                checkSprite.gameObject.SetActive(false);
            }
        }

        List<DlgGridCell> cells = _materialGridView.GetCellList();
        for (int i=0;i<cells.Count;i++)
        {
            DlgInventoryItem item = cells[i].GetComponent<DlgInventoryItem>();
            if (item == null|| item._countLabel ==null)
                continue;
            for (int j=0;j< products.Length;j++)
            {
                // Relies on material cell i still matching mCurMaterialList[i], which holds while
                // RefreshMatrial has not run since the request.
                if(products[j].tid==mCurMaterialList[i].itemId)
                {
                    item._countLabel.text = products[j].count.ToString();
                }
            }
        }
        // Totals restart from zero for the next selection, while the material grid keeps showing
        // the results until RefreshMatrial runs again.
        mMaterialDic.Clear();
        mNeedMoney = 0;

    }

    /// <summary>
    /// Drops the lists and dictionary when the panel is destroyed.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        mEquiplist = null;
        mEquipIndex = null;
        mCurMaterialList = null;
        mMaterialDic  = null;
    }
}
