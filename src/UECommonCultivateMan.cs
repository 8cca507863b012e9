/*
 * Loads the storage and package tables, builds one UECommonCultivate per configured storage type,
 * and routes server growth messages to them. Init must run first: it fills both lists before
 * building the dictionary, because each UECommonCultivate calls back into GetCultivatePacageLst
 * while it is constructed. A storage type is a position in the storage list, while server messages
 * name storages by storageConfigId, which GetCommonCultivate(uint) maps back to a position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UECommonCultivateMan
{
    /// <summary>
    /// Keyed by the int value of CultivateStorageType; only types with a nonzero storageConfigId
    /// and a found config get an entry.
    /// </summary>
    private Dictionary<int, UECommonCultivate> mCommonCultivateDic;
    private List<UIDataCommonCultivateStorage> mCommonCultivateStroageLst;
    private List<UIDataCommonCultivatePackage> mCommonCultivatePackageLst;
    public UECommonCultivateMan()
    {
    }

    public bool Init()
    {
        mCommonCultivateStroageLst = UIDataUtil.GetLstCommonCultivateStorage();
        mCommonCultivatePackageLst = UIDataUtil.GetLstCommonCultivatePackage();
        // Runs after both loads because building each storage reads mCommonCultivatePackageLst.
        InitCultivateDic();
        return true;
    }

    private void InitCultivateDic()
    {
        mCommonCultivateDic = new Dictionary<int, UECommonCultivate>();
        if (mCommonCultivateStroageLst == null)
        {
            return;
        }
        // Position i in the storage list is taken as storage type i, so at most COUNT (11) rows
        // are examined and any further rows are ignored.
        for(int i=0;i<(int)UECommonCultivateDef.CultivateStorageType.COUNT;i++)
        {
            if(i>=mCommonCultivateStroageLst.Count)
            {
                continue;
            }
            if (mCommonCultivateStroageLst[i] ==null)
            {
                continue;
            }
            // A storageConfigId of 0 marks an unused row; that type gets no dictionary entry and
            // GetCommonCultivate returns null for it.
            if (mCommonCultivateStroageLst[i].storageConfigId == 0)
            {
                continue;
            }
            COMMON_CULTIVATE_STORAGE_CONFIG config = UEDataUtil.GetCommonCultivateStorageConfig(mCommonCultivateStroageLst[i].storageConfigId);
            if (config == null)
            {
                continue;
            }
            UECommonCultivate cultivate = new UECommonCultivate(this, config, 
                (UECommonCultivateDef.CultivateStorageType)i, mCommonCultivateStroageLst[i]);
            mCommonCultivateDic.Add(i, cultivate);
        }
    }

    public UECommonCultivate GetCommonCultivate(UECommonCultivateDef.CultivateStorageType storageType)
    {
        if (mCommonCultivateDic == null)
        {
            return null;
        }
        UECommonCultivate result = null;
        // TryGetValue leaves result null when the type has no entry.
        mCommonCultivateDic.TryGetValue((int)storageType, out result);
        return result;
    }

    public uint GetCommonCultivateStorageId(UECommonCultivateDef.CultivateStorageType storageType)
    {
        if (mCommonCultivateStroageLst == null)
        {
            return 0;
        }
        // COUNT and types outside the storage table are rejected here.
        if ((int)storageType < 0 || storageType >= UECommonCultivateDef.CultivateStorageType.COUNT
            || (int)storageType >= mCommonCultivateStroageLst.Count)
        {
            return 0;
        }
        if (mCommonCultivateStroageLst[(int)storageType] != null)
        {
            return mCommonCultivateStroageLst[(int)storageType].storageConfigId;
        }
        return 0;
    }

    public List<UIDataCommonCultivatePackage> GetCultivatePacageLst(UECommonCultivateDef.CultivateStorageType storageType)
    {
        List<UIDataCommonCultivatePackage> result = new List<UIDataCommonCultivatePackage>();
        for(int i=0;i<mCommonCultivatePackageLst.Count;i++)
        {
            // Packages are matched to the storage through its config id: storage type 2 with
            // storageConfigId 7 collects every package whose storageId is 7.
            if (mCommonCultivatePackageLst[i].storageId == mCommonCultivateStroageLst[(int)storageType].storageConfigId)
            {
                result.Add(mCommonCultivatePackageLst[i]);
            }
        }
        return result;
    }

    public UECommonCultivate GetCommonCultivate(uint tid)
    {
        if (tid <= 0)
        {
            return null;
        }
        if (mCommonCultivateStroageLst == null)
        {
            return null;
        }
        for (int i = 0; i < mCommonCultivateStroageLst.Count; i++)
        {
            // The first position whose config id equals tid wins and is used as the storage type.
            if (mCommonCultivateStroageLst[i].storageConfigId == tid)
            {
                return GetCommonCultivate((UECommonCultivateDef.CultivateStorageType)i);
            }
        }
        return null;
    }

    public void OnReceiveServerInfo(UEGSS2CGeneralGrowthInfo info)
    {
        if (info == null || info.lib_num <= 0)
        {
            return;
        }
        for (int i = 0; i < info.lib_num; i++)
        {
            // lib_id is a storageConfigId; libs with no built storage are skipped.
            UECommonCultivate cultivate = GetCommonCultivate(info.libs[i].lib_id);
            if (cultivate != null)
            {
                cultivate.OnReceiveServerInfo(info.libs[i]);
            }
        }
        // Active ids are applied after all libs, each with isActive true, so a storage listed
        // twice ends with the later pack_id as ActiveId.
        if (info.actives == null || info.actives.Length <= 0)
        {
            return;
        }
        for (int i = 0; i < info.actives.Length; i++)
        {
            OnReceiveActiveCultivate(info.actives[i].lib_id, info.actives[i].pack_id, true);
        }
    }

    public void OnReceiveServerInfo(uint storageId, uint cultivateId, byte stage, short blessing, short[] train)
    {
        // Zero ids are ignored before the lookup.
        if (storageId <= 0 || cultivateId <= 0)
        {
            return;
        }
        UECommonCultivate cultivate = GetCommonCultivate(storageId);
        if (cultivate != null)
        {
            cultivate.OnReceiveServerInfo(cultivateId, stage, blessing, train);
        }
    }

    public void OnReceiveActiveCultivate(uint storageId, uint cultivateId, bool isActive = true)
    {
        UECommonCultivate cultivate = GetCommonCultivate(storageId);
        if (cultivate != null)
        {
            cultivate.OnReceiveActiveCultivate(cultivateId, isActive);
        }
    }

    public void Release()
    {
        // Only the dictionary is dropped, so lookups return null afterwards; the loaded storage
        // and package lists stay.
        mCommonCultivateDic = null;
    }
}
