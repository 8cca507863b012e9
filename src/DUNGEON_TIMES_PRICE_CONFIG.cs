using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class DUNGEON_TIMES_PRICE_CONFIG : DATA_CONFIG
{
    public int[] price_conf;

    public override void load_data(BinaryReader br)
    {
        price_conf = new int[br.ReadInt32()];
        for (int i = 0; i < price_conf.Length; i++)
        {
            price_conf[i] = br.ReadInt32();
        }
    }
}
