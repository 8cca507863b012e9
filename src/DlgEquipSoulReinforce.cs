/*
 * Drives an equip-soul reinforcement panel. It lists souls inlaid in worn equipment and loose
 * souls in the equip pack, filtered by star or by equipment part. For the selected soul it shows
 * the current and next level, a preview of the base property, and the material cost. It then sends
 * the reinforce request to the server. OnPostInit wires the controls and selects the star filter,
 * which fills the soul list through GetPackEquipSoul. ShowSoulInfo redraws the details and
 * snapshots the properties before reinforcing, so that ReinforceRe can compare them with the
 * server's result. Tick refreshes the scroll arrows of the visible filter list about every 300 ms.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class DlgEquipSoulReinforce:DlgPanel
{
    public DlgCheckBox StarCheckBox;
    public DlgCheckBox TypeCheckBox;

    public DlgScrollView StarView;
    public DlgScrollView TypeView;
    public DlgScrollView SoulView;

    public UILabel NameLabel;
    public DlgEquipSoulItem SoulItem;
    public UISprite PartIcon;
    public UILabel CurLvLabel;
    public GameObject NextNode;
    public UILabel NextLVLabel;
    public GameObject LvStageNode;
    public DlgEquipSoulPropCell BaseProp;
    public DlgGridView AddonPropView;

    public GameObject ReinforceNode;
    public UILabel NeedMaterialLabel;
    public UILabel HaveMaterialLabel;
    public DlgInventoryItem MaterialItem;
    public DlgButton MaterialHoverBtn;
    public GameObject MaxReinforceNode;
    public DlgButton ReinforceBtn;
    public DlgButton HelpBtn;
    public GameObject ExplainNode;

    public GameObject FirstNode;
    public GameObject EndNode;


    public class EquipSoulInfo
    {
        /// <summary>
        /// Slot index inside the pack named by IvtrType. Together with IvtrType, it is how
        /// ReinforceRe matches a server result to a list entry.
        /// </summary>
        public int Solt;
        public UEIvtrEquipSoul EquipSoul;
        public bool IsChecked;
        public IVTR_TYPE IvtrType;
        /// <summary>
        /// Template id of the equipment that holds the soul. It is 0 for loose souls in the equip
        /// pack, and it is sent as-is in the reinforce command.
        /// </summary>
        public uint EquipTid;
    }
    /// <summary>
    /// Which filter list is active. Only one of StarView and TypeView is shown at a time.
    /// </summary>
    public enum filter_type
    {
        star = 0,
        type = 1,
    }

    /// <summary>
    /// Souls inlaid in equipment come first and loose pack souls follow, each group sorted by
    /// SoulSort. Cell i of SoulView shows entry i, so the indices must stay aligned.
    /// </summary>
    private List<EquipSoulInfo> mPackSoulLst = new List<EquipSoulInfo>();
    /// <summary>
    /// Null when nothing is selected. It points at an entry of mPackSoulLst, so ReinforceRe
    /// updating that entry also updates the selection.
    /// </summary>
    private EquipSoulInfo mCurrentEquipSoul = null;
    /// <summary>
    /// Material item currently shown in MaterialItem. MateiralHoverOnClick uses it to open the item
    /// hover.
    /// </summary>
    private uint mCurMatiralId;
    //预览信息
    private int mPreReinforceLv = 0;
    /// <summary>
    /// Clones of the selected soul's properties, taken in ShowSoulInfo before a reinforce. They
    /// keep the old values after the soul object changes.
    /// </summary>
    private AddonProp mPreBaseProp = null;
    private List<AddonProp> mPreAddonLst = new List<AddonProp>();
    
    /// <summary>
    /// Drives the periodic RefreshArrow in Tick. It is created in OnPostInit, so Tick does nothing
    /// before that.
    /// </summary>
    private UECounter mtickCounter = null;

    public override void OnPostInit()
    {
        base.OnPostInit();

        if (ReinforceBtn != null)
        {
            ReinforceBtn.SetOnClickCallback(ReinforceBtnOnClick);
        }

        if(StarCheckBox != null)
        {
            StarCheckBox.SetOnCheckCallback(StarCheckCallBack);
        }

        if (TypeCheckBox != null)
        {
            TypeCheckBox.SetOnCheckCallback(TypeCheckCallBack);
        }

        if(StarView != null)
        {
            // One cell per star count plus cell 0, which means all stars. StarCellCreate draws
            // cell 0 as a sprite and the others as star labels.
            StarView.Init(UEDataUtil.GetSpecialIDConfig().equip_soul_open_max_star+1, StarCellCreate, StarCellSelect);
            StarView.UpdateView(-1);
        }
        if (TypeView != null)
        {
            // Cell 0 means all parts. Cells 1 to 9 map to inlay mask bits 0 to 8 in TypeCellCreate
            // and FilterSoul.
            TypeView.Init(10, TypeCellCreate, TypeCellSelect);
            TypeView.UpdateView(-1);
        }
        if (StarCheckBox != null)
        {
            // Checking the star box runs StarCheckCallBack, which unchecks the type box and
            // selects star cell 0, so the panel opens listing every soul.
            StarCheckBox.SetChecked(true, true);
        }
        if(MaterialHoverBtn != null)
        {
            MaterialHoverBtn.SetOnClickCallback(MateiralHoverOnClick);
        }
        if(HelpBtn != null)
        {
            // The explanation is visible only while the help button is held down.
            HelpBtn.SetOnPressDownCallback(HelpPressDown);
            HelpBtn.SetOnPressUpCallback(HelpPressUp);
        }
        if(ExplainNode != null)
        {
            ExplainNode.SetActive(false);
        }

        mtickCounter = new UECounter();
        // The counter is fed milliseconds from Tick, so this is roughly a 300 ms interval.
        mtickCounter.period = 300;

        RefreshArrow();
    }

    void HelpPressDown()
    {
        if(ExplainNode != null)
        {
            ExplainNode.SetActive(true);
        }
    }

    void HelpPressUp()
    {
        if (ExplainNode != null)
        {
            ExplainNode.SetActive(false);
        }
    }

    /// <summary>
    /// The star and type boxes act as a pair. Whatever the star box's new state is, the type box
    /// takes the opposite, and the matching filter list is shown.
    /// </summary>
    protected virtual void StarCheckCallBack(bool check)
    {
        if(TypeCheckBox != null)
        {
            // The checkbox is set here with false as the second argument, unlike the true passed
            // during OnPostInit.
            TypeCheckBox.SetChecked(!check, false);
        }
        if (check)
        {
            FilterChange(filter_type.star);
        }
        else
        {
            FilterChange(filter_type.type);
        }
    }

    protected virtual void TypeCheckCallBack(bool check)
    {
        if (StarCheckBox != null)
        {
            StarCheckBox.SetChecked(!check, false);
        }
        if (check)
        {
            FilterChange(filter_type.type);
        }
        else
        {
            FilterChange(filter_type.star);
        }
    }

    /// <summary>
    /// Shows only the list for the chosen filter and selects its cell 0. Its select callback then
    /// rebuilds the soul list with no filtering.
    /// </summary>
    void FilterChange(filter_type type)
    {
        if(TypeView != null)
        {
            TypeView.Show(type == filter_type.type? true: false);
            if(type == filter_type.type)
            {
                TypeView.SelectCell(0, true);
            }
        }
        if (StarView != null)
        {
            StarView.Show(type == filter_type.star ? true : false);
            if (type == filter_type.star)
            {
                StarView.SelectCell(0, true);
            }
        }
    }

    void StarCellCreate(DlgGridCell cell, int index)
    {
        UILabel mlabel = cell.GetCellComponent<UILabel>(1);

        UISprite mSprite = cell.GetCellComponent<UISprite>(2);
        if (index == 0)
        {
            if (mlabel != null)
            {
                mlabel.gameObject.SetActive(false);
            }
            if(mSprite != null)
            {
                mSprite.gameObject.SetActive(true);
            }
        }
        else
        {
            if (mlabel != null)
            {
                mlabel.gameObject.SetActive(true);
                // Non-zero cells show their index as the star count, formatted through the
                // localized star string.
                mlabel.text = string.Format(UEGlobal.GetString("EQUIP_SOUL_PROP_STAR"), index);
            }
            if (mSprite != null)
            {
                mSprite.gameObject.SetActive(false);
            }
        } 
    }

    void StarCellSelect(DlgGridCell cell, int index)
    {
        GetPackEquipSoul(filter_type.star, index);
    }

    void TypeCellCreate(DlgGridCell cell, int index)
    {
        UISprite mSprite = cell.GetCellComponent<UISprite>(0);
        if (index == 0)
        {
            UEUITools.SetSpriteName(mSprite, "Equip_Soul_All");
        }
        else
        {
            // Cell index 1 maps to mask bit 0. For example, cell 3 gets the default icon for mask
            // 1 << 2 = 4.
            int iconIndex = index-1;
            UEUITools.SetSpriteName(mSprite, UIUtility.GetEquipDefaultIcon((uint)1 << iconIndex));
        }
    }

    void TypeCellSelect(DlgGridCell cell, int index)
    {
        GetPackEquipSoul(filter_type.type, index);
    }
    
    /// <summary>
    /// Rebuilds mPackSoulLst from both packs for the given filter and cell index, and clears the
    /// selection. The equipment pack supplies souls inlaid in worn equipment. Each entry stores the
    /// equipment slot and template id.
    /// </summary>
    void GetPackEquipSoul(filter_type filter,int index)
    {
        mPackSoulLst.Clear();
        UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIPMENT);

        for (int i = 0; i < pack.GetSize(); i++)
        {
            UEIvtrItem item = pack.GetItem(i);
            // Only equipment items are examined here. Equipment without an inlaid soul gives a
            // null soul, which FilterSoul rejects.
            if (item == null || item.ClassID != IVTR_ITEMCLASS.ICID_EQUIP)
            {
                continue;
            }

            UEIvtrEquip itemEquip = item as UEIvtrEquip;
            UEIvtrEquipSoul itemSoul = itemEquip.GetInlayEquipSoul();
            if (FilterSoul(itemSoul, filter, index))
            {
                EquipSoulInfo info = new EquipSoulInfo();
                info.Solt = i;
                info.EquipSoul = itemSoul;
                info.IvtrType = IVTR_TYPE.IVTR_EQUIPMENT;
                info.EquipTid = item.Tid;
                mPackSoulLst.Add(info);
            }
        }

        // Equipped souls are sorted as their own group before loose souls are appended, so they
        // always appear above loose souls in the list.
        mPackSoulLst.Sort(SoulSort);

        List<EquipSoulInfo> SoulLst = new List<EquipSoulInfo>();
        pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK);

        for (int i = 0; i < pack.GetSize(); i++)
        {
            UEIvtrItem item = pack.GetItem(i);
            if (item == null || item.ClassID != IVTR_ITEMCLASS.ICID_EQUIPSOUL)
            {
                continue;
            }

            if (FilterSoul(item as UEIvtrEquipSoul, filter, index))
            {
                EquipSoulInfo info = new EquipSoulInfo();
                info.Solt = i;
                info.EquipSoul = item as UEIvtrEquipSoul;
                info.IvtrType = IVTR_TYPE.IVTR_EQUIP_PACK;
                // Loose souls have no holding equipment, so EquipTid is 0.
                info.EquipTid = 0;
                SoulLst.Add(info);
            }
        }
        SoulLst.Sort(SoulSort);

        mPackSoulLst.AddRange(SoulLst);

        // The old selection is dropped because its index may no longer match the rebuilt list.
        mCurrentEquipSoul = null;
        if (SoulView != null)
        {
            SoulView.Init(mPackSoulLst.Count, SoulCellCreate, SoulCellSelect);
            SoulView.UpdateView(0);
        }

        // Only the empty case calls ShowSoulInfo here, to reset the detail panel to its
        // placeholder state. Otherwise the details change through SoulCellSelect.
        if(mPackSoulLst.Count == 0)
        {
            ShowSoulInfo();
        }
        
    }

    /// <summary>
    /// Orders souls by descending star count, then score, then reinforce level, then template id.
    /// For example, two 5-star souls with equal score and levels 3 and 1 place level 3 first. A
    /// pair with a null soul compares as equal.
    /// </summary>
    int SoulSort(EquipSoulInfo soulA, EquipSoulInfo soulB)
    {
        if(soulA.EquipSoul == null || soulB.EquipSoul == null)
        {
            return 0;
        }
        if (soulA.EquipSoul.Star > soulB.EquipSoul.Star)
        {
            return -1;
        }
        else if (soulA.EquipSoul.Star < soulB.EquipSoul.Star)
        {
            return 1;
        }
        else
        {
            if (soulA.EquipSoul.GetScore() > soulB.EquipSoul.GetScore())
            {
                return -1;
            }
            else if (soulA.EquipSoul.GetScore() < soulB.EquipSoul.GetScore())
            {
                return 1;
            }
            else
            {
                if (soulA.EquipSoul.GetReinforceLv() > soulB.EquipSoul.GetReinforceLv())
                {
                    return -1;
                }
                else if (soulA.EquipSoul.GetReinforceLv() < soulB.EquipSoul.GetReinforceLv())
                {
                    return 1;
                }
                else
                {
                    if (soulA.EquipSoul.Tid > soulB.EquipSoul.Tid)
                    {
                        return -1;
                    }
                    else if (soulA.EquipSoul.Tid < soulB.EquipSoul.Tid)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }

                }
            }
        }
    }

    void SoulCellCreate(DlgGridCell cell ,int index)
    {
        DlgEquipSoulItem item = cell.GetCellComponent<DlgEquipSoulItem>(0);
        if(item != null)
        {
            item.SetItem(mPackSoulLst[index].EquipSoul);
            // Flags cells whose soul is inlaid in worn equipment, as opposed to a loose soul in
            // the equip pack.
            item.SetIsEquiped(mPackSoulLst[index].IvtrType == IVTR_TYPE.IVTR_EQUIPMENT ? true :false);
        }
    }

    void SoulCellSelect(DlgGridCell cell, int index)
    {
        mCurrentEquipSoul = mPackSoulLst[index];
        
        ShowSoulInfo();
    }

    
    /// <summary>
    /// Redraws the detail side for mCurrentEquipSoul and resets then refills the preview snapshot.
    /// With no selection it shows placeholder text, a disabled button and the default material. A
    /// soul at max level hides the cost area. Otherwise it shows the next level, a preview of the
    /// base property and the material cost. It ends by sizing the addon grid.
    /// </summary>
    void ShowSoulInfo()
    {
        mPreReinforceLv = 0;
        mPreBaseProp = null;

        // Four empty addon rows are shown when nothing is selected or the soul has no addons.
        int addonCount = 4;
        if (mCurrentEquipSoul == null || mCurrentEquipSoul.EquipSoul == null)
        {
            if (NameLabel != null)
            {
                NameLabel.text = UEGlobal.GetString("EQUIP_SOUL_DEFAULT_NAME");
            }
            if (SoulItem != null)
            {
                SoulItem.SetItem(null);
            }
            // The placeholder part icon uses the default icon for mask bit 0.
            UEUITools.SetSpriteName(PartIcon, UIUtility.GetEquipDefaultIcon(1));
            if (CurLvLabel != null)
            {
                CurLvLabel.text = "0";
            }
            if (NextNode != null)
            {
                NextNode.SetActive(false);
            }
            if(BaseProp != null)
            {
                BaseProp.SetPropInfo(null);
            }
            if (ReinforceNode != null)
            {
                ReinforceNode.SetActive(true);
            }
            if(ReinforceBtn != null)
            {
                ReinforceBtn.SetEnable(false);
            }
            if (MaxReinforceNode != null)
            {
                MaxReinforceNode.SetActive(false);
            }
            if (NeedMaterialLabel != null)
            {
                NeedMaterialLabel.text = string.Empty;
            }

            // With nothing selected, the material shown is the client config's default id with its
            // owned count. The need label stays empty.
            mCurMatiralId = 0;
            int haveNum = 0;
            if(UEGlobal.GetClientSpecialConf() != null)
            {
                mCurMatiralId = UEGlobal.GetClientSpecialConf().EquipSoulDefaultId;
                UEHostPackSet hostPackSet = UEGlobal.GetHostPackSet();
                if (hostPackSet != null)
                {
                    haveNum = hostPackSet.GetItemNum(mCurMatiralId);
                }

            }
            if (HaveMaterialLabel != null)
            {
                HaveMaterialLabel.text = string.Format(UEGlobal.GetString("OWN"), haveNum);
            }
            if (MaterialItem != null)
            {
                MaterialItem.SetItem(mCurMatiralId);
            }
        }
        else
        {
            if (ReinforceBtn != null)
            {
                ReinforceBtn.SetEnable(true);
                ReinforceBtn.SetGray(false);
            }

            if (NameLabel != null)
            {
                NameLabel.text = mCurrentEquipSoul.EquipSoul.Name;
            }
            if (SoulItem != null)
            {
                SoulItem.SetItem(mCurrentEquipSoul.EquipSoul);
            }
            UEUITools.SetSpriteName(PartIcon, UIUtility.GetEquipDefaultIcon(mCurrentEquipSoul.EquipSoul.GetInlayMask()));

            int curLv = mCurrentEquipSoul.EquipSoul.GetReinforceLv();
            mPreReinforceLv = curLv;
            if (mCurrentEquipSoul.EquipSoul.IsReinforceMax())
            {
                //满级
                if (CurLvLabel != null)
                {
                    CurLvLabel.text = string.Format(UEGlobal.GetString("EQUIP_SOUL_MAX_LV"), curLv);
                }
                if (NextNode != null)
                {
                    NextNode.SetActive(false);
                }
                if (BaseProp != null)
                {
                    BaseProp.SetPropInfo(mCurrentEquipSoul.EquipSoul.BaseAddonProp);
                }
                if (ReinforceNode != null)
                {
                    ReinforceNode.SetActive(false);
                }
                if (MaxReinforceNode != null)
                {
                    MaxReinforceNode.SetActive(true);
                }
            }
            else
            {
                if(LvStageNode != null)
                {
                    // The stage marker shows whether reaching the next level counts as a level
                    // stage for this soul.
                    LvStageNode.SetActive(mCurrentEquipSoul.EquipSoul.IsReinforceLvStage(curLv+1));
                }
                if (CurLvLabel != null)
                {
                    CurLvLabel.text = mCurrentEquipSoul.EquipSoul.GetReinforceLv().ToString();
                }
                if (NextNode != null)
                {
                    NextNode.SetActive(true);
                }
                if (NextLVLabel != null)
                {
                    NextLVLabel.text = (curLv + 1).ToString();
                }
                if (BaseProp != null && mCurrentEquipSoul.EquipSoul.DynaData != null && mCurrentEquipSoul.EquipSoul.DynaData.baseProp != null
                    && mCurrentEquipSoul.EquipSoul.DBEssence != null)
                {
                    // The preview scales the stored base ratio for the next level: ratio * (1 +
                    // nextLv * upgarade_ratio). For example, ratio 0.5, current level 2 and
                    // upgarade_ratio 0.1 give 0.5 * (1 + 3 * 0.1) = 0.65. If the config is
                    // missing, the ratio stays 0 and the preview value is 0.
                    float ratio = mCurrentEquipSoul.EquipSoul.DynaData.base_prop_ratio;
                    int reinfoceLv = mCurrentEquipSoul.EquipSoul.GetReinforceLv() + 1;
                    float reinforceRatio = 0;
                    var id = mCurrentEquipSoul.EquipSoul.DBEssence.id_enhance_conf;
                    DATA_TYPE type;
                    EQUIPSOUL_REINFORCE_CONFIG reinforceConf = UEGlobal.GetDataMan().GetData(id, ID_SPACE.ID_SPACE_CONFIG, out type) as EQUIPSOUL_REINFORCE_CONFIG;
                    if (reinforceConf != null)
                    {
                        reinforceRatio = ratio * (1 + reinfoceLv * reinforceConf.upgarade_ratio);
                    }

                    //动态计算后的属性
                    var conf = UEGlobal.GetDataMan().GetData(mCurrentEquipSoul.EquipSoul.DynaData.baseProp.id, ID_SPACE.ID_SPACE_CONFIG, out type) as REFINE_ADDON_CONFIG;
                    if (conf != null)
                    {
                        AddonProp addonProp = new AddonProp();
                        addonProp.refineAddonConf = conf;
                        addonProp.type = conf.prop_type;
                        // A diff of 0 marks an integer property. Its preview is truncated by the
                        // int cast: high 200 at ratio 0.65 gives 130.
                        addonProp.isInt = (conf.diff == 0);
                        if (conf.diff == 0)
                        {
                            addonProp.intValue = (int)(conf.high * reinforceRatio);
                        }
                        else
                        {
                            addonProp.floatValue = conf.high * reinforceRatio;
                        }
                        // Passes both the current base property and the computed next-level value
                        // for display side by side. If the config lookup fails, BaseProp is left
                        // as it was.
                        BaseProp.SetPropInfo(mCurrentEquipSoul.EquipSoul.BaseAddonProp, addonProp);
                    }


                }
                if (ReinforceNode != null)
                {
                    ReinforceNode.SetActive(true);
                }
                if (MaxReinforceNode != null)
                {
                    MaxReinforceNode.SetActive(false);
                }
                
                uint itemId;
                int itemNum;
                int costNum = 0;
                // The cost comes from the config entry for the current level. When GetMaterial
                // finds none, the id and count are both 0.
                GetMaterial(out itemId, out itemNum);
                mCurMatiralId = itemId;
                if (MaterialItem != null)
                {
                    MaterialItem.SetItem(itemId);
                }
                UEHostPackSet hostPackSet = UEGlobal.GetHostPackSet();
                if (hostPackSet != null)
                {
                    costNum = hostPackSet.GetItemNum(itemId);
                }
                if (HaveMaterialLabel != null)
                {
                    HaveMaterialLabel.text = string.Format(UEGlobal.GetString("OWN"), costNum);
                }
                if (NeedMaterialLabel != null)
                {
                    NeedMaterialLabel.text = string.Format(UEGlobal.GetString("CONSUME"), itemNum);
                }
                if (NeedMaterialLabel != null)
                {
                    // The need label turns green when the owned count covers the cost and red when
                    // it does not. For example, owning 4 against a cost of 5 shows red.
                    if(costNum>=itemNum)
                    {
                        NeedMaterialLabel.color = Color.green;
                    }
                    else
                    {
                        NeedMaterialLabel.color = Color.red;
                    }
                }
                
            }
            // Snapshot of the properties as they are before reinforcing. Clones are kept because
            // the soul's own lists can change after the server result, and ReinforceRe needs the
            // old values for the success dialog.
            if (mCurrentEquipSoul.EquipSoul.BaseAddonProp != null)
            {
                mPreBaseProp = mCurrentEquipSoul.EquipSoul.BaseAddonProp.Clone();
            }
            mPreAddonLst.Clear();
            for(int i=0; i<mCurrentEquipSoul.EquipSoul.AddonPropLst.Count; i++)
            {
                mPreAddonLst.Add(mCurrentEquipSoul.EquipSoul.AddonPropLst[i].Clone());
            }
            if(mCurrentEquipSoul.EquipSoul.AddonPropLst.Count>0)
            {
                addonCount = mCurrentEquipSoul.EquipSoul.AddonPropLst.Count;
            }
            
        }
        if (AddonPropView != null)
        {
            AddonPropView.Init(addonCount, AddonPropCellCreate);
            AddonPropView.UpdateView(-1);
        }
        
    }

    /// <summary>
    /// Looks up the reinforce config through the soul's enhance config id, then reads the entry
    /// indexed by the current level, so level 0 uses items[0]. It returns false and leaves 0 and 0
    /// when there is no soul, no config, or no entry for that level.
    /// </summary>
    bool GetMaterial(out uint itemId,out int itemNum)
    {
        itemId = 0;
        itemNum = 0;
        if (mCurrentEquipSoul != null && mCurrentEquipSoul.EquipSoul != null
            && mCurrentEquipSoul.EquipSoul.DBEssence != null)
        {
            int reinfoceLv = mCurrentEquipSoul.EquipSoul.GetReinforceLv();
            var id = mCurrentEquipSoul.EquipSoul.DBEssence.id_enhance_conf;
            DATA_TYPE type;
            EQUIPSOUL_REINFORCE_CONFIG reinforceConf = UEGlobal.GetDataMan().GetData(id, ID_SPACE.ID_SPACE_CONFIG, out type) as EQUIPSOUL_REINFORCE_CONFIG;

            if (reinforceConf != null && reinfoceLv < reinforceConf.items.Length)
            {
                itemId = reinforceConf.items[reinfoceLv].reinforce_item_id;
                itemNum = (int)reinforceConf.items[reinfoceLv].reinforce_item_num;

                return true;
            }
        }
        return false;
    }
    void AddonPropCellCreate(DlgGridCell cell, int index)
    {
        DlgEquipSoulPropCell equipSoulProp = cell.GetCellComponent<DlgEquipSoulPropCell>(0);
        if (equipSoulProp != null)
        {
            var soul = (mCurrentEquipSoul == null) ? null : mCurrentEquipSoul.EquipSoul;
            // Rows past the soul's addon count, and the placeholder rows used when nothing is
            // selected, show an empty property.
            if (soul == null || index >= soul.AddonPropLst.Count)
            {
                equipSoulProp.SetPropInfo(null);
            }
            else
            {
                equipSoulProp.SetPropInfo(soul.AddonPropLst[index]);
            }

        }

    }

    /// <summary>
    /// Returns whether a non-null soul passes the filter. Index 0 accepts everything. The star
    /// filter needs an exact star match. The type filter tests the soul's inlay mask against a bit
    /// derived from the cell index.
    /// </summary>
    bool FilterSoul(UEIvtrEquipSoul soul, filter_type filter, int index)
    {
        if (soul == null)
        {
            return false;
        }
        if (index == 0)
        {
            return true;
        }
        else if (filter == filter_type.star)
        {
            if ((int)soul.Star == index)
            {
                return true;
            }
        }
        else if (filter == filter_type.type)
        {
            int iconIndex = index-1;
            int mask = 0;
            // Bits 8 and 9 share one cell. Cell 9 gives iconIndex 8 and mask (1 << 8) + (1 << 9) =
            // 768, so a soul with either bit set passes.
            if (iconIndex == 8 || iconIndex == 9)
            {
                mask = (1 << 8) + (1 << 9);
            }
            else
            {
                mask = 1 << iconIndex;
            }

            if ((soul.GetInlayMask() & mask) != 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Blocks the request at max level or when the owned material is below the cost, showing an
    /// error notice in both cases. Otherwise it sends the command with the soul's pack type, slot,
    /// holding equipment id and soul template id.
    /// </summary>
    void ReinforceBtnOnClick()
    {
        if(mCurrentEquipSoul == null)
        {
            return;
        }
        if(mCurrentEquipSoul.EquipSoul.IsReinforceMax())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("EQUIP_SOUL_REINFORCE_ERR_LV"), DlgTipMan.MessageType.ERROR);
            return;
        }
        uint itemId;
        int num;
        int costNum = 0;
        GetMaterial(out itemId, out num);
        UEHostPackSet hostPackSet = UEGlobal.GetHostPackSet();
        if (hostPackSet != null)
        {
            costNum = hostPackSet.GetItemNum(itemId);
        }
        
        if(costNum<num)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("EQUIP_SOUL_REINFORCE_ERR"), DlgTipMan.MessageType.ERROR);
            return;
        }
        UEC2SCmd.EquipSoulReinforce(mCurrentEquipSoul.IvtrType, mCurrentEquipSoul.Solt, mCurrentEquipSoul.EquipTid, mCurrentEquipSoul.EquipSoul.Tid);
    }

    /// <summary>
    /// Handles a reinforce result for the soul at the given pack and slot. It refreshes that list
    /// entry and its cell, then redraws the details. It shows either a plain notice or the success
    /// dialog with before and after values.
    /// </summary>
    public void ReinforceRe(IVTR_TYPE packType, int index)
    {
        for (int i=0; i< mPackSoulLst.Count; i++)
        {
            if (mPackSoulLst[i].IvtrType == packType && mPackSoulLst[i].Solt == index)
            {
                // A soul inlaid in equipment is read again from the equipment in that slot. A
                // loose pack soul keeps the object already held in its entry.
                if (packType == IVTR_TYPE.IVTR_EQUIPMENT)
                {
                    UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIPMENT);
                    if (pack != null)
                    {
                        UEIvtrEquip item = pack.GetItem(index) as UEIvtrEquip;
                        if (item != null)
                        {
                            mPackSoulLst[i].EquipSoul = item.GetInlayEquipSoul();
                        }
                    }
                }
                if(SoulView != null)
                {
                    DlgGridCell cell = SoulView.GetCell(i);
                    if(cell != null)
                    {
                        DlgEquipSoulItem soulItem = cell.GetCellComponent<DlgEquipSoulItem>(0);
                        if(soulItem != null)
                        {
                            soulItem.SetItem(mPackSoulLst[i].EquipSoul);
                        }
                    }
                }

                break;
            }
        }

       
        if (mCurrentEquipSoul == null || mCurrentEquipSoul.EquipSoul == null)
        {
            return;
        }
        // The level and the snapshot are read before ShowSoulInfo, because that call overwrites
        // mPreReinforceLv, mPreBaseProp and mPreAddonLst with the new values.
        int curLv = mCurrentEquipSoul.EquipSoul.GetReinforceLv();
        int preLv = mPreReinforceLv;
        AddonProp preBaseProp = mPreBaseProp;
        List<AddonProp> preAddonLst = new List<AddonProp>();
        for(int i=0; i<mPreAddonLst.Count; i++)
        {
            preAddonLst.Add(mPreAddonLst[i]);
        }
        ShowSoulInfo();
        // The success dialog opens only when the selected soul's slot equals the reported slot and
        // the new level is a level stage. Every other result shows a short notice.
        if (mCurrentEquipSoul.Solt != index || !mCurrentEquipSoul.EquipSoul.IsReinforceLvStage(curLv))
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("EQUIP_SOUL_REINFORCE_OK"), DlgTipMan.MessageType.ERROR);
        }
        else
        {
            DlgEquipSoulReinforceSuc suc = UEGlobal.GetUIMan().OpenDialog<DlgEquipSoulReinforceSuc>();
            if (suc != null)
            {
                suc.SetInfo(mCurrentEquipSoul.EquipSoul, preLv, preBaseProp, preAddonLst);
            }
        }
    }

    void MateiralHoverOnClick()
    {
        if(MaterialItem != null)
        {
            UIUtility.ShowIvtrItemHover(mCurMatiralId, DlgEquipHover.From.Other);
        }
    }

    protected override void Tick()
    {
        base.Tick();
        if (mtickCounter != null)
        {
            // Frame time in milliseconds. Once the counter passes its 300 ms period, it is reset
            // and the arrows are recomputed.
            uint deltaTime = (uint)(Time.deltaTime * 1000);
            if(mtickCounter.IncCounter(deltaTime))
            {
                mtickCounter.Reset(false);
                RefreshArrow();
            }
        }
    }


    /// <summary>
    /// Shows the start arrow when the first cell of the visible filter list is scrolled out of
    /// view, and the end arrow when the last one is. The star list is checked before the type list.
    /// If neither list is shown, both arrows appear.
    /// </summary>
    void RefreshArrow()
    {
        bool isFirstShow = false;
        bool isEndShow = false;
        if(StarView != null && StarView.IsShow())
        {
            DlgGridCell firstCell = StarView.GetCell(0);
            if (firstCell != null)
            {
                isFirstShow = StarView.IsCellInView(firstCell);
            }
            DlgGridCell endCell = StarView.GetCell(StarView.GetCellCount() - 1);
            if(endCell != null)
            {
                isEndShow = StarView.IsCellInView(endCell);
            }
        }
        else if(TypeView != null && TypeView.IsShow())
        {
            DlgGridCell firstCell = TypeView.GetCell(0);
            if(firstCell != null)
            {
                isFirstShow = TypeView.IsCellInView(firstCell);
            }
            DlgGridCell endCell = TypeView.GetCell(TypeView.GetCellCount() - 1);
            if(endCell != null)
            {
                isEndShow = TypeView.IsCellInView(endCell);
            }
        }
        if(FirstNode != null)
        {
            FirstNode.SetActive(!isFirstShow);
        }
        if(EndNode != null)
        {
            EndNode.SetActive(!isEndShow);
        }
    }
}
