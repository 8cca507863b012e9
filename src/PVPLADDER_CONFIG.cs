using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class PVPLADDER_CONFIG : DATA_CONFIG
{
    public class Data
    {
        public int shadow_id;
        public int prof;
        public int gender;

        public void load_data(BinaryReader br)
        {
            shadow_id = br.ReadInt32();
            prof = br.ReadInt32();
            gender = br.ReadInt32();
        }
    }

    public Data[] dataArray;

    public override void load_data(BinaryReader br)
    {
        dataArray = new Data[br.ReadInt32()];
        for (int i = 0; i < dataArray.Length; i++)
        {
            dataArray[i] = new Data();
            dataArray[i].load_data(br);
        }
    }
}
