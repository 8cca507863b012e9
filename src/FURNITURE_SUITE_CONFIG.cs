/*
 * Reads a furniture suite: style_name, suite_name and count, then 30 furniture ids followed by 30
 * addon_livable values, 252 bytes in all.
 */
using System.IO;

public class FURNITURE_SUITE_CONFIG : DATA_CONFIG
{
    public int style_name;
    public int suite_name;
    public int count;
    public uint[] furniture_id = new uint[30];
    public uint[] addon_livable = new uint[30];

    public override void load_data(BinaryReader br)
    {
        style_name = br.ReadInt32();
        suite_name = br.ReadInt32();
        // All 30 slots of both arrays are read whatever count holds.
        count = br.ReadInt32();
        for (int i = 0; i < furniture_id.Length; i++)
        {
            furniture_id[i] = br.ReadUInt32();
        }
        for (int i = 0; i < addon_livable.Length; i++)
        {
            addon_livable[i] = br.ReadUInt32();
        }
    }
}
