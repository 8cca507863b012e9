using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class SERVANT_STONE_ESSENCE : DATA_ESSENCE
{
    public uint level_icon;

    public override void load_data(BinaryReader br)
    {
        level_icon = br.ReadUInt32();
    }
}
