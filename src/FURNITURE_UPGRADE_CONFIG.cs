/*
 * Reads furniture upgrade costs as four UpgradeConfig entries. Each entry holds a furniture id
 * followed by UPGRADE_MAX_LEVEL cost lists, and each list holds two tid and count pairs. Loading
 * runs through three nested load_data calls, and each call allocates its children. That makes
 * every entry 4 + 4 × 16 = 68 bytes and the record 272.
 */
using System.IO;

public class FURNITURE_UPGRADE_CONFIG : DATA_CONFIG
{
    /// <summary>
    /// This constant sizes both mconfig and each costLst, so changing it changes the record size on
    /// two levels.
    /// </summary>
    public const int UPGRADE_MAX_LEVEL = 4;
    public class UpgradeConfig
    {
        public class FurnitureCost
        {
            public struct Cost
            {
                public uint tid;
                public int count;
            }
            public Cost[] cost = new Cost[2];
            public void load_data(BinaryReader br)
            {
                // Each FurnitureCost reads two pairs of a uint tid and an int count, 16 bytes.
                for (int i = 0; i < cost.Length; i++)
                {
                    cost[i] = new Cost();
                    cost[i].tid = br.ReadUInt32();
                    cost[i].count = br.ReadInt32();
                }
            }
        }
        public uint furniture;
        public FurnitureCost[] costLst = new FurnitureCost[UPGRADE_MAX_LEVEL];
        public void load_data(BinaryReader br)
        {
            // The furniture id comes first, then all four cost lists in index order.
            furniture = br.ReadUInt32();
            for (int i = 0; i < costLst.Length; i++)
            {
                costLst[i] = new FurnitureCost();
                costLst[i].load_data(br);
            }
        }
    }
    public UpgradeConfig[] mconfig = new UpgradeConfig[UPGRADE_MAX_LEVEL];
    public override void load_data(BinaryReader br)
    {
        for (int i = 0; i < mconfig.Length; i++)
        {
            mconfig[i] = new UpgradeConfig();
            mconfig[i].load_data(br);
        }
    }
}
