using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class PROMOTION_AWARD_CONFIG : DATA_CONFIG
{
    public class VipData
    {
        public int cash;
        public int reverence_num;

        public void load_data(BinaryReader br)
        {
            cash = br.ReadInt32();
            reverence_num = br.ReadInt32();
        }
    }

    public VipData[] Vip_Data;

    public override void load_data(BinaryReader br)
    {
        Vip_Data = new VipData[br.ReadInt32()];
        for (int i = 0; i < Vip_Data.Length; i++)
        {
            Vip_Data[i] = new VipData();
            Vip_Data[i].load_data(br);
        }
    }
}
