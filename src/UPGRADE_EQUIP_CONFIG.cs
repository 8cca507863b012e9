/*
 * Reads equipment upgrade data for 100 steps as whole blocks. All the material sets come first,
 * each three id and count pairs, then all 100 money values, then all 100 ratios, and finally a
 * reset flag. The record is 2400 + 400 + 400 + 4 = 3204 bytes.
 */
using System.IO;

public class UPGRADE_EQUIP_CONFIG : DATA_CONFIG
{
    public struct material_item
    {
        public uint itemId;
        public uint itemNum;
    }

    public bool reset_property = false;

    // 最大 进阶次数为 100
    public class upgrade_material
    {
        public material_item[] material = new material_item[3];

        public void load_data(BinaryReader br)
        {
            for (int i = 0; i < material.Length; i++)
            {
                // material holds structs, so entries are written in place without allocation.
                material[i].itemId = br.ReadUInt32();
                material[i].itemNum = br.ReadUInt32();
            }
        }
    }
    public upgrade_material[] all_upgrage_material = new upgrade_material[100];
    public uint[] all_upgrade_momey = new uint[100];
    public float[] all_upgrade_ratio = new float[100];

    public override void load_data(BinaryReader br)
    {
        for (int i = 0; i < all_upgrage_material.Length; i++)
        {
            all_upgrage_material[i] = new upgrade_material();
            all_upgrage_material[i].load_data(br);
        }
        for (int i = 0; i < all_upgrade_momey.Length; i++)
        {
            all_upgrade_momey[i] = br.ReadUInt32();
        }
        for (int i = 0; i < all_upgrade_ratio.Length; i++)
        {
            all_upgrade_ratio[i] = br.ReadSingle();
        }

        int reset = br.ReadInt32();
        // Only a positive int sets reset_property; zero or a negative value leaves it false.
        reset_property = reset > 0;
    }
}
