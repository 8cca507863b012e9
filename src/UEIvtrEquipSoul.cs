/*
 * Models an equip-soul inventory item and a random equip-soul item built from static essence data.
 * The soul item takes its static template from the essence table, then reads per-item dynamic data
 * from a byte blob or a base-data record; each of those paths ends in CalEquipSoulProp, which
 * turns stored ids and ratios into AddonProp values. Inlay checks compare the dynamic equip mask
 * with an equipment's mask and star limit. Suite bonuses, reinforce-level stages and the inlay
 * slot index are computed on first request and cached in private fields, which the copy
 * constructor carries over.
 */
using System;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// 装备武魂
/// </summary>
public class UEIvtrEquipSoul : UEIvtrItem
{
    public UEIvtrEquipSoul(uint tid, uint expire)
        : base(tid, expire)
    {
        ClassID = IVTR_ITEMCLASS.ICID_EQUIPSOUL;

        // A missing essence leaves DBEssence null, and the common data, Name and Star are then
        // left unset rather than throwing.
        DBEssence = UEDataUtil.GetEquipSoulEssence(tid);

        if (DBEssence != null)
        {
            InitItemCommonData(DBEssence.item_prop);
            Name = DBEssence.name;
            Star = DBEssence.equip_soul_stars ;
        }
    }

    /// <summary>
    /// Deep-copies DynaData, BaseAddonProp and each SuiteInfo, but AddonPropLst receives the same
    /// AddonProp references as the source, so those entries are shared between the two items.
    /// </summary>
    public UEIvtrEquipSoul(UEIvtrEquipSoul equipSoul)
        : base(equipSoul)
    {
        DBEssence = equipSoul.DBEssence;
        Star = equipSoul.Star ;
        
        if ( equipSoul.DynaData != null )
        {
            DynaData = equipSoul.DynaData.Clone();
        }

        if ( equipSoul.BaseAddonProp != null )
        {
            this.BaseAddonProp = equipSoul.BaseAddonProp.Clone();
        }
        // AddonPropLst is initialised at its declaration, so it is never null here.
        for ( int i = 0 ; i < equipSoul.AddonPropLst.Count ; i++ )
        {
            AddonPropLst.Add( equipSoul.AddonPropLst[i] );
        }

        if ( equipSoul.mSuiteInfoLst != null )
        {
            mSuiteInfoLst = new List<SuiteInfo>() ;
            for ( int i = 0 ; i < equipSoul.mSuiteInfoLst.Count ; i++ )
            {
                mSuiteInfoLst.Add(equipSoul.mSuiteInfoLst[i].Clone());
            }
        }

        if ( equipSoul.mReinforceLvStage != null )
        {
            mReinforceLvStage = new List<int>();
            for ( int i = 0 ; i < equipSoul.mReinforceLvStage.Count ; i++ )
            {
                mReinforceLvStage.Add( equipSoul.mReinforceLvStage[i] );
            }
        }
        // Copying the cached slot index lets the copy skip the mask search in GetInlayPartIndex.
        mInlayIndexPart = equipSoul.mInlayIndexPart ;
    }

    public override UEIvtrItem Clone()
    {
        return new UEIvtrEquipSoul(this);
    }

    public override bool SetItemInfo(byte[] info)
    {
        // The base result is not checked and this method returns true in every case; a new stream
        // reads the dynamic data from offset 0 of the same bytes the base class received.
        base.SetItemInfo(info);
        using (var ms = new MemoryStream(info))
        {
            using (var br = new BinaryReader(ms))
            {
                DynaData = new UEIvtrEquipSoulDynaData();
                DynaData.SetItemInfo( br );
                br.Close();
            }
            ms.Close();
        }

        // Must follow the DynaData read, since the derived addon values come from its ids and
        // ratios.
        CalEquipSoulProp();
        return true;
    }

    /// <summary>
    /// Creates DynaData when absent so base data can be set before any byte blob arrives, then
    /// recomputes the derived properties.
    /// </summary>
    public void SetSoulBaseData( EquipSoulDynaBaseData data )
    {
        if ( DynaData == null )
        {
            DynaData = new UEIvtrEquipSoulDynaData();
        }
        DynaData.SetBaseInfo( data );

        CalEquipSoulProp();
    }

