/*
 * Holds servant skill text keyed by tid. useDesc and compDesc go through ReadStringByID, while
 * descNum and compDescNum are plain strings, each read right after its matching text.
 */
using UnityEngine;
public class UIDataServantSkill : UIDataBase
{
	public string name;				// 名称
	public uint tid;				// id
	public string useDesc;				// 动态显示内容描述
	public string descNum;				// 后12位
	public string compDesc;				// 进阶效果
	public string compDescNum;				// 后四位进阶效果

    public UIDataServantSkill() : base() { }

    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadStringByID();
        tid = ReadUInt();
        useDesc = ReadStringByID();
        descNum = ReadString();
        compDesc = ReadStringByID();
        compDescNum = ReadString();
        return true;
    }
}
