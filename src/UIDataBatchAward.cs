using UnityEngine;
using System.Collections.Generic;

public class UIDataBatchAward : UIDataBase
{ 
	// 批量寻宝奖励名字
	public string name;
	// 批量寻宝奖励图片ID
	public int ico_path_id;
// awardId 奖励ID
// mount 奖励数量
// prof 道具减值
	public List<AwardInfo> awards = new List<AwardInfo>();
	// ok 属性描述
	public string desc;
public class AwardInfo
{
	// awardId 奖励ID
	public int awardId;
	// mount 奖励数量
	public int mount;
	// prof 道具减值
	public int prof;
}
	override protected bool ReadData()
	{
		base.ReadData();
		name = ReadStringByID();
		ico_path_id = ReadInt();
 		// Always reads 26 slots of three ints each, so 78 ints sit between ico_path_id and desc;
 		// changing the count shifts desc.
 		for(int i = 0;i<26;i++)
		{
			AwardInfo value;
			value = new AwardInfo();
			value.awardId = ReadInt();
			value.mount = ReadInt();
			value.prof = ReadInt();
			awards.Add(value);
		}
		desc = ReadString();
		return true;
	}
}
