using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class MINE_CONFIG : DATA_CONFIG
{
    public int home_type;
    public int hide_when_uncollectable;
    public string mine_action;
    public string player_action;
    public uint progress_text_id;

    public override void load_data(BinaryReader br)
    {
        home_type = br.ReadInt32();
        hide_when_uncollectable = br.ReadInt32();
        mine_action = br.ReadString();
        player_action = br.ReadString();
        progress_text_id = br.ReadUInt32();
    }
}
