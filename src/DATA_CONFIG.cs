using System.IO;

/// <summary>
/// Template record of the config space: id, name, then the body.
/// </summary>
public class DATA_CONFIG : DATA_BASE
{
    public string name;

    protected override void load_head(BinaryReader br)
    {
        name = br.ReadString();
    }
}
