/*
 * Holds a loading tip row: a plain name, an img int and the Tip text through ReadStringByID, read
 * in that order.
 */
using UnityEngine;

public class UIDataLoadingTip : UIDataBase
{
    public string name;	//名称
    public int img;
    public string Tip;
    public UIDataLoadingTip() : base() { }

    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadString();
        img = ReadInt();
        Tip = ReadStringByID();
        return true;
    }
}
