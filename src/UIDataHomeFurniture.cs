/// <summary>
/// Reads a furniture row: two type codes, an unsigned data id and a default flag.
/// </summary>
public class UIDataHomeFurniture : UIDataBase
{
	public int SpecialType;
	public int DetailType;
	public uint DataID;
	public bool isDefault;


    protected override bool ReadData()
    {
		base.ReadData();
		SpecialType = ReadInt();
		DetailType = ReadInt();
		DataID = ReadUInt();
		// Read as unsigned; any nonzero value sets isDefault.
		isDefault = ReadUInt() == 0 ? false : true;

        return true;
    }
}
