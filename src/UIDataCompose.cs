/*
 * Holds an equipment compose row: a name through ReadStringByID, a level, and one plain equipment
 * string per class.
 */
using UnityEngine;

public class UIDataCompose : UIDataBase
{
    public string name;				// 装备类型
    public int lv;                    //等级
    public string warriorEquips;      // 战士
    public string demonEquips;        // 恶魔
    public string mageEquips;        // 法师
    public string dangerEquips; // 忍者
    public string archerEquips;       // 弓箭手
    public string duelistEquips;        // 剑圣

    public UIDataCompose() : base() { }

    /// <summary>
    /// The six class columns are read warrior, demon, mage, danger, archer, duelist. Data in any
    /// other order would give each class another class's list.
    /// </summary>
    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadStringByID();
        lv = ReadInt();
        warriorEquips = ReadString();
        demonEquips = ReadString();
        mageEquips = ReadString();
        dangerEquips = ReadString();
        archerEquips = ReadString();
        duelistEquips = ReadString();
        return true;
    }
}
