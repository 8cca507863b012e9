/*
 * Holds wing display data keyed by tid: a name through ReadStringByID, scale and y offset floats,
 * a desc read as a plain string, an open level, and disPlayType.
 */
using UnityEngine;
public class UIDataWing : UIDataBase
{
	public string name;				// 名称
    public uint tid;                    // tid
    public float scale;				// 模型缩放比例
	public float yOffset;			// y轴偏移量
	public string desc;				// 动态显示内容描述
	public uint level;				// 开放等级
	public int disPlayType;		//是否显示于界面

    public UIDataWing() : base() { }

    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadStringByID();
        tid = ReadUInt();
        scale = ReadFloat();
        yOffset = ReadFloat();
        desc = ReadString();
        level = ReadUInt();
        disPlayType = ReadInt();
        return true;
    }
}
