using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class HOME_CONFIG : DATA_CONFIG
{
    public int house_id;
    public int house_id_name;
    public int auction_base_price;

    public override void load_data(BinaryReader br)
    {
        house_id = br.ReadInt32();
        house_id_name = br.ReadInt32();
        auction_base_price = br.ReadInt32();
    }
}
