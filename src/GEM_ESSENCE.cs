/*
 * Holds one gem template record. load_data fills its fifteen fields in declared order, mixing uint
 * and int reads that are both four bytes wide, so one record takes exactly 60 bytes of the stream.
 */
using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class GEM_ESSENCE : DATA_ESSENCE
{
    public uint level_icon;
    public int gem_type;
    public int gem_lvl;
    public uint equip_mask;
    public int equip_lvl_down;
    public int equip_lvl_up;
    public int inlay_lvl_lmt;
    public int inlay_lvl_money;
    public int uninlay_lvl_money;
    public int add_on_id;
    public int composed_id;
    public int compose_need_id;
    public int compose_need_count;
    public int compose_need_essence;
    public int compose_need_money;

    public override void load_data(BinaryReader br)
    {
        // Unsigned and signed reads consume the same four bytes and differ only in how they read
        // them. The bytes FF FF FF FF give 4294967295 here and -1 for gem_type.
        level_icon = br.ReadUInt32();
        gem_type = br.ReadInt32();
        gem_lvl = br.ReadInt32();
        equip_mask = br.ReadUInt32();
        equip_lvl_down = br.ReadInt32();
        equip_lvl_up = br.ReadInt32();
        inlay_lvl_lmt = br.ReadInt32();
        inlay_lvl_money = br.ReadInt32();
        uninlay_lvl_money = br.ReadInt32();
        add_on_id = br.ReadInt32();
        composed_id = br.ReadInt32();
        compose_need_id = br.ReadInt32();
        compose_need_count = br.ReadInt32();
        compose_need_essence = br.ReadInt32();
        compose_need_money = br.ReadInt32();
    }
}
