/*
 * Holds UI text for an item keyed by tid: a name, two descriptions and a level. It also holds four
 * get-way and two use-way entries, each an int code paired with a description read through
 * ReadStringByID.
 */
using UnityEngine;
public class UIDataIvtrItem : UIDataBase
{
	public string name;				// 名称
	public uint tid;				// tid
	public string desc;				// 动态显示内容描述
	public string extraDesc;				// 动态显示内容额外描述
	public int level;				// 物品类型 用于道具使用界面显示

    public int getWay1;
    public string getWayDesc1;
    public int getWay2;
    public string getWayDesc2;
    public int getWay3;
    public string getWayDesc3;
    public int getWay4;
    public string getWayDesc4;
    public int useWay1;
    public string useWayDesc1;
    public int useWay2;
    public string useWayDesc2;

    public UIDataIvtrItem() : base() { }

    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadString();
        tid = ReadUInt();
        desc = ReadStringByID();
        extraDesc = ReadStringByID();
        level = ReadInt();

        // Each way is read as its int and then its description, alternating. A layout that listed
        // all codes first would pair codes with the wrong texts.
        getWay1 = ReadInt();
        getWayDesc1 = ReadStringByID();
        getWay2 = ReadInt();
        getWayDesc2 = ReadStringByID();
        getWay3 = ReadInt();
        getWayDesc3 = ReadStringByID();
        getWay4 = ReadInt();
        getWayDesc4 = ReadStringByID();

        useWay1 = ReadInt();
        useWayDesc1 = ReadStringByID();
        useWay2 = ReadInt();
        useWayDesc2 = ReadStringByID();

        return true;
    }
}
