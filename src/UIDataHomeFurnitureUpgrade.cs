/// <summary>
/// Reads a single unsigned upgrade tid after the base fields.
/// </summary>
public class UIDataHomeFurnitureUpgrade : UIDataBase
{
	public uint upgradeTid;


    protected override bool ReadData()
    {
		base.ReadData();
		upgradeTid = ReadUInt();

        return true;
    }
}
