/*
 * Reads a servant shape: five fixed fields, then a length-prefixed list of servant requirements,
 * each filled by SERVANT_REQ.load_data in stream order.
 */
using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class SERVANT_SHAPE_CONFIG : DATA_CONFIG
{
    public uint model_path;
    public float model_ui_scale;
    public float model_ui_offset_y;
    public uint luck_skill_id;
    public uint passive_luck_skill_id;

    /// <summary>
    /// One requirement takes 12 bytes: a uint id, then two ints.
    /// </summary>
    public class SERVANT_REQ
    {
        public uint req_unlock_servant_id;
        public int req_servant_level;
        public int req_servant_star;

        public void load_data(BinaryReader br)
        {
            req_unlock_servant_id = br.ReadUInt32();
            req_servant_level = br.ReadInt32();
            req_servant_star = br.ReadInt32();
        }
    }

    public SERVANT_REQ[] servant_requires;

    public override void load_data(BinaryReader br)
    {
        model_path = br.ReadUInt32();
        model_ui_scale = br.ReadSingle();
        model_ui_offset_y = br.ReadSingle();
        luck_skill_id = br.ReadUInt32();
        passive_luck_skill_id = br.ReadUInt32();
        // A count of 0 gives an empty array. Nothing here caps the count, so a large value
        // allocates that many entries before any of them is read.
        servant_requires = new SERVANT_REQ[br.ReadInt32()];
        for (int i = 0; i < servant_requires.Length; i++)
        {
            servant_requires[i] = new SERVANT_REQ();
            servant_requires[i].load_data(br);
        }
    }
}
