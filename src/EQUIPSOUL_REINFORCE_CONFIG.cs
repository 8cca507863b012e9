/*
 * Reads a float upgarade_ratio, five unsigned unlock values and twenty material id/count pairs, in
 * that order.
 */
using System.IO;
using UnityEngine;

public class EQUIPSOUL_REINFORCE_CONFIG : DATA_CONFIG
{
    public class material
    {
        public uint reinforce_item_id;
        public uint reinforce_item_num;
    }

    public float upgarade_ratio;
    public uint[] unlock_addon_prop = new uint[5];
    public material[] items = new material[20];
    

    /// <summary>
    /// Consumes 4 + 5 × 4 + 20 × 8 = 184 bytes. Each material object is recreated on every call, so
    /// items holds no nulls afterwards.
    /// </summary>
    public override void load_data(BinaryReader br)
    {
        upgarade_ratio = br.ReadSingle();
        for (int i = 0; i < unlock_addon_prop.Length; ++i)
        {
            unlock_addon_prop[i] = br.ReadUInt32();
        }
        for (int i = 0; i < items.Length; ++i)
        {
            items[i] = new material();
            items[i].reinforce_item_id = br.ReadUInt32();
            
            items[i].reinforce_item_num = br.ReadUInt32();
        }
    }
}
