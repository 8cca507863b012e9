/*
 * Keeps one storage type's cultivate entries and turns them into filtered, optionally sorted lists
 * for the current host player. The constructor asks the manager for this storage's packages and
 * builds one UECultivateInfo per package in the same order, so the package list and the info list
 * stay index-aligned. Server updates reach infos by matching CultivateId, and ActiveId holds the
 * one active cultivate id for this storage, with 0 meaning none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UECommonCultivate
{
    private UECommonCultivateDef.CultivateStorageType mCultivateStorageType;
    private UIDataCommonCultivateStorage mUIDataCommonCultivateStorage;
    private List<UECultivateInfo> mCultivateInfos;
    public bool IsOpen;
    public bool IsOpenSort;
    public uint ActiveId;
    private UECommonCultivateMan mCommonCultivateMan;
    private COMMON_CULTIVATE_STORAGE_CONFIG mCommonCultivateStorageConfig;
    private List<UIDataCommonCultivatePackage> mCultivatePackageLst;

    public UECommonCultivate(UECommonCultivateMan commonCultivateMan, COMMON_CULTIVATE_STORAGE_CONFIG storageConfig,
        UECommonCultivateDef.CultivateStorageType storageId, UIDataCommonCultivateStorage uidata)
    {
        mCommonCultivateMan = commonCultivateMan;
        mCommonCultivateStorageConfig = storageConfig;
        mUIDataCommonCultivateStorage = uidata;
        mCultivateStorageType = storageId;

        // With either reference null the constructor stops here, so IsOpen and IsOpenSort stay
        // false and no info list is built.
        if (commonCultivateMan == null)
        {
            return;
        }
        if (mUIDataCommonCultivateStorage == null)
        {
            return;
        }
        IsOpen = mUIDataCommonCultivateStorage.isOpen;
        IsOpenSort = mUIDataCommonCultivateStorage.isOpenSort;

        InitCultivateInfos();
    }

    private void InitCultivateInfos()
    {
        mCultivateInfos = new List<UECultivateInfo>();
        // Calls back into the manager with this storage type, so the manager's package list must
        // already be loaded.
        mCultivatePackageLst = mCommonCultivateMan.GetCultivatePacageLst(mCultivateStorageType);
        for (int i=0; i< mCultivatePackageLst.Count; i++)
        {
            UECultivateInfo curInfo = new UECultivateInfo(mCultivatePackageLst[i], this, mCultivateStorageType);
            mCultivateInfos.Add(curInfo);
        }
    }

    public List<UECultivateInfo> GetCultivateInfos(int displayType =(int)COMMON_CULTIVATE_DISPLAY_TYPE.COMMON_CULTIVATE_DISPLAY_TYPE_NOMAL)
    {
        List<UECultivateInfo> result = new List<UECultivateInfo>();

        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player == null)
        {
            return result;
        }

        // A profession or level of 0 yields an empty list rather than entries for no profession.
        if (player.Profession == 0 || player.Level == 0)
        {
            return result;
        }

        for (int i = 0; i < mCultivatePackageLst.Count; i++)
        {
            if (mCultivatePackageLst[i] == null)
            {
                continue;
            }
            // profMask is a bit set indexed by profession: for profession 3 the test is profMask &
            // 8, so the package is kept only if bit 3 is set.
            if ((mCultivatePackageLst[i].profMask & (1 << (int)player.Profession)) == 0)
            {
                continue;
            }
            // A package marked COMMON matches either gender; any other value must equal the
            // player's gender.
            if (mCultivatePackageLst[i].gender != (int)COMMON_CULTIVATE_GENDER.COMMON_CULTIVATE_GENDER_COMMON &&
                mCultivatePackageLst[i].gender != (int)player.Gender)
            {
                continue;
            }
            if (mCultivatePackageLst[i].packageId <= 0)
            {
                continue;
            }
            if (mCultivatePackageLst[i].displayType != displayType)
            {
                continue;
            }
            // Index i is reused on mCultivateInfos, which relies on InitCultivateInfos having
            // built both lists in the same order.
            result.Add(mCultivateInfos[i]);
        }

        if (IsOpenSort)
        {
            result.Sort(SortInfoList);
        }
        return result;
    }

    /// <summary>
    /// Puts infos whose state is above STATE_TYPE_EMUNLOCK before those at or below it, then orders
    /// each group by ascending CultivateId. For example, an entry above EMUNLOCK with id 20 sorts
    /// before one at EMUNLOCK with id 5.
    /// </summary>
    private int SortInfoList( UECultivateInfo i, UECultivateInfo j )
	{
        if (i == null || j == null)
        {
            return 0;
        }
		if( i.StateType > UECultivateInfo.STATE_TYPE.STATE_TYPE_EMUNLOCK && j.StateType <= UECultivateInfo.STATE_TYPE.STATE_TYPE_EMUNLOCK )
		{
			return -1;
		}
		else if (i.StateType <= UECultivateInfo.STATE_TYPE.STATE_TYPE_EMUNLOCK && j.StateType > UECultivateInfo.STATE_TYPE.STATE_TYPE_EMUNLOCK)
		{
			return 1;
		}
		
		if (i.CultivateId < j.CultivateId)
		{
			return -1;
		}
		else if (i.CultivateId > j.CultivateId)
		{
			return 1;
		}

		return 0;
	}

    public void OnReceiveServerInfo(UEGSS2CGeneralGrowthInfo.Lib lib)
    {
        if (lib == null)
        {
            return;
        }
        if (lib.pack_num <= 0)
        {
            return;
        }
        // pack_num, not the length of packs, bounds this loop. Every info with a matching
        // CultivateId is initialised, so duplicate ids all get the same level, blessing and train.
        for (int i = 0; i < lib.pack_num; i++)
        {
            for (int j = 0; j < mCultivateInfos.Count; j++)
            {
                if (mCultivateInfos[j] == null)
                {
                    continue;
                }
                if (mCultivateInfos[j].CultivateId == lib.packs[i].pack_id)
                {
                    mCultivateInfos[j].Init(lib.packs[i].level, lib.packs[i].blessing, lib.packs[i].train);
                }
            }
        }
    }

    public void OnReceiveServerInfo(uint cultivateId, byte stage, short blessing, short[] train)
    {
        // Id 0 is ignored; as a uint it cannot be negative.
        if (cultivateId <= 0)
        {
            return;
        }
        for (int j = 0; j < mCultivateInfos.Count; j++)
        {
            if (mCultivateInfos[j] == null)
            {
                continue;
            }
            if (mCultivateInfos[j].CultivateId == cultivateId)
            {
                mCultivateInfos[j].Init(stage, blessing, train);
            }
        }
    }

    public void OnReceiveActiveCultivate(uint cultivateId, bool isActive = true)
    {
        if (isActive)
        {
            ActiveId = cultivateId;
        }
        else
        {
            // Deactivation clears ActiveId only when it names the current active id, so a
            // deactivation for another id leaves the active one in place.
            if (ActiveId == cultivateId)
            {
                ActiveId = 0;
            }
        }
    }
    public void Release()
    {
        // Only the info list reference is dropped; the package list and ActiveId are left as they
        // are.
        mCultivateInfos = null;
    }
}
