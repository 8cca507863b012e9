/*
 * Holds a named limit row: a plain-string name, then a level limit, a task limit and an adventure
 * level limit, read in that order after base.ReadData.
 */
using UnityEngine;

public class UIDataGeneralLimit : UIDataBase
{
    public string name;				// 名称
    public int limitLv;			// 开启等级
    public int limitTask;			// 完成任务
    public int limitAdventureLevel;   //开启冒险等级

    public UIDataGeneralLimit() : base() { }

    protected override bool ReadData()
    {
        base.ReadData();
        name = ReadString();
        limitLv = ReadInt();
        limitTask = ReadInt();
        limitAdventureLevel = ReadInt();
        return true;
    }
}
