/*
 * Holds a 3v3 arena title row. After base.ReadData it reads the name through ReadStringByID, then
 * the title ID, icon, star level and rank string in that order.
 */
using UnityEngine;
public class UIDataArena3v3Title : UIDataBase
{
    public string name;

    public int titleId;
    public string iconSp;
    public int starLv;
    public string rank;

    public UIDataArena3v3Title() : base() { }

    protected override bool ReadData()
    {
        base.ReadData();
        name = ReadStringByID();

        titleId = ReadInt();
        iconSp = ReadString();
        starLv = ReadInt();
        rank = ReadString();

        return true;
    }
}
