/*
 * Holds an auction type row. It reads a name through ReadStringByID, then three equipment type
 * ints in order, after base.ReadData.
 */
using UnityEngine;
public class UIDataAuctionType : UIDataBase
{
	public string name;
	public  int type1;				// 装备类型1	
	public  int type2;				// 装备类型2
	public  int type3;				// 装备类型3
    public UIDataAuctionType() : base() { }

    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadStringByID();
        type1 = ReadInt();
        type2 = ReadInt();
        type3 = ReadInt();
        return true;
    }
}
