/*
 * Wraps a buff cell made by UEHeadDlgMan as a head element with a fixed height of 46, initialising
 * the cell when constructed and passing null to its SetInfo on clear.
 */
using System;
using UnityEngine;
using BelraVex;
using Object = System.Object;

/// <summary>
/// 头顶Buff
/// </summary>
public class UEHeadDlgBuff : UEHeadDlgBase
{
    public DlgBuffCell CuffCell;

    public UEHeadDlgBuff(UEHeadDlgMan lableMan)
        : base(lableMan)
    {
        CuffCell = lableMan.CreateBuffCell();
        mDlgObj = CuffCell.gameObject;

        CuffCell.Init();
    }
    /// <summary>
    /// 获得高度
    /// </summary>
    /// <returns></returns>
    public override float GetHeight()
    {
        return 46f;
    }
    public override void clear()
    {
        base.clear();

        CuffCell.SetInfo(null);
    }
}
