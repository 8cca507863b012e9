using System.IO;

/// <summary>
/// Template record of the essence (item) space: id, name, the common item properties, then the
/// body.
/// </summary>
public class DATA_ESSENCE : DATA_BASE
{
    public string name;
    public ITEM_PROP item_prop;

    protected override void load_head(BinaryReader br)
    {
        name = br.ReadString();
        item_prop = new ITEM_PROP();
        item_prop.load_data(br);
    }
}
