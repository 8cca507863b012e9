/*
 * Holds a servant item's display data keyed by tid: name and desc through ReadStringByID, and a
 * float yOffset read last.
 */
using UnityEngine;
public class UIDataServantItem : UIDataBase
{
	public string name;				// 名称
    public uint tid;                // id
	public string desc;				// 动态显示内容描述

    public float yOffset;			// y轴偏移量

    public UIDataServantItem() : base() { }

    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadStringByID();
        tid = ReadUInt();
        desc = ReadStringByID();
        yOffset = ReadFloat();
        return true;
    }
}
