/*
 * Static helpers that answer red-dot and lookup questions through a lazily cached manager.
 * GetCultivateInfos is the shared path: it resolves the manager, the storage for a type and that
 * storage's open flag, and returns the storage's COMMON_CULTIVATE_DISPLAY_TYPE_NOMAL entries for
 * the host player, or null when any step fails. The other methods scan those lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class UECommonCultivateUtil
{
    /// <summary>
    /// Filled from UEGlobal on first use; while UEGlobal returns null, the lookup is retried on
    /// each call.
    /// </summary>
    public static UECommonCultivateMan msCommonCultivateMan;
    public UECommonCultivateUtil()
	{
	}

    public static bool GetCultivateCanShowRed(UECommonCultivateDef.CultivateStorageType storageType)
    {
        List<UECultivateInfo> cultivateInfoLst = GetCultivateInfos(storageType);
        if (cultivateInfoLst == null)
        {
            return false;
        }
        // Returns true at the first entry passing any check; the checks run in the order unlock,
        // break, upgrade and stop at the first that passes.
        for (int i = 0; i < cultivateInfoLst.Count; i++)
        {
            if (cultivateInfoLst[i].CheckUnlock(false) ||
                    cultivateInfoLst[i].CheckBreak(false) ||
                    cultivateInfoLst[i].CheckUpgrade(false))
            {
                return true;
            }
        }
        return false;
    }

    public static bool GetCultivateInfoCanShowRed(UECommonCultivateDef.CultivateStorageType storageType, 
        uint cultivateId, 
        int displayType=(int)COMMON_CULTIVATE_DISPLAY_TYPE.COMMON_CULTIVATE_DISPLAY_TYPE_NOMAL)
    {
        List<UECultivateInfo> cultivateInfoLst = GetCultivateInfos(storageType);
        if (cultivateInfoLst == null)
        {
            return false;
        }
        for (int i = 0; i < cultivateInfoLst.Count; i++)
        {
            if (cultivateInfoLst[i].CultivateId != cultivateId)
            {
                continue; 
            }
            // An entry counts only when both the id and the requested display type match.
            if (cultivateInfoLst[i].GetDisplayType() != displayType)
            {
                continue;
            }
            if (cultivateInfoLst[i].CheckUnlock(false) ||
                    cultivateInfoLst[i].CheckBreak(false) ||
                    cultivateInfoLst[i].CheckUpgrade(false))
            {
                return true;
            }
        }
        return false;
    }

    public static List<UECultivateInfo> GetCultivateInfos(UECommonCultivateDef.CultivateStorageType storageType)
    {
        if (msCommonCultivateMan == null)
        {
            msCommonCultivateMan = UEGlobal.GetCommonCultivateMan();
        }
        if (msCommonCultivateMan == null)
        {
            return null;
        }

        UECommonCultivate cultivateInfo = msCommonCultivateMan.GetCommonCultivate(storageType);
        if (cultivateInfo == null)
        {
            return null;
        }
        // A closed storage yields null just like a missing one, so callers treat both as nothing
        // to show.
        if (!cultivateInfo.IsOpen)
        {
            return null;
        }

        return cultivateInfo.GetCultivateInfos(
            (int)COMMON_CULTIVATE_DISPLAY_TYPE.COMMON_CULTIVATE_DISPLAY_TYPE_NOMAL);
    }

    public static UECultivateInfo GetCultivateInfo(uint cultivateId)
    {
        List<UECultivateInfo> cultivateInfoLst = null;
        // Storage types are searched in enum order and the first entry with the id is returned;
        // only open storages and entries visible to the host player are searched.
        for (int i = 0; i < (int)UECommonCultivateDef.CultivateStorageType.COUNT; i++)
        {
            cultivateInfoLst = UECommonCultivateUtil.GetCultivateInfos(
            (UECommonCultivateDef.CultivateStorageType)i);
            if (cultivateInfoLst != null)
            {
                for (int j = 0; j < cultivateInfoLst.Count; j++)
                {
                    if (cultivateInfoLst[j].CultivateId == cultivateId)
                    {
                        return cultivateInfoLst[j];
                    }
                }
            }
        }
        return null;
    }
}
