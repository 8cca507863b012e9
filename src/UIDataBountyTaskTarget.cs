/*
 * Holds a bounty task target's name, read through ReadStringByID, and its plain background icon
 * string, both read after base.ReadData.
 */
using UnityEngine;

public class UIDataBountyTaskTarget : UIDataBase
{
    public string name;         // 任务名称
    public string bgIcon;       // 任务背景

    public UIDataBountyTaskTarget() : base() { }

    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadStringByID();
        bgIcon = ReadString();

        return true;
    }
}
