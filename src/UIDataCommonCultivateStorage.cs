/// <summary>
/// Reads a storage row: a name, an unsigned config id and two switches.
/// </summary>
public class UIDataCommonCultivateStorage : UIDataBase
{
	public string name;
	public uint storageConfigId;
	public bool isOpen;
	public bool isOpenSort;


    protected override bool ReadData()
    {
		base.ReadData();
		name = ReadStringByID();
		storageConfigId = ReadUInt();
		// Nonzero means true; only 0 gives false.
		isOpen = ReadInt() == 0 ? false : true;
		isOpenSort = ReadInt() == 0 ? false : true;

        return true;
    }
}
