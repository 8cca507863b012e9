/*
 * Reads mount equipment slot upgrade data: four quality values, four upgrade_num values,
 * cultivate_size, then 20 Cultivate_Info entries of six ints each, 16 + 16 + 4 + 480 = 516 bytes.
 */
using System.IO;

public class MOUNT_EQUIP_SLOT_UPGRADE_CONFIG : DATA_CONFIG
{
    public struct Cultivate_Info
    {
        public int id;
        public int num;
        public int id2;
        public int num2;
        public int percent;
        public int level;
    }

    public int cultivate_size;
    public int[] quality = new int[4];
    public int[] upgrade_num = new int[4];
    public Cultivate_Info[] info = new Cultivate_Info[20];

    public override void load_data(BinaryReader br)
    {
        for (int i = 0; i < quality.Length; i++)
        {
            quality[i] = br.ReadInt32();
        }
        for (int i = 0; i < upgrade_num.Length; i++)
        {
            upgrade_num[i] = br.ReadInt32();
        }
        // cultivate_size is read after the two arrays although it is declared before them, and all
        // 20 info entries are read whatever it holds.
        cultivate_size = br.ReadInt32();
        for (int i = 0; i < info.Length; i++)
        {
            // info holds structs, so the slots already exist and are written in place without
            // allocation.
            info[i].id = br.ReadInt32();
            info[i].num = br.ReadInt32();
            info[i].id2 = br.ReadInt32();
            info[i].num2 = br.ReadInt32();
            info[i].percent = br.ReadInt32();
            info[i].level = br.ReadInt32();
        }
    }
}
