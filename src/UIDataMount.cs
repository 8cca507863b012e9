/*
 * Holds display settings for a mount keyed by tid: name, model scale, y offset, description, three
 * unlock texts and disPlayType.
 */
using UnityEngine;
public class UIDataMount : UIDataBase
{
	public string name;				// 名称
    public uint tid;                    // tid
    public float scale;				// 模型缩放比例
	public float yOffset;			// y轴偏移量
	public string desc;				// 动态显示内容描述
	public string unlockDes1;				// 解锁说明1
	public string unlockDes2;				// 解锁说明2
	public string unlockDes3;				// 解锁说明3
    public int disPlayType;               //显示类型 0：坐骑 1：坐骑装饰

    public UIDataMount() : base() { }

    /// <summary>
    /// Every text here goes through ReadStringByID. The scale and yOffset floats sit between tid
    /// and desc in the read order.
    /// </summary>
    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadStringByID();
        tid = ReadUInt();
        scale = ReadFloat();
        yOffset = ReadFloat();
        desc = ReadStringByID();
        unlockDes1 = ReadStringByID();
        unlockDes2 = ReadStringByID();
        unlockDes3 = ReadStringByID();
        // Stored as the raw int; the 0 and 1 meanings in its comment are not checked here.
        disPlayType = ReadInt();
        return true;
    }
}
