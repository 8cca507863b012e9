/*
 * Reads one blood-perfusion record from a binary stream into fixed-size fields and arrays. The
 * order of the reads defines the record's layout. load_data reads the six scalars first, then the
 * two cost groups, the switch cost, the two coefficient triples and the twelve level-up entries,
 * and it allocates each nested object as it goes. A whole record takes 256 bytes: 24 of scalars,
 * 104 for costItems, 8 for switchCost, 24 of coefficients and 96 of level-ups.
 */
using System.IO;

public class BLOOD_PERFUSION_CONFIG : DATA_CONFIG
{
    public class CostItem
    {
        /// <summary>
        /// All twelve id slots are read from the stream for every cost item, followed by a single
        /// num shared by them.
        /// </summary>
        public int[] id = new int[12];
        public int num;
    }

    public class SwitchCostItem
    {
        public int id;
        public int num;
    }

    public class FillingLevelUp
    {
        public int max_addon;
        public uint nameId;
        public string name;
    }

    public int refresh_skill_type_interval;

    public int max_random_fuse_value;

    public int min_random_fuse_value;

    public int max_filling_value;

    public float fightvalue_per_addon;

    public int perfusion_cost_money;

    /// <summary>
    /// Each array length fixes how many entries load_data reads, so changing one shifts every later
    /// field in the stream.
    /// </summary>
    public CostItem[] costItems = new CostItem[2];

    public SwitchCostItem[] switchCost = new SwitchCostItem[1];

    public float[] filling_times_coefficient = new float[3];

    public float[] filling_level_coefficient = new float[3];

    public FillingLevelUp[] fillingLevelUps = new FillingLevelUp[12];

    public override void load_data(BinaryReader br)
    {
        refresh_skill_type_interval = br.ReadInt32();

        max_random_fuse_value = br.ReadInt32();

        min_random_fuse_value = br.ReadInt32();

        max_filling_value = br.ReadInt32();

        fightvalue_per_addon = br.ReadSingle();

        perfusion_cost_money = br.ReadInt32();

        for (int i = 0; i < costItems.Length; ++i)
        {
            costItems[i] = new CostItem();
            // Each cost item takes 13 ints (12 ids then num), so the two items consume 104 bytes.
            for (int j = 0; j < costItems[i].id.Length; ++j)
            {
                costItems[i].id[j] = br.ReadInt32();
            }
            costItems[i].num = br.ReadInt32();
        }

        for (int i = 0; i < switchCost.Length; ++i)
        {
            switchCost[i] = new SwitchCostItem();
            switchCost[i].id = br.ReadInt32();
            switchCost[i].num = br.ReadInt32();
        }

        for (int i = 0; i < filling_times_coefficient.Length; ++i)
        {
            filling_times_coefficient[i] = br.ReadSingle();
        }

        for (int i = 0; i < filling_level_coefficient.Length; ++i)
        {
            filling_level_coefficient[i] = br.ReadSingle();
        }

        for(int i = 0; i < fillingLevelUps.Length; ++i)
        {
            fillingLevelUps[i] = new FillingLevelUp();
            fillingLevelUps[i].max_addon = br.ReadInt32();
            fillingLevelUps[i].nameId = br.ReadUInt32();
            // The name is looked up through dataman right after its nameId is read, so dataman has
            // to be usable before load_data runs.
            fillingLevelUps[i].name = dataman.GetTextByID(fillingLevelUps[i].nameId);
        }

    }
}
