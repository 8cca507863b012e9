/*
 * Reads one horcrux lattice record: eight attribute slots, fifteen upgrade steps, edge wash and
 * lock costs, and two skill ids that each have ten levels. The stream order differs from the
 * declaration order. The upgrade steps are stored twice, as UpgradeInfo objects and in the
 * parallel power_up arrays.
 */
using System.IO;

using UnityEngine;
public class LATTICE_HORCRUX_CONFIG : DATA_CONFIG
{
    public class latticeAttr
    {
        public bool attr_isOpen;
        public int unlock_horcrux_id;
        public int unlock_horcrux_level;
        public int unlock_item_id;
        public int unlock_item_num;
        public int attr_id;
    }
    public int horcrux_id;
    public int wash_edge_item_id;
    public int wash_edge_cost_num;
    public int lock_edge_item_id;
    public int lock_one_edge_cost_num;
    public int lock_two_edge_cost_num;
    public int max_same_color_link_skill_id;
    public int power_up_skill_id;

    public class UpgradeInfo
    {
        public int item_id;
        public int item_num;
        public float success_rate;
        public float add_persent;
    }
    
    public latticeAttr[] attrs = new latticeAttr[8];
    public UpgradeInfo[] upgradeInfo = new UpgradeInfo[15];
    
    public int [] power_up_item_id = new int[15];
    public int [] power_up_item_num = new int[15];
    public float [] power_up_success_rate = new float[15];
    public float [] power_up_value_promotion = new float[15];
    public int [] max_same_color_link_level = new int[10];
    public int [] power_up_level = new int[10];

    public LATTICE_HORCRUX_CONFIG()
    {
        
    }
    /// <summary>
    /// Consumes 512 bytes: 4 for horcrux_id, 8 × 20 for attributes, 15 × 16 for upgrades, 24 for
    /// the six cost and skill ints, 40 for link levels, 4 for power_up_skill_id and 40 for power-up
    /// levels.
    /// </summary>
    public override void load_data(BinaryReader br)
    {
       
        horcrux_id = br.ReadInt32();
        for (int i = 0; i < attrs.Length; ++i)
        {
            attrs[i] = new latticeAttr();
            // Any positive int means open; zero or a negative value means closed.
            attrs[i].attr_isOpen = br.ReadInt32()>0 ? true : false;
            // This value is not in the stream; each slot copies the horcrux_id read above, so that
            // read must come first.
            attrs[i].unlock_horcrux_id = horcrux_id;
            attrs[i].unlock_horcrux_level = br.ReadInt32();
            attrs[i].unlock_item_id = br.ReadInt32();
            attrs[i].unlock_item_num = br.ReadInt32();
            attrs[i].attr_id = br.ReadInt32();
        }
        // upgradeInfo and the four power_up arrays are indexed with the same i, so all five must
        // keep length 15; a shorter parallel array would throw IndexOutOfRangeException.
        for (int i = 0; i < upgradeInfo.Length; ++i)
        {
            upgradeInfo[i] = new UpgradeInfo();
            // The chained assignment stores the same value in both places, so reading 7 sets both
            // item_id and power_up_item_id[i] to 7.
            power_up_item_id[i] = upgradeInfo[i].item_id = br.ReadInt32();
            power_up_item_num[i] = upgradeInfo[i].item_num = br.ReadInt32();
            power_up_success_rate[i] = upgradeInfo[i].success_rate = br.ReadSingle();
            power_up_value_promotion[i] = upgradeInfo[i].add_persent = br.ReadSingle();
        }
        wash_edge_item_id = br.ReadInt32();
        wash_edge_cost_num = br.ReadInt32();
        lock_edge_item_id = br.ReadInt32();
        lock_one_edge_cost_num = br.ReadInt32();
        lock_two_edge_cost_num = br.ReadInt32();
        max_same_color_link_skill_id = br.ReadInt32();
        for (int i = 0; i < max_same_color_link_level.Length; ++i)
        {
            max_same_color_link_level[i] = br.ReadInt32();
        }
        power_up_skill_id = br.ReadInt32();
        for (int i = 0; i < power_up_level.Length; ++i)
        {
            power_up_level[i] = br.ReadInt32();
        }
    }
}
