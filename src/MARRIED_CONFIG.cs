/*
 * Loads the marriage template from a binary reader: two ints, a counted list of stages, a path id,
 * two counted float arrays and a counted list of weddings. Each nested record reads its own fields
 * from the same reader, so one wrong size shifts everything after it.
 */
using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class MARRIED_CONFIG : DATA_CONFIG
{
    public int engage_item_id;
    public int engage_timeout;

    public class stage
    {
        public int ring_id;
        // seconds of the progress before the teleport to the spouse
        public float goto_couple_sec;

        /// <summary>
        /// A stage takes 8 bytes: an int ring id, then a float.
        /// </summary>
        public void load_data(BinaryReader br)
        {
            ring_id = br.ReadInt32();
            goto_couple_sec = br.ReadSingle();
        }
    }

    public stage[] stages;
    public int path_id;
    public float[] male_path_end_pos;
    public float[] female_path_end_pos;

    public class wedding
    {
        public uint facede;

        public void load_data(BinaryReader br)
        {
            facede = br.ReadUInt32();
        }
    }

    public wedding[] weddings;

    public override void load_data(BinaryReader br)
    {
        engage_item_id = br.ReadInt32();
        engage_timeout = br.ReadInt32();
        // Each counted list starts with its int length. For example, a count of 2 stages reads 4 +
        // 2 × 8 = 20 bytes here.
        stages = new stage[br.ReadInt32()];
        for (int i = 0; i < stages.Length; i++)
        {
            stages[i] = new stage();
            stages[i].load_data(br);
        }
        path_id = br.ReadInt32();
        // Positions are flat floats; this reader does not set how they group.
        male_path_end_pos = new float[br.ReadInt32()];
        for (int i = 0; i < male_path_end_pos.Length; i++)
        {
            male_path_end_pos[i] = br.ReadSingle();
        }
        female_path_end_pos = new float[br.ReadInt32()];
        for (int i = 0; i < female_path_end_pos.Length; i++)
        {
            female_path_end_pos[i] = br.ReadSingle();
        }
        weddings = new wedding[br.ReadInt32()];
        for (int i = 0; i < weddings.Length; i++)
        {
            weddings[i] = new wedding();
            weddings[i].load_data(br);
        }
    }
}
