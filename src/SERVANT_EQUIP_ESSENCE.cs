/*
 * Reads a servant equipment record. Stream order differs from declaration order: the two addon
 * triples and two package ids come before suit_id in the stream, though suit_id is declared first.
 * Reordering the reads to match the declarations would corrupt every later field.
 */
using System.IO;
public class SERVANT_EQUIP_ESSENCE : DATA_ESSENCE
{
    /// <summary>
    /// Struct elements exist on allocation, so the loop writes into them directly.
    /// </summary>
    public struct ServantAddon
    {
        public int type;
        public int value;
        public int power;
    }

    public int equip_mask;
    public uint suit_id;
    public ServantAddon[] servant_addons = new ServantAddon[2];
    public uint[] addon_package_ids = new uint[2];
    public uint upgrade_config_id;
    public uint decompose_config_id;
    public int max_level;
    public bool is_piece;

    public override void load_data(BinaryReader br)
    {
        equip_mask = br.ReadInt32();
        for (int i = 0; i < servant_addons.Length; i++)
        {
            servant_addons[i].type = br.ReadInt32();
            servant_addons[i].value = br.ReadInt32();
            servant_addons[i].power = br.ReadInt32();
        }
        for (int i = 0; i < addon_package_ids.Length; i++)
        {
            addon_package_ids[i] = br.ReadUInt32();
        }
        suit_id = br.ReadUInt32();
        upgrade_config_id = br.ReadUInt32();
        decompose_config_id = br.ReadUInt32();
        max_level = br.ReadInt32();
        // Any nonzero value marks a piece; for example 1 or 5 both give true.
        is_piece = (br.ReadInt32() == 0) ? false : true;
    }
}
