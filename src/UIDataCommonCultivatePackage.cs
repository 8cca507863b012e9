/// <summary>
/// Reads a cultivation package row: name, storage and package ids, profMask and gender, ids for
/// mount, wing, servant, skin, weapon, title and horcrux, a scale and y offset, a weapon effect
/// level, six on/off switches and a display type, read strictly in that order.
/// </summary>
public class UIDataCommonCultivatePackage : UIDataBase
{
	public string name;
	public int storageId;
	public uint packageId;
	public int profMask;
	public int gender;
	public int mountId;
	public int wingId;
	public int servantId;
	public int skinId;
	public int weaponId;
	public int titleId;
	public int horcruxId;
	public float scale;
	public float yOffset;
	public int weaponEffectLv;
	public bool isOpenUpgradeItemBuy;
	public bool isOpenAutoUpgrade;
	public bool isOpenAutoUpgradeItemBuy;
	public bool isOpenBreakItemBuy;
	public bool isOpenAutoBreak;
	public bool isOpenAutoBreakItemBuy;
	public int displayType;


    protected override bool ReadData()
    {
		base.ReadData();
		name = ReadStringByID();
		storageId = ReadInt();
		packageId = ReadUInt();
		profMask = ReadInt();
		gender = ReadInt();
		mountId = ReadInt();
		wingId = ReadInt();
		servantId = ReadInt();
		skinId = ReadInt();
		weaponId = ReadInt();
		titleId = ReadInt();
		horcruxId = ReadInt();
		scale = ReadFloat();
		yOffset = ReadFloat();
		weaponEffectLv = ReadInt();
		// Any nonzero value counts as true and only 0 gives false, so a stored 2 also reads as
		// true.
		isOpenUpgradeItemBuy = ReadInt() == 0 ? false : true;
		isOpenAutoUpgrade = ReadInt() == 0 ? false : true;
		isOpenAutoUpgradeItemBuy = ReadInt() == 0 ? false : true;
		isOpenBreakItemBuy = ReadInt() == 0 ? false : true;
		isOpenAutoBreak = ReadInt() == 0 ? false : true;
		isOpenAutoBreakItemBuy = ReadInt() == 0 ? false : true;
		displayType = ReadInt();

        return true;
    }
}
