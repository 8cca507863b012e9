using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class INDOOR_CONFIG : DATA_CONFIG
{
    public int home_type;

    public override void load_data(BinaryReader br)
    {
        home_type = br.ReadInt32();
    }
}
