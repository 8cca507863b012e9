/*
 * Reads a military medal item record: type, experience flag, base prop id, six prop config ids,
 * then upgrade, decompose and level values, each four bytes.
 */
using System.IO;
public class MILITARY_MEDAL_ESSENCE : DATA_ESSENCE
{
    public int item_type;
    public bool is_experience;
    public uint base_prop_id;
    public int prop_num;
    public uint[] prop_config_id = new uint[6];
    public uint upgrade_config_id;
    public uint decompose_config_id;
    public int max_level;

    public override void load_data(BinaryReader br)
    {
        item_type = br.ReadInt32();
        // Only exactly 1 gives true; 2 or -1 read as false, unlike the nonzero tests used
        // elsewhere.
        is_experience = br.ReadInt32() == 1 ? true : false;
        base_prop_id = br.ReadUInt32();
        prop_num = br.ReadInt32();
        // All six ids are read even when prop_num is lower.
        for (int i = 0; i < prop_config_id.Length; i++)
        {
            prop_config_id[i] = br.ReadUInt32();
        }
        upgrade_config_id = br.ReadUInt32();
        decompose_config_id = br.ReadUInt32();
        max_level = br.ReadInt32();
    }
}
