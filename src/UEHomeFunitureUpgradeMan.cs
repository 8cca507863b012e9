using System;
using System.Collections.Generic;

/// <summary>Furniture upgrades: whether a piece of the host can be upgraded now (red point).</summary>
public class UEHomeFunitureUpgradeMan
{
    public bool Init()
    {
        return true;
    }

    /// <summary>
    /// Some piece the host has is the piece of a level below the last of a HomeFurnitureUpgrade
    /// row's config, the next level has a piece, and the normal pack holds the costs of that step
    /// (mconfig[i].costLst[i + 1]; entries with tid 0 are none).
    /// </summary>
    public bool isAnyOneCanUpgrade()
    {
        List<UIDataHomeFurnitureUpgrade> rows = UEGlobal.GetUIDataMan().GetDataList<UIDataHomeFurnitureUpgrade>(UIDataType.HomeFurnitureUpgrade);
        UEHomeFurnitureMan furnitureMan = UEGlobal.GetFurnitureMan();
        UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
        if (rows == null || furnitureMan == null || pack == null)
            return false;
        List<UInt32> haveTids = furnitureMan.GetHaveBuyFurnitureTid();
        for (int r = 0; r < rows.Count; r++)
        {
            FURNITURE_UPGRADE_CONFIG config = UEDataUtil.GetHomeFurnitureUpGradeConfig(rows[r].upgradeTid);
            if (config == null)
                continue;
            for (int i = 0; i + 1 < FURNITURE_UPGRADE_CONFIG.UPGRADE_MAX_LEVEL; i++)
            {
                if (!haveTids.Contains(config.mconfig[i].furniture) || config.mconfig[i + 1].furniture == 0)
                    continue;
                FURNITURE_UPGRADE_CONFIG.UpgradeConfig.FurnitureCost.Cost[] costs = config.mconfig[i].costLst[i + 1].cost;
                bool enough = true;
                for (int j = 0; j < costs.Length && enough; j++)
                {
                    enough = costs[j].tid == 0 || pack.GetItemTotalNum(costs[j].tid) >= costs[j].count;
                }
                if (enough)
                    return true;
            }
        }
        return false;
    }
}
