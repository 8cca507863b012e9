using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class SACRIFICE_CONFIG : DATA_CONFIG
{
    public class Info
    {
        public int ItemId;
        public int ItemCount;

        public void load_data(BinaryReader br)
        {
            ItemId = br.ReadInt32();
            ItemCount = br.ReadInt32();
        }
    }

    public Info info;

    public override void load_data(BinaryReader br)
    {
        info = new Info();
        info.load_data(br);
    }
}
