using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class REPUTATION_CONFIG : DATA_CONFIG
{
    public class ReputaionData
    {
        public uint repu_name_id;
        public uint repu_icon;
        public bool repu_isopen_tip;

        public void load_data(BinaryReader br)
        {
            repu_name_id = br.ReadUInt32();
            repu_icon = br.ReadUInt32();
            repu_isopen_tip = br.ReadInt32() != 0;
        }
    }

    public ReputaionData[] reputation_data;

    public override void load_data(BinaryReader br)
    {
        reputation_data = new ReputaionData[br.ReadInt32()];
        for (int i = 0; i < reputation_data.Length; i++)
        {
            reputation_data[i] = new ReputaionData();
            reputation_data[i].load_data(br);
        }
    }
}
