/*
 * Holds a bounty task display row, read in field order after base.ReadData. The name goes through
 * ReadStringByID, and traceCondition is stored as the raw int read.
 */
using UnityEngine;
public class UIDataBountyTaskFake : UIDataBase
{
    public string name;             // 任务名称
    public int taskId;              // 任务id
    public int adventureLV;         // 连结冒险等级
    public string bgIcon;           // 任务背景
    public int traceCondition;     //是否满足追踪条件0：为满足最低等级需求 1：未完成 2：已完成

    public UIDataBountyTaskFake() : base() { }

    protected override bool ReadData()
    {
        base.ReadData();
        name = ReadStringByID();
        taskId = ReadInt();
        adventureLV = ReadInt();
        bgIcon = ReadString();
        traceCondition = ReadInt(); 
        return true;
    }
}
