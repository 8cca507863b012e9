/*
 * Fills a summary panel for the host's summoned servants: total fight power, an average star row,
 * average level, total attack, defence and HP, followed by a five-cell grid with one cell per
 * summon position. OnInit writes all of these only when a host servant exists. OnCreateCell is the
 * grid callback: it fills each cell from the servant at that position, or marks the cell locked.
 */
using UnityEngine;

public class DlgServantProperty : DlgPanel
{
    /// <summary>
    /// 总战斗力
    /// </summary>
    public UILabel FightValue;

    /// <summary>
    /// 平均星级
    /// </summary>
    public DlgGridView StarView;

    /// <summary>
    /// 召唤师平均等级
    /// </summary>
    public UILabel AverageLv;

    /// <summary>
    /// 总攻击力
    /// </summary>
    public UILabel Attack;

    /// <summary>
    /// 总防御力
    /// </summary>
    public UILabel Defence;

    /// <summary>
    /// 总的Hp
    /// </summary>
    public UILabel Hp;

    /// <summary>
    /// 每个守护方位
    /// </summary>
    public DlgGridView EachPorpView;

    public override void OnInit()
    {
        base.OnInit();

        if (UEGlobal.GetHostServant() != null)
        {
            FightValue.text = UEGlobal.GetHostServant().GetSummonedTotalFightPower().ToString();
            if (StarView != null)
            {
                // The average star number is the only argument passed to Init, unlike the
                // count-and-callback form used for EachPorpView below.
                StarView.Init(UEGlobal.GetHostServant().GetSummonedAverageStartNum());
                StarView.UpdateView(-1);
            }

            AverageLv.text = UEGlobal.GetHostServant().GetSummonedAverageLevel().ToString();
            Attack.text = UEGlobal.GetHostServant().GetSummonedTotalAttack().ToString();
            Defence.text = UEGlobal.GetHostServant().GetSummonedTotalDefence().ToString();
            Hp.text = UEGlobal.GetHostServant().GetSummonedTotalHP().ToString();

            // Five cells are always built, whatever number of positions the host has; OnCreateCell
            // decides which of them are locked.
            EachPorpView.Init(5, new DlgGridViewBase.DelegateCellEvent(OnCreateCell));
            EachPorpView.UpdateView(-1);
        }
    }

    void OnCreateCell(DlgGridCell cell, int index)
    {
        DlgServantPropertyCell servantCell = cell as DlgServantPropertyCell;

        if (servantCell != null && UEGlobal.GetHostServant() != null)
        {
            // Positions at or past SummonLocationNum are shown as locked. For example, with
            // SummonLocationNum 3, cells 0 to 2 get the servant at that position and cells 3 and 4
            // get a locked empty cell.
            if (index < UEGlobal.GetHostServant().SummonLocationNum)
            {
                UEHostServant.ServantItem item = UEGlobal.GetHostServant().GetSummonServant(index);
                servantCell.Init(item, false);
            }
            else
            {
                servantCell.Init(null, true);
            }
        }
    }
}
