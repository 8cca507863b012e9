/*
 * Holds a rank entry read after base.ReadData: a name through ReadStringByID, then the rank type
 * and fromIndex ints in that order.
 */
using UnityEngine;

// 排行数据定义
public class UIDataRank : UIDataBase
{
    public string name;             // 名称
    public int type;               //排行类型
    public int fromIndex;           //跳转至UI页面索引

    public UIDataRank() : base() { }

    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadStringByID();
        type = ReadInt();
        fromIndex = ReadInt();

        return true;
    }
}
