/*
 * Reads one equipment-soul record of unsigned ids and counts, four (num, prob) add-on pairs and a
 * suit flag, in declaration order.
 */
using System.IO;

public class EQUIPSOUL_ESSENCE : DATA_ESSENCE
{
    /// <summary>
    /// Because this is a struct, the add_prop elements already exist as zeroed values when the
    /// array is allocated, and load_data sets their fields in place without creating them.
    /// </summary>
    public struct addon_prop_init
    {
        public uint num;
        public float prob;
    };


    public uint equip_soul_mask;
    public uint equip_soul_stars;
    public uint id_base_prop;
    public uint num_addon_prop;
    public uint id_addon_prop;
    public addon_prop_init[] add_prop = new addon_prop_init[4];
    public bool is_suit = false;
    public uint id_suit;
    public uint max_upgrade_level;
    public uint id_enhance_conf;
    public uint id_decompose_conf;
    public uint star_icon_path;

    /// <summary>
    /// Consumes 76 bytes: five uints, four 8-byte pairs, then a 4-byte flag and five more uints.
    /// num_addon_prop is only stored; all four add_prop slots are always read.
    /// </summary>
    public override void load_data(BinaryReader br)
    {
        equip_soul_mask = br.ReadUInt32();
        equip_soul_stars = br.ReadUInt32();
        id_base_prop = br.ReadUInt32();
        num_addon_prop = br.ReadUInt32();
        id_addon_prop = br.ReadUInt32();
        for (int i = 0; i < add_prop.Length; i++)
        {
            add_prop[i].num = br.ReadUInt32();
            add_prop[i].prob= br.ReadSingle();

        }
        // Any positive int gives true and zero or a negative value gives false, so 1 gives true
        // and -1 gives false.
        is_suit = br.ReadInt32() > 0 ? true : false;
        id_suit = br.ReadUInt32();
        max_upgrade_level = br.ReadUInt32();
        id_enhance_conf = br.ReadUInt32();
        id_decompose_conf = br.ReadUInt32();
        star_icon_path = br.ReadUInt32();
    }
}
