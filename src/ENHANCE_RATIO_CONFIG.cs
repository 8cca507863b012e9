using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class ENHANCE_RATIO_CONFIG : DATA_CONFIG
{
    public class DATA_CONF
    {
        public uint enhance_item_id1;
        public uint enhance_item_num;
        public uint enhance_item_money;
        public float enhance_ratio_by_level;

        public void load_data(BinaryReader br)
        {
            enhance_item_id1 = br.ReadUInt32();
            enhance_item_num = br.ReadUInt32();
            enhance_item_money = br.ReadUInt32();
            enhance_ratio_by_level = br.ReadSingle();
        }
    }

    public DATA_CONF[] data_conf;

    public override void load_data(BinaryReader br)
    {
        data_conf = new DATA_CONF[br.ReadInt32()];
        for (int i = 0; i < data_conf.Length; i++)
        {
            data_conf[i] = new DATA_CONF();
            data_conf[i].load_data(br);
        }
    }
}
