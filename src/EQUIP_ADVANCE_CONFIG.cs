/*
 * Reads an unsigned location, then ten train_conf ints and five prop ids, 64 bytes in all,
 * strictly in that order.
 */
using System.IO;

public class EQUIP_ADVANCE_CONFIG : DATA_CONFIG
{
   public uint location;
   public int[] train_conf = new int[10];
   public int[] prop_id = new int[5];

   public override void load_data(BinaryReader br)
    {
        location = br.ReadUInt32();
        for (int i = 0; i < train_conf.Length; i++)
        {
            train_conf[i] = br.ReadInt32();
        }
        for (int i = 0; i < prop_id.Length; i++)
        {
            prop_id[i] = br.ReadInt32();
        }
    }
}
