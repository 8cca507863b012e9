/*
 * Reads the fixed block of item properties from a binary template reader: ten 4-byte values in
 * declared order, 40 bytes in all.
 */
using System.IO;

/// <summary>
/// Properties every item template holds, in file order.
/// </summary>
public class ITEM_PROP
{
    public int item_quality;
    public uint proc_type;
    public uint drop_model;
    public uint icon_path;
    public int sell_price;
    public int pile_num_max;
    public int max_hold;
    public int auction_type0;
    public int auction_type1;
    public int auction_type2;

    public void load_data(BinaryReader br)
    {
        item_quality = br.ReadInt32();
        // The three model and icon fields are read unsigned, but they take the same 4 bytes as the
        // signed ones.
        proc_type = br.ReadUInt32();
        drop_model = br.ReadUInt32();
        icon_path = br.ReadUInt32();
        sell_price = br.ReadInt32();
        pile_num_max = br.ReadInt32();
        max_hold = br.ReadInt32();
        auction_type0 = br.ReadInt32();
        auction_type1 = br.ReadInt32();
        auction_type2 = br.ReadInt32();
    }
}
