/*
 * Deserializes a maze settings record field by field from a BinaryReader, in the exact order the
 * bytes are laid out, so any reorder or size change shifts every later value. Arrays are
 * fixed-size and always read in full, so counts such as blood_interval_num and
 * impossible_barrier_id_num are stored as plain values and do not limit any read. Each nested
 * blood_interval consumes three Int32 values.
 */
using System.IO;
public class APOCALYPSE_MAZE_CONFIG : DATA_CONFIG
{
    /// <summary>
    /// Holds three Int32 values read as min, max, then floor, 12 bytes per entry.
    /// </summary>
    public class blood_interval
    {
        public int blood_interval_min;
        public int blood_interval_max;
        public int blood_interval_floor;

        public void load_data(BinaryReader br)
        {
            blood_interval_min = br.ReadInt32();
            blood_interval_max = br.ReadInt32();
            blood_interval_floor = br.ReadInt32();
        }
    }

    public int[] impossible_barrier_num = new int[2];
    public int[] special_barrier_num = new int[2];
    public int[] less_barrier_num = new int[2];
    public int camp_barrier_max_num;
    public int chest_barrier_max_num;
    public int shop_barrier_max_num;
    public int mystic_barrier_max_num;
    public int big_map_num;
    public uint cost_item_id;
    public int cost_item_buy_limit;
    public int[] cash_buy_price = new int[8];
    public int change_layer_maze;
    public int apocalypse_maze_open_level;
    public int impossible_barrier_id_num;
    public uint[] barrier_icon = new uint[10];
    public int blood_interval_num;
    public blood_interval[] blood_intervals = new blood_interval[5];
    public uint wipe_out_item_id;

    public override void load_data(BinaryReader br)
    {
        // Three two-element arrays, six Int32 values, open the record before the scalar limits.
        for (int i = 0; i < impossible_barrier_num.Length; i++)
        {
            impossible_barrier_num[i] = br.ReadInt32();
        }
        for (int i = 0; i < special_barrier_num.Length; i++)
        {
            special_barrier_num[i] = br.ReadInt32();
        }
        for (int i = 0; i < less_barrier_num.Length; i++)
        {
            less_barrier_num[i] = br.ReadInt32();
        }
        camp_barrier_max_num = br.ReadInt32();
        chest_barrier_max_num = br.ReadInt32();
        shop_barrier_max_num = br.ReadInt32();
        mystic_barrier_max_num = br.ReadInt32();
        big_map_num = br.ReadInt32();
        // Item ids here are read as unsigned 32-bit, so bit patterns above int.MaxValue stay
        // positive.
        cost_item_id = br.ReadUInt32();
        cost_item_buy_limit = br.ReadInt32();
        for (int i = 0; i < cash_buy_price.Length; i++)
        {
            cash_buy_price[i] = br.ReadInt32();
        }
        change_layer_maze = br.ReadInt32();
        apocalypse_maze_open_level = br.ReadInt32();
        impossible_barrier_id_num = br.ReadInt32();
        for (int i = 0; i < barrier_icon.Length; i++)
        {
            barrier_icon[i] = br.ReadUInt32();
        }
        blood_interval_num = br.ReadInt32();
        for (int i = 0; i < blood_intervals.Length; i++)
        {
            // The array starts with five null references, so each slot gets a fresh instance
            // before loading; calling load_data on a null slot would throw.
            blood_intervals[i] = new blood_interval();
            blood_intervals[i].load_data(br);
        }
        wipe_out_item_id = br.ReadUInt32();
    }
}
