/*
 * Holds a loading row: a name through ReadStringByID and a level int, read after base.ReadData.
 */
using UnityEngine;
public class UIDataLoading : UIDataBase
{
    public string name;	        // 名称
    public int level;
    public UIDataLoading() : base() { }

    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadStringByID();
        level = ReadInt();
        return true;
    }
}