    /// <summary>
    /// 类型相同且星级低于装备上限
    /// </summary>
    public bool CheckInlay(UEIvtrEquip equip, bool showNotify = false)
    {
        if (equip == null)
            return false;

        if (!CheckInlayType(equip))
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("EQUIP_SOUL_INLAY_ERRO_TYPE"), DlgTipMan.MessageType.ERROR);
            }
            return false;
        }

        // Only a star above the limit fails, so a soul whose star equals SoulStarLimit passes,
        // e.g. star 4 on an equipment with limit 4.
        if (Star > equip.SoulStarLimit)
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("EQUIP_SOUL_INLAY_ERRO_START"), DlgTipMan.MessageType.ERROR);
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// 检查能否镶嵌在此部位
    /// </summary>
    public bool CheckInlayType(UEIvtrEquip equip)
    {
        if (equip == null)
            return false;

        // Passes when the soul and the equipment share at least one mask bit; with no DynaData the
        // mask is 0 and this always fails.
        if ((equip.EquipMask & GetInlayMask()) == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 获取评分
    /// </summary>
    public int GetScore()
    {
        if (DynaData != null)
        {
            return DynaData.power;
        }
        return 0;
    }

    public override int GetReinforceLv()
    {
        if (DynaData != null)
        {
            return DynaData.reinforceLv;
        }
        return 0;
    }

    public UInt32 GetInlayMask()
    {
        if (DynaData != null)
        {
            return (UInt32)DynaData.equipMask;
        }
        return 0;
    }

    public int GetInlayPartIndex()
    {
        // Only a positive cached value short-circuits, so when the slot found is 0 the mask is
        // searched again on every call.
        if ( mInlayIndexPart > 0 )
        {
            return mInlayIndexPart ;
        }

        if ( DynaData != null )
        {
            // Scans slots from WEAPON while the slot value is below 10 and keeps the first set
            // bit; e.g. equipMask 0b1000 gives slot 3 when WEAPON is at most 3. No set bit in that
            // range returns -1 without caching.
            for ( EQUIPMENT_SLOT slot = EQUIPMENT_SLOT.WEAPON; (int)slot < 10; slot++ )
            {
                if ( (DynaData.equipMask & ( 1 << (int)slot ) ) != 0 )
                {
                    mInlayIndexPart = (int)slot ;
                    return mInlayIndexPart ;
                }
            }
        }

        return -1 ;
    }

    public bool IsReinforceMax()
    {
        if (DBEssence == null || DynaData == null)
            return false;
        if (DynaData.reinforceLv >= DBEssence.max_upgrade_level)
        {
            return true;
        }
        return false;
    }


    public string GetPartIcon()
    {
        return UIUtility.GetEquipDefaultIcon(GetInlayMask());
    }

    public List<SuiteInfo> GetSuitProp()
    {
        // Once built the list is returned as-is, including an empty list when the config has no
        // active entries.
        if ( mSuiteInfoLst != null )
        {
            return mSuiteInfoLst ;
        }

        // Returns null, not an empty list, for non-suit souls; callers must handle both.
        if ( DBEssence == null || !DBEssence.is_suit )
        {
            return null;
        }

        DATA_TYPE dt;
        var suitEssence = UEGlobal.GetDataMan().GetData( DBEssence.id_suit, ID_SPACE.ID_SPACE_CONFIG, out dt) as SUITE_CONFIG;
        if ( suitEssence != null )
        {
            mSuiteInfoLst = new List<SuiteInfo>() ;
            for ( int i = 0 ; i < suitEssence.active_addon_id.Length ; i++ )
            {
                if ( suitEssence.active_addon_id[i] > 0 )
                {
                    SuiteInfo info = new SuiteInfo();
                    // Entry i applies at i + 2 souls, so active_addon_id [0, 5, 7] yields entries
                    // for 3 and 4 souls and skips index 0.
                    info.SoulNum = i + 2 ;
                    info.addonLst = UEPropUtil.GetAddonPropsByAddonPackID( suitEssence.active_addon_id[i] );
                    mSuiteInfoLst.Add( info ) ;
                }
            }
        }

        return mSuiteInfoLst ;
    }

    public List<REFINE_ADDON_CONFIG> GetAllAddonPropLst()
    {
        // Reads DBEssence without a null check, so it requires the essence to have loaded.
        return GetPropLstById( DBEssence.id_addon_prop );
    }

    public List<REFINE_ADDON_CONFIG> GetAllBasePropLst()
    {
        return GetPropLstById( DBEssence.id_base_prop );
    }

    /// <summary>
    /// Resolves a prop config to its storage entry for this soul's slot, then loads each addon
    /// template listed in that storage.
    /// </summary>
    private List<REFINE_ADDON_CONFIG> GetPropLstById( UInt32 configId )
    {
        List<REFINE_ADDON_CONFIG> propLst = new List<REFINE_ADDON_CONFIG>();

        DATA_TYPE dt;
        uint idstorage = 0;
        EQUIPSOUL_PROP_CONFIG addEssence = UEGlobal.GetDataMan().GetData( configId, ID_SPACE.ID_SPACE_CONFIG, out dt) as EQUIPSOUL_PROP_CONFIG;
        if ( addEssence != null )
        {
            // 武魂只有一个部位
            for ( int i = 0 ; i < addEssence.id_prop_storage.Length ; i++ )
            {
                // Picks the storage of the lowest set mask bit; if no bit matches, idstorage stays
                // 0 and that id is looked up.
                if ( (GetInlayMask() & ( 1 << i )) > 0 )
                {
                    idstorage = addEssence.id_prop_storage[i] ;
                    break;
                }
            }
        }

        REFINE_STORAGE_CONFIG storageEssence = UEGlobal.GetDataMan().GetData( idstorage, ID_SPACE.ID_SPACE_CONFIG, out dt ) as REFINE_STORAGE_CONFIG;
        if ( storageEssence != null )
        {
            // Reads at most num packages and never past the array length, e.g. num 5 with 3
            // packages reads 3.
            for ( int i = 0 ; i < storageEssence.num ; i++ )
            {
                if ( i < storageEssence.packages.Length )
                {
                    REFINE_ADDON_CONFIG refineAddonConfig = UEGlobal.GetDataMan().GetData( (UInt32)storageEssence.packages[i].id_tmpl, ID_SPACE.ID_SPACE_CONFIG, out dt ) as REFINE_ADDON_CONFIG;
                    // A lookup that is not a REFINE_ADDON_CONFIG gives null through the as cast,
                    // and that null is still added.
                    propLst.Add( refineAddonConfig );
                }
            }
        }

        return propLst;
    }

    /// <summary>
    /// 炼魂升级阶段
    /// </summary>
    public List<int> GetReinforceLVStage()
    {
        // Built on first call only; if the essence or config is missing it stays null and the
        // lookup is retried next time.
        if ( mReinforceLvStage == null )
        {
            if ( DBEssence != null )
            {
                DATA_TYPE dataType;
                EQUIPSOUL_REINFORCE_CONFIG enhancEssence = UEGlobal.GetDataMan().GetData( DBEssence.id_enhance_conf, ID_SPACE.ID_SPACE_CONFIG, out dataType ) as EQUIPSOUL_REINFORCE_CONFIG;
                if ( enhancEssence != null )
                {
                    this.mReinforceLvStage = new List<int>();
                    for ( int i = 0 ; i < enhancEssence.unlock_addon_prop.Length ; ++i )
                    {
                        // Zero entries are skipped, so the list holds only the positive unlock
                        // levels in config order.
                        if ( enhancEssence.unlock_addon_prop[i] > 0 )
                        {
                            this.mReinforceLvStage.Add( (int)enhancEssence.unlock_addon_prop[i] );
                        }
                    }
                }
            }
        }
        return this.mReinforceLvStage ;
    }

    /// <summary>
    /// True only when lv equals one of the unlock levels; a null stage list gives false.
    /// </summary>
    public bool IsReinforceLvStage( int lv )
    {
        var reinforceLvStage = GetReinforceLVStage();
        if ( reinforceLvStage == null )
        {
            return false;
        }
        for ( int i = 0 ; i < reinforceLvStage.Count ; i++ )
        {
            if ( lv == reinforceLvStage[i] )
            {
                return true;
            }
        }
        return false;
    }

    public override uint GetStarPathId()
    {
        if ( DBEssence != null )
        {
            return DBEssence.star_icon_path ;
        }
        return 0 ;
    }

    /// <summary>
    /// Derives each value as the config's high times the stored ratio; diff 0 marks an integer
    /// prop, where any fraction is dropped, e.g. high 50 and ratio 0.33 give 16.
    /// </summary>
    private void CalEquipSoulProp()
    {
        if ( DynaData == null )
        {
            return;
        }
        DATA_TYPE dt;
        REFINE_ADDON_CONFIG refineAddonConf = null;
        var baseProp = DynaData.baseProp;
        if ( baseProp != null )
        {
            refineAddonConf = UEGlobal.GetDataMan().GetData( baseProp.id, ID_SPACE.ID_SPACE_CONFIG, out dt) as REFINE_ADDON_CONFIG;
            if ( refineAddonConf != null )
            {
                // BaseAddonProp is replaced only when a config is found, otherwise the earlier
                // value stays.
                BaseAddonProp = new AddonProp() ;
                BaseAddonProp.refineAddonConf = refineAddonConf;
                BaseAddonProp.type = refineAddonConf.prop_type;
                BaseAddonProp.isInt = refineAddonConf.diff == 0 ;
                if ( refineAddonConf.diff == 0 )
                {
                    BaseAddonProp.intValue = (int)( refineAddonConf.high * baseProp.ratio ) ;
                }
                else
                {
                    BaseAddonProp.floatValue = refineAddonConf.high * baseProp.ratio ;
                }
            }
        }

        // Cleared before rebuilding so repeated SetItemInfo or SetSoulBaseData calls do not stack
        // entries; null slots and ids with no config are skipped, so indices may not line up with
        // addon_prop.
        AddonPropLst.Clear() ;
        for ( int i = 0 ; i < DynaData.addon_prop.Length ; i++ )
        {
            refineAddonConf = null;
            if ( DynaData.addon_prop[i] == null )
            {
                continue;
            }
            refineAddonConf = UEGlobal.GetDataMan().GetData(DynaData.addon_prop[i].id, ID_SPACE.ID_SPACE_CONFIG, out dt) as REFINE_ADDON_CONFIG;
            if (refineAddonConf != null)
            {
                var addonProp = new AddonProp() ;
                addonProp.refineAddonConf = refineAddonConf;
                addonProp.type = refineAddonConf.prop_type;
                addonProp.isInt = refineAddonConf.diff == 0 ;
                if ( refineAddonConf.diff == 0 )
                {
                    addonProp.intValue = (int)( refineAddonConf.high * DynaData.addon_prop[i].ratio ) ;
                }
                else
                {
                    addonProp.floatValue = refineAddonConf.high * DynaData.addon_prop[i].ratio ;
                }
                AddonPropLst.Add( addonProp ) ;
            }
        }
    }

#region 字段
    /// <summary>
    /// Static template data; null when the tid has no essence.
    /// </summary>
    public EQUIPSOUL_ESSENCE DBEssence;			
    public UInt32 Star ;
    /// <summary>
    /// Per-item data; null until SetItemInfo or SetSoulBaseData runs, and most getters then return
    /// 0, -1 or false.
    /// </summary>
    public UEIvtrEquipSoulDynaData DynaData ;
    public static int MAX_STAR = 6 ;
    public AddonProp BaseAddonProp ;
    public List<AddonProp> AddonPropLst = new List<AddonProp>();
    private List<SuiteInfo> mSuiteInfoLst ;
    private List<int> mReinforceLvStage;
    /// <summary>
    /// Cached slot index from GetInlayPartIndex; 0 means not yet cached.
    /// </summary>
    private int mInlayIndexPart ;
#endregion 字段
}
/// <summary>
/// Random equip-soul item that only loads its template; it has no dynamic data or derived props.
/// </summary>
public class UEIvtrRandomEquipSoul : UEIvtrItem
{
    public UEIvtrRandomEquipSoul(UEIvtrRandomEquipSoul randomSoul)
        : base(randomSoul)
    {
        // Shares the template reference with the source item.
        DBEssence = randomSoul.DBEssence;
    }

    public UEIvtrRandomEquipSoul(uint tid, uint expire)
        : base(tid, expire)
    {
        ClassID = IVTR_ITEMCLASS.ICID_RANDOM_EQUIPSOUL;

        DATA_TYPE dt;
        // The cast is direct, so the tid must resolve to a RANDOM_ESSENCE: a different type
        // throws, and a null result fails at the next line.
        DBEssence = (RANDOM_ESSENCE)UEGlobal.GetDataMan().GetData(tid, ID_SPACE.ID_SPACE_ESSENCE, out dt);

        InitItemCommonData(DBEssence.item_prop);
        Name = DBEssence.name;
    }

    #region 字段
    public RANDOM_ESSENCE DBEssence { get; set; }
    #endregion 字段
}
