using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class EQUIPMENT_DECOMPOSE_CONFIG : DATA_CONFIG
{
    public int is_bind;

    public class OUTPUT_ITEM
    {
        public int item_id;
        public int item_count_min;
        public int item_count_max;

        public void load_data(BinaryReader br)
        {
            item_id = br.ReadInt32();
            item_count_min = br.ReadInt32();
            item_count_max = br.ReadInt32();
        }
    }

    public OUTPUT_ITEM[] output_items;

    public override void load_data(BinaryReader br)
    {
        is_bind = br.ReadInt32();
        output_items = new OUTPUT_ITEM[br.ReadInt32()];
        for (int i = 0; i < output_items.Length; i++)
        {
            output_items[i] = new OUTPUT_ITEM();
            output_items[i].load_data(br);
        }
    }
}
