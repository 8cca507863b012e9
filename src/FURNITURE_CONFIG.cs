/*
 * Reads one furniture record in a fixed order: placement values, purchase and mixture costs, three
 * resource ids, three sounds, then interaction data and a trailing interact event with its cost.
 * Three nested HH_INTERACT objects are allocated and each reads its own eight ints, so the record
 * is 32 + 40 + 12 + 12 + 12 + 96 + 8 = 212 bytes.
 */
using System.IO;

public class FURNITURE_CONFIG : DATA_CONFIG
{
    /// <summary>
    /// Members take the values 0 to 3 in declaration order, but buy_type is stored as a raw int
    /// rather than as this enum.
    /// </summary>
    public enum BuyType
    {
        ONLY_HOME_COIN,
        ONLY_CASH,
        HOME_COIN_FIRST,
        COMPOSE,
    }



    /// <summary>
    /// NONE is 0 and ADD_VITAL is set explicitly to 1; furniture_interact_event is likewise kept as
    /// a raw int.
    /// </summary>
    public enum InteractEvent
    {
        NONE,
        ADD_VITAL = 1,
    }

    public int furniture_type;
    /// <summary>
    /// put_mask is the only 64-bit value read, so it takes 8 bytes where every other field takes 4.
    /// </summary>
    public long put_mask;
    public float height;
    public int put_type;
    public int covered_access;
    public int livable_value;
    public int home_type;

    public int buy_type;
    public int price;
    public int[] mixture = new int[3];
    public int[] mixture_number = new int[3];
    public int mixture_price;
    public int need_livable;

    public uint icon_id;
    public uint model_path;
    public uint convex_hull_id;

    public uint valid_put_sound;
    public uint invalid_put_sound;
    public uint select_sound;

    public int interaction_number;
    public int beginning_operation;
    public int ending_operation;
    /// <summary>
    /// Each HH_INTERACT reads eight ints (32 bytes), so the three entries consume 96 bytes.
    /// </summary>
    public HH_INTERACT[] interation_infos = new HH_INTERACT[3];

    public int furniture_interact_event;
    public int furniture_interact_event_cost;
    public class HH_INTERACT
    {
        public int beginning_operation;
        public int ending_operation;
        public int circular_operation;
        public int circular_sound;

        public int personal_beginning_operation;
        public int personal_ending_operation;
        public int personal_circular_operation;

        public int end_face_to;
        /// <summary>
        /// Reads the eight ints in declared order, the three shared operations and sound, then the
        /// three personal operations, then end_face_to.
        /// </summary>
        public void load_data(BinaryReader br)
        {
            beginning_operation = br.ReadInt32();
            ending_operation = br.ReadInt32();
            circular_operation = br.ReadInt32();
            circular_sound = br.ReadInt32();

            personal_beginning_operation = br.ReadInt32();
            personal_ending_operation = br.ReadInt32();
            personal_circular_operation = br.ReadInt32();

            end_face_to = br.ReadInt32();
        }
    }
    public override void load_data(BinaryReader br)
    {
        furniture_type = br.ReadInt32();
        put_mask = br.ReadInt64();
        height = br.ReadSingle();
        put_type = br.ReadInt32();
        covered_access = br.ReadInt32();
        livable_value = br.ReadInt32();
        home_type = br.ReadInt32();


        buy_type = br.ReadInt32();
        price = br.ReadInt32();
        // Both mixture arrays are read as whole blocks of three ids followed by three counts, not
        // as interleaved pairs.
        for (int i = 0; i < mixture.Length; i++)
        {
            mixture[i] = br.ReadInt32();
        }
        for (int i = 0; i < mixture_number.Length; i++)
        {
            mixture_number[i] = br.ReadInt32();
        }
        mixture_price = br.ReadInt32();
        need_livable = br.ReadInt32();


        icon_id = br.ReadUInt32();
        model_path = br.ReadUInt32();
        convex_hull_id = br.ReadUInt32();


        valid_put_sound = br.ReadUInt32();
        invalid_put_sound = br.ReadUInt32();
        select_sound = br.ReadUInt32();


        interaction_number = br.ReadInt32();
        // These top-level operations come before the interaction array in the stream and are
        // separate from the HH_INTERACT fields that have the same names.
        beginning_operation = br.ReadInt32();
        ending_operation = br.ReadInt32();
        for (int i = 0; i < interation_infos.Length; i++)
        {
            interation_infos[i] = new HH_INTERACT();
            interation_infos[i].load_data(br);
        }


        furniture_interact_event = br.ReadInt32();
        furniture_interact_event_cost = br.ReadInt32();
    }
}
