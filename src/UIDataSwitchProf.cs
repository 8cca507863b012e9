/*
 * Holds a profession switch row: a profession and a left and a right branch. Each branch has an
 * ID, a name and description through ReadStringByID, skin and weapon IDs, and a plain animation
 * string.
 */
using UnityEngine;
public class UIDataSwitchProf : UIDataBase
{
	public string name;				// 职业名称
	public int prof;				// 职业
	public int branchLeft;				// 职业左分支
	public string branchNameLeft;				// 职业左分支名称
	public string branchDesLeft;				// 职业左分支简介
	public int skinLeft;				// 职业左分支武器皮肤ID
	public int weaponLeft;				// 职业左分支武器
	public string animationLeft;				// 动作展示
	public int branchRight;				// 职业右分支
	public string branchNameRight;				// 职业右分支名称
	public string branchDesRight;				// 职业右分支简介
	public int skinRight;				// 职业右分支武器皮肤ID
	public int weaponRight;				// 职业右分支武器
	public string animationRight;				// 动作展示

    public UIDataSwitchProf() : base() { }

    protected override bool ReadData()
    {
        base.ReadData();

        name = ReadStringByID();
        prof = ReadInt();
        // All six left-branch values are read before the right branch's six, in the same order.
        // The data must list both sides this way.
        branchLeft = ReadInt();
        branchNameLeft = ReadStringByID();
        branchDesLeft = ReadStringByID();
        skinLeft = ReadInt();
        weaponLeft = ReadInt();
        animationLeft = ReadString();
        branchRight = ReadInt();
        branchNameRight = ReadStringByID();
        branchDesRight = ReadStringByID();
        skinRight = ReadInt();
        weaponRight = ReadInt();
        animationRight = ReadString();
        return true;
    }
}
