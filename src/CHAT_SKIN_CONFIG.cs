/*
 * Reads six consecutive 4-byte ints, 24 bytes in all, into the skin, day-limit and unlock fields
 * in the same order as the fields are declared.
 */
using System.IO;
public class CHAT_SKIN_CONFIG:DATA_CONFIG
{

    public int skin_path1;
    public int skin_path2;
    public int dayLimit;
    public int unlockType;
    public int unlockParam1;
    public int unlockParam2;
    public CHAT_SKIN_CONFIG()
    {
       
    }
    public override void load_data(BinaryReader br)
    {
        skin_path1 = br.ReadInt32();
        skin_path2 = br.ReadInt32();
        dayLimit = br.ReadInt32();
        unlockType = br.ReadInt32();
        unlockParam1 = br.ReadInt32();
        unlockParam2 = br.ReadInt32();
    }
}
