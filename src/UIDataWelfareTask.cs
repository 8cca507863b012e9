/*
 * Reads three welfare task groups, each a type name and a comma-separated id string, keeping every
 * group in AllLst and only groups with at least one valid id in lst.
 */
using System;
using System.Collections.Generic;
using ProtoTable;
public class UIDataWelfareTask : UIDataBase
{
    /// <summary>
    /// A struct, but taskIdLst is a reference, so the copies stored in AllLst and lst share one
    /// list.
    /// </summary>
    public struct WelfareTaskData
    {
        public string typeName;

        public List<int> taskIdLst;
    }

    public List<UIDataWelfareTask.WelfareTaskData> lst = new List<UIDataWelfareTask.WelfareTaskData>();
    public List<UIDataWelfareTask.WelfareTaskData> AllLst = new List<UIDataWelfareTask.WelfareTaskData>();

    protected override bool ReadData()
    {
        base.ReadData();
        string[] temp;
        int taskId;
        for (int i = 0; i < 3; i++)
        {
            UIDataWelfareTask.WelfareTaskData data = new WelfareTaskData();
            data.typeName = this.ReadStringByID();
            data.taskIdLst = new List<int>();
            string taskIds = ReadString();
            temp = taskIds.Split(',');
            for (int j = 0; j < temp.Length; j++)
            {
                // Keeps only positive integers: "5,0,-2,x,9" gives [5, 9].
                if (int.TryParse(temp[j], out taskId) && taskId > 0)
                {
                    data.taskIdLst.Add(taskId);
                }
            }
            AllLst.Add(data);
            if (data.taskIdLst.Count > 0)
            {
                lst.Add(data);
            }
        }
        return true;
    }
}
