/*
 * Holds a daily task row. The name comes straight from ReadString, while des and finished_name go
 * through ReadStringByID. help_type and task_type are stored as read, with no check against the
 * codes their comments list.
 */
using UnityEngine;
public class UIDataDailyTask : UIDataBase
{
    public string name;                 // 日常任务名称
	public int taskID;                  // 任务ID
	public string des;                  // 动态显示内容描述
	public string finished_name;        // 完成名称
    public int help_type;               // 帮助类型，1为界面
    public string help_content;         // 界面ID
    public int task_type;               // 1为主线，2为支线，3为宝箱

    public UIDataDailyTask() : base() { }

    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadString();
        taskID = ReadInt();
        des = ReadStringByID();
		finished_name = ReadStringByID();
        help_type = ReadInt();
        help_content = ReadString();
        task_type = ReadInt();
        return true;
    }
}
