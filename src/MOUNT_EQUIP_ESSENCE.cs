/*
 * Reads a mount equipment's fourteen fields in their declared order: one uint, then thirteen
 * 32-bit ints, with no arrays or nested records. Each read takes four bytes, so this method
 * consumes 56 bytes of the stream.
 */
using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class MOUNT_EQUIP_ESSENCE : DATA_ESSENCE
{
    public uint level_icon;
    public int level;
    public int max_level;
    public int limit_level;
    public int affix;
    public int is_piece;
    public int slot_max_quality;
    public int add_on_id;
    public int upgrade_id;
    public int next_level_tid;
    public int load_money;
    public int unload_money;
    public int item_pick_sound;
    public int item_drop_sound;

    public override void load_data(BinaryReader br)
    {
        // level_icon is the only unsigned field here. Reading it as Int32 would take the same four
        // bytes but turn values above 2147483647 negative.
        level_icon = br.ReadUInt32();
        level = br.ReadInt32();
        max_level = br.ReadInt32();
        limit_level = br.ReadInt32();
        affix = br.ReadInt32();
        is_piece = br.ReadInt32();
        slot_max_quality = br.ReadInt32();
        add_on_id = br.ReadInt32();
        upgrade_id = br.ReadInt32();
        next_level_tid = br.ReadInt32();
        load_money = br.ReadInt32();
        unload_money = br.ReadInt32();
        item_pick_sound = br.ReadInt32();
        item_drop_sound = br.ReadInt32();
    }
}
