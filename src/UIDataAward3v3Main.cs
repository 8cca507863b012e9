/*
 * Holds a 3v3 award row. It reads a name through ReadStringByID, then leftTid and then rightTid,
 * after base.ReadData.
 */
using UnityEngine;
public class UIDataAward3v3Main : UIDataBase
{
    public string name;

    public int leftTid;
    public int rightTid;

    public UIDataAward3v3Main() : base() { }

    protected override bool ReadData()
    {
        base.ReadData();
        name = ReadStringByID();

        leftTid = ReadInt();
        rightTid = ReadInt();

        return true;
    }
}
