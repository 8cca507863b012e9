

/// <summary>
/// Holds one horcrux record; ReadData fills it after the base fields, in a fixed order: two
/// string-ID reads, two unsigned ints, then one int.
/// </summary>
public class UIDataHorcrux : UIDataBase
{
    public string name;
    public uint tid;
    public string desc;
    public uint horcrux_lattice_tid;
    public int displayType;
    
    public UIDataHorcrux() { }

    protected override bool ReadData()
    {
        base.ReadData();
        name = ReadStringByID();
        tid = ReadUInt();
        desc = ReadStringByID();
        horcrux_lattice_tid = ReadUInt();
        displayType = ReadInt();
        return true;
    }
}
