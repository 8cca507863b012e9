/*
 * Holds a bounty task row: a plain-string name and a task ID, read in that order after
 * base.ReadData.
 */
using UnityEngine;
public class UIDataBountyTask : UIDataBase
{
    public string name;				// 悬赏任务名称
	public int taskID;			// 任务ID

    public UIDataBountyTask() : base() { }

    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadString();
        taskID = ReadInt();
        return true;
    }
}
