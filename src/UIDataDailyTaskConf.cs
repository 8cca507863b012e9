/*
 * Holds a daily task event row: a name and an ID list, both plain strings left unparsed, read
 * after base.ReadData.
 */
using UnityEngine;

public class UIDataDailyTaskConf: UIDataBase
 {
    public string name;         // 日常任务事件名
    public string idList;       // 日常任务事件id

    public UIDataDailyTaskConf() : base() { }
    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadString();
        idList = ReadString();

        return true;
    }
}
