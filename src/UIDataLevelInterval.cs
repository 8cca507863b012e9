/*
 * Holds a named level range, reading lowLevel and then topLevel as ints after base.ReadData.
 */
using UnityEngine;

public class UIDataLevelInterval : UIDataBase
{
	public string name;				
    public int lowLevel;
    public int topLevel;
    public UIDataLevelInterval() : base() { }

    protected override bool ReadData()
    {
        base.ReadData();
        name = ReadString();
        lowLevel = ReadInt();
        topLevel = ReadInt();
        return true;
    }
}
