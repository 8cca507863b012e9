/*
 * Runs a character-stats panel that fills five grid views of stat rows, either from the host
 * player alone or side by side with an observed player. SetDisplayMode gives each grid one of two
 * sets of callbacks. Each callback takes a cell and its row index and writes that row's Value1 and
 * Value2 labels. OnShow asks every grid to refresh. The tab view sets mIsShowValue, which ShowDes
 * applies by switching every cell between its Value1/Value2 pair and its single Value label.
 * Selecting main-grid rows 1, 2, 17 or 18 switches between paired sub-panels by tween; compare
 * mode colours each host number by whether it is lower than the observed player's.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Panel state is the current display mode, the last selected main-grid row and three display
/// flags; all five grids and the tab view are expected to be assigned before OnInit runs.
/// </summary>
public class DlgPlayerProp : DlgPanel
{
    /// <summary>
    /// Error is the starting value of mCurMode, so the first SetDisplayMode call with a real mode
    /// is never skipped by its equality guard.
    /// </summary>
    public enum PropDisplayMode
    {
        Error = -1,
        Host = 0,
        ElsePlayerCompare = 1,

        Count
    }

    /// <summary>
    /// Main stat grid; its callbacks handle row indices 0 to 22, and it is the only grid given a
    /// selection callback.
    /// </summary>
    public DlgSimpleGridView _gridView;
    /// <summary>
    /// The four sub-grids below each have callbacks that handle row indices 0 to 4; any other index
    /// leaves Value1 unchanged.
    /// </summary>
    public DlgSimpleGridView _gridView_AttrAttck;
    public DlgSimpleGridView _gridView_AttrDefence;
    public DlgSimpleGridView _gridView_AttrAttckPer;
    public DlgSimpleGridView _gridView_AttrDefencePer;
    /// <summary>
    /// Tab view whose selection reaches SelectCellBack, where tabs 0 and 1 pick between the two
    /// label layouts.
    /// </summary>
    public DlgSimpleTabView _tabView;

    /// <summary>
    /// These four constants are main-grid row indices and match the switch cases in OnInitCallBack:
    /// row 1 is the damage range, row 2 defence, row 17 attack_master and row 18 attack_resist.
    /// </summary>
    const int ATTR_ATTACK_INDEX = 1;                //攻击属性攻击差
    const int ATTR_DEFENCE_INDEX = 2;               //物理防御
    const int ATTR_ATTACK_PERCENT_INDEX = 17;       //元素攻击倍数
    const int ATTR_DEFENCE_PERCENT_INDEX = 18;      //元素抗性倍数

    /// <summary>
    /// Starts at -1 so the first selection of any real row, including row 0, passes the repeat
    /// check in OnSelectCallBack.
    /// </summary>
    private int mSelectedIndex = -1;
    /// <summary>
    /// True shows each cell's Value1 and Value2 labels and hides Value; false does the reverse.
    /// SelectCellBack sets it, and ShowDes reads it.
    /// </summary>
    private bool mIsShowValue = true;
    /// <summary>
    /// Set true when main-grid row 1 is chosen and false for row 2, alongside the tweens that
    /// switch the matching sub-panels.
    /// </summary>
    private bool mIsShowAttrAttack = true;          //是否显示元素攻击属性
    private bool mIsShowAttrAttackPer = true;         //是否显示元素攻击倍数

    /// <summary>
    /// Holds the mode whose callbacks are currently bound to the grids; SetDisplayMode compares
    /// against it to avoid rebinding.
    /// </summary>
    private PropDisplayMode mCurMode = PropDisplayMode.Error;

    public DlgPlayerProp()
    {
    }

    /// <summary>
    /// Setup order: base init, bind the grids to host-mode callbacks, hook the tab view to
    /// SelectCellBack and select tab 0, then put both sub-panel tween pairs into their starting
    /// state.
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();
        SetDisplayMode(PropDisplayMode.Host);

        _tabView.Init(SelectCellBack);
        _tabView.UpdateView(0);
        // Same reset-reset-play sequence that OnSelectCallBack runs for row 1, so the panel opens
        // showing the sub-panel tied to tween 9 rather than 10.
        UEUITools.ResetTween(this.gameObject, 10, true);
        UEUITools.ResetTween(this.gameObject, 9, true);
        UEUITools.PlayTween(this.gameObject, 9, true);


        // Likewise matches the row 17 case, so tween 11 plays and 12 stays reset at startup.
        UEUITools.ResetTween(this.gameObject, 12, true);
        UEUITools.ResetTween(this.gameObject, 11, true);
        UEUITools.PlayTween(this.gameObject, 11, true);
        // Brings both flags in line with the tweens just played.
        mIsShowAttrAttack = true;
        mIsShowAttrAttackPer = true;
    }

    /// <summary>
    /// Rebinds all five grids to the callback set of the requested mode. Asking for the current
    /// mode returns at once. Error or Count leaves both the mode and the bindings unchanged. This
    /// method does not call UpdateView itself.
    /// </summary>
    public void SetDisplayMode(PropDisplayMode mode)
    {
        if (mCurMode == mode)
        {
            return;
        }

        if (mode == PropDisplayMode.Host)
        {
            mCurMode = PropDisplayMode.Host;

            // Both modes pass the same OnSelectCallBack to the main grid, so sub-panel switching
            // behaves the same in host and compare views.
            _gridView.Init(OnInitCallBack, OnSelectCallBack);
            _gridView_AttrAttck.Init(OnAttrAttackInitCallBack);
            _gridView_AttrDefence.Init(OnAttrDefenceInitCallBack);
            _gridView_AttrAttckPer.Init(OnAttrAttackPerInitCallBack);
            _gridView_AttrDefencePer.Init(OnAttrDefencePerInitCallBack);
        }
        else if (mode == PropDisplayMode.ElsePlayerCompare)
        {
            mCurMode = PropDisplayMode.ElsePlayerCompare;

            _gridView.Init(OnInitPlayerCompareCallBack, OnSelectCallBack);
            _gridView_AttrAttck.Init(OnAttrAttackCompareInitCallBack);
            _gridView_AttrDefence.Init(OnAttrDefenceCompareInitCallBack);
            _gridView_AttrAttckPer.Init(OnAttrAttackPerCompareInitCallBack);
            _gridView_AttrDefencePer.Init(OnAttrDefencePerCompareInitCallBack);
        }
    }

    /// <summary>
    /// Resets tweens 1 and 2 before playing one of them, so at most one of the two layout tweens is
    /// left playing. Tab 0 plays tween 1 and shows the paired labels; tab 1 plays tween 2 and shows
    /// the single Value label. Any other index resets both, keeps the flag as it was and still
    /// reapplies it.
    /// </summary>
    private void SelectCellBack(DlgGridCell cell, int index)
    {
        UEUITools.ResetTween(this.gameObject, 1, true);
        UEUITools.ResetTween(this.gameObject, 2, true);
        switch (index)
        {
            case 0:
                UEUITools.PlayTween(this.gameObject, 1, true);
                mIsShowValue = true;
                break;
            case 1:
                UEUITools.PlayTween(this.gameObject, 2, true);
                mIsShowValue = false;
                break;
        }
        // Reapplies the current flag to every cell, whatever tab index came in.
        ShowDes();
    }

    /// <summary>
    /// Applies mIsShowValue to every cell of the five grids in a fixed order: main, attack,
    /// defence, attack-percent, then defence-percent. Each cell must have children named Value,
    /// Value1 and Value2, because the labels are used without null checks. A null cell list stops
    /// the walk, so grids later in the order keep their previous label state.
    /// </summary>
    private void ShowDes()
    {
        // If any grid field is unassigned, nothing is changed at all, not even the grids that
        // exist.
        if (_gridView == null
            || _gridView_AttrAttck == null
            || _gridView_AttrDefence == null
            || _gridView_AttrAttckPer == null
            || _gridView_AttrDefencePer == null)
        {
            return;
        }

        UILabel valueLab;
        UILabel value1Lab;
        UILabel value2Lab;

        // The lookups by child name are repeated on every call rather than cached, so cells
        // rebuilt by the grid are still found.
        List<DlgGridCell> cells = _gridView.GetCellList();
        if (cells == null)
        {
            return;
        }

        for (int i = 0; i < cells.Count; i++)
        {
            valueLab = UEMonoTools.GetComponentInChildrenByName<UILabel>(cells[i].gameObject, "Value");
            value1Lab = UEMonoTools.GetComponentInChildrenByName<UILabel>(cells[i].gameObject, "Value1");
            value2Lab = UEMonoTools.GetComponentInChildrenByName<UILabel>(cells[i].gameObject, "Value2");

            // Exactly one layout is visible per cell: the pair when the flag is true, the single
            // Value label when it is false.
            if (mIsShowValue)
            {
                value1Lab.enabled = true;
                value2Lab.enabled = true;
                valueLab.enabled = false;
            }
            else
            {
                value1Lab.enabled = false;
                value2Lab.enabled = false;
                valueLab.enabled = true;
            }

        }

        // Same toggle for the attack sub-grid; returning here also leaves the defence,
        // attack-percent and defence-percent grids untouched.
        List<DlgGridCell> attrCells = _gridView_AttrAttck.GetCellList();
        if (attrCells == null)
        {
            return;
        }

        for (int i = 0; i < attrCells.Count; i++)
        {
            valueLab = UEMonoTools.GetComponentInChildrenByName<UILabel>(attrCells[i].gameObject, "Value");
            value1Lab = UEMonoTools.GetComponentInChildrenByName<UILabel>(attrCells[i].gameObject, "Value1");
            value2Lab = UEMonoTools.GetComponentInChildrenByName<UILabel>(attrCells[i].gameObject, "Value2");

            if (mIsShowValue)
            {
                value1Lab.enabled = true;
                value2Lab.enabled = true;
                valueLab.enabled = false;
            }
            else
            {
                value1Lab.enabled = false;
                value2Lab.enabled = false;
                valueLab.enabled = true;
            }
        }

        // Same toggle for the defence sub-grid.
        List<DlgGridCell> defenceCells = _gridView_AttrDefence.GetCellList();
        if (defenceCells == null)
        {
            return;
        }

        for (int i = 0; i < defenceCells.Count; i++)
        {
            valueLab = UEMonoTools.GetComponentInChildrenByName<UILabel>(defenceCells[i].gameObject, "Value");
            value1Lab = UEMonoTools.GetComponentInChildrenByName<UILabel>(defenceCells[i].gameObject, "Value1");
            value2Lab = UEMonoTools.GetComponentInChildrenByName<UILabel>(defenceCells[i].gameObject, "Value2");

            if (mIsShowValue)
            {
                value1Lab.enabled = true;
                value2Lab.enabled = true;
                valueLab.enabled = false;
            }
            else
            {
                value1Lab.enabled = false;
                value2Lab.enabled = false;
                valueLab.enabled = true;
            }
        }

        // Same toggle for the attack-percent sub-grid.
        List<DlgGridCell> attarkPerCells = _gridView_AttrAttckPer.GetCellList();
        if (attarkPerCells == null)
        {
            return;
        }

        for (int i = 0; i < attarkPerCells.Count; i++)
        {
            valueLab = UEMonoTools.GetComponentInChildrenByName<UILabel>(attarkPerCells[i].gameObject, "Value");
            value1Lab = UEMonoTools.GetComponentInChildrenByName<UILabel>(attarkPerCells[i].gameObject, "Value1");
            value2Lab = UEMonoTools.GetComponentInChildrenByName<UILabel>(attarkPerCells[i].gameObject, "Value2");

            if (mIsShowValue)
            {
                value1Lab.enabled = true;
                value2Lab.enabled = true;
                valueLab.enabled = false;
            }
            else
            {
                value1Lab.enabled = false;
                value2Lab.enabled = false;
                valueLab.enabled = true;
            }
        }

        // Same toggle for the defence-percent sub-grid, the last in the order.
        List<DlgGridCell> defencePerCells = _gridView_AttrDefencePer.GetCellList();
        if (defencePerCells == null)
        {
            return;
        }

        for (int i = 0; i < defencePerCells.Count; i++)
        {
            valueLab = UEMonoTools.GetComponentInChildrenByName<UILabel>(defencePerCells[i].gameObject, "Value");
            value1Lab = UEMonoTools.GetComponentInChildrenByName<UILabel>(defencePerCells[i].gameObject, "Value1");
            value2Lab = UEMonoTools.GetComponentInChildrenByName<UILabel>(defencePerCells[i].gameObject, "Value2");

            if (mIsShowValue)
            {
                value1Lab.enabled = true;
                value2Lab.enabled = true;
                valueLab.enabled = false;
            }
            else
            {
                value1Lab.enabled = false;
                value2Lab.enabled = false;
                valueLab.enabled = true;
            }
        }
    }

    /// <summary>
    /// Refreshes all five grids, passing -1 to each. ShowDes is not called here, so the label
    /// layout is set only when a tab is chosen.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        _gridView.UpdateView(-1);
        _gridView_AttrAttck.UpdateView(-1);
        _gridView_AttrDefence.UpdateView(-1);
        _gridView_AttrAttckPer.UpdateView(-1);
        _gridView_AttrDefencePer.UpdateView(-1);
    }

    /// <summary>
    /// Host-mode main-grid callback: writes the host's value for the row into Value1 and clears
    /// Value2. Without a host player or its ExtProp it returns and writes nothing. Value1 and
    /// Value2 are not null-checked here, so every main-grid cell must contain both labels.
    /// </summary>
    public void OnInitCallBack(DlgGridCell cell, int index)
    {
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player == null || player.ExtProp == null)
        {
            return;
        }

        //直接刷新左侧Value1
        UILabel value1 = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value1");
        UILabel value2 = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value2");
        switch (index)
        {
            case 0:
                // Row 0 takes MaxHP from the player object itself; the other rows read ExtProp.
                value1.text = player.MaxHP.ToString();
                break;
            case 1:
                // Shows the damage range as low-high; dmgLow 120 and dmgHigh 180 give "120-180".
                value1.text = player.ExtProp.dmgLow + "-" + player.ExtProp.dmgHigh;      //攻击差
                break;
            case 2:
                value1.text = player.ExtProp.def.ToString();      //防御
                break;
            case 3:
                value1.text = player.ExtProp.attack.ToString();       //攻击
                break;
            case 4:
                value1.text = player.ExtProp.armor.ToString();        //护甲
                break;
            case 5:
                value1.text = player.ExtProp.luckDmgRate.ToString();  //幸运
                break;
            case 6:
                value1.text = player.ExtProp.critRate.ToString();        //会心
                break;
            case 7:
                value1.text = player.ExtProp.impairCritRate.ToString();  //会心抵抗
                break;
            case 8:
                // Scales the ratio by 100 and adds a percent sign, so a ratio of 1.5 shows as
                // "150%"; row 9 below uses the same scaling.
                value1.text = (player.ExtProp.critDmgRatio * 100) + "%"; //会心伤害
                break;
            case 9:
                value1.text = (player.ExtProp.impairCritDmgRatio * 100) + "%";   //会心伤害抵抗
                break;
            case 10:
                // Row 10 uses hpGen[1] and row 11 uses hpGen[0]. The value is inserted into the
                // localized SPEED_UNIT_HP format string.
                value1.text = string.Format(UEGlobal.GetString("SPEED_UNIT_HP"), player.ExtProp.hpGen[1].ToString());     //战斗生命恢复
                break;
            case 11:
                value1.text = string.Format(UEGlobal.GetString("SPEED_UNIT_HP"), player.ExtProp.hpGen[0].ToString());     //非战斗生命恢复
                break;
            case 12:
                value1.text = player.ExtProp.strength.ToString();             //力量
                break;
            case 13:
                value1.text = player.ExtProp.agility.ToString();              //敏捷
                break;
            case 14:
                value1.text = player.ExtProp.intelligence.ToString();         //智力
                break;
            case 15:
                value1.text = player.ExtProp.belief.ToString();               //信念
                break;
            case 16:
                value1.text = player.ExtProp.constitution.ToString();         //体质
                break;


            case 17:
                // Rows 17 and 18 are formatted by UEGlobal.GetMasterOrResistString instead of
                // ToString.
                value1.text = UEGlobal.GetMasterOrResistString(player.ExtProp.attack_master);//攻击元素倍数
                break;
            case 18:
                value1.text = UEGlobal.GetMasterOrResistString(player.ExtProp.attack_resist);     //元素抗性倍数
                break;
            case 19:
                value1.text = player.ExtProp.rout.ToString();               //击退抗性
                break;
            case 20:
                value1.text = player.ExtProp.block.ToString();               //击晕抗性
                break;
            case 21:
                value1.text = player.ExtProp.impale.ToString();               //击破抗性
                break;
            case 22:
                value1.text = player.ExtProp.fortitude.ToString();               //韧性
                break;
        }

        // Runs for every index, including ones no case handles, so host text written into Value2
        // by the compare callbacks does not stay after switching back to host mode.
        value2.text = string.Empty;
    }

    /// <summary>
    /// Switches sub-panels when the main-grid selection changes. Selecting the same index twice in
    /// a row does nothing. Every new index is recorded, even one with no case, so choosing 1, then
    /// 5, then 1 replays the row 1 switch. Rows 1 and 2 share tweens 9 and 10, and rows 17 and 18
    /// share tweens 11 and 12. Each case resets both tweens of its pair and then plays one.
    /// </summary>
    public void OnSelectCallBack(DlgGridCell cell, int index)
    {
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player == null || player.ExtProp == null)
        {
            return;
        }
        // The repeat check comes after the host check, so a selection made while no host exists is
        // not recorded and will be handled when it is made again.
        if (index == mSelectedIndex)
        {
            return;
        }
        mSelectedIndex = index;
        switch (index)
        {
            // Row 1 plays tween 9, the same state OnInit sets up.
            case ATTR_ATTACK_INDEX:
                mIsShowAttrAttack = true;
                UEUITools.ResetTween(this.gameObject, 10, true);
                UEUITools.ResetTween(this.gameObject, 9, true);
                UEUITools.PlayTween(this.gameObject, 9, true);
                break;
            // Row 2 plays tween 10, the other tween of the same pair.
            case ATTR_DEFENCE_INDEX:
                mIsShowAttrAttack = false;
                UEUITools.ResetTween(this.gameObject, 10, true);
                UEUITools.ResetTween(this.gameObject, 9, true);
                UEUITools.PlayTween(this.gameObject, 10, true);
                break;

            // Row 17 plays tween 11, as OnInit does.
            case ATTR_ATTACK_PERCENT_INDEX:
                mIsShowAttrAttackPer = true;
                UEUITools.ResetTween(this.gameObject, 12, true);
                UEUITools.ResetTween(this.gameObject, 11, true);
                UEUITools.PlayTween(this.gameObject, 11, true);
                break;
            // Row 18 plays tween 12.
            case ATTR_DEFENCE_PERCENT_INDEX:
                mIsShowAttrAttackPer = false;
                UEUITools.ResetTween(this.gameObject, 12, true);
                UEUITools.ResetTween(this.gameObject, 11, true);
                UEUITools.PlayTween(this.gameObject, 12, true);
                break;
        }
    }

    /// <summary>
    /// Host-mode attack sub-grid callback: row i shows propDmg[i] for i from 0 to 4. Unlike the
    /// main-grid callback, a missing Value1 or Value2 label is skipped instead of used.
    /// </summary>
    public void OnAttrAttackInitCallBack(DlgGridCell cell, int index)
    {
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player == null || player.ExtProp == null)
        {
            return;
        }

        //直接刷新左侧Value1
        UILabel value1 = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value1");
        UILabel value2 = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value2");

        if (value1 != null)//元素攻击
        {
            switch (index)
            {
                case 0:
                    value1.text = player.ExtProp.propDmg[0].ToString();
                    break;
                case 1:
                    value1.text = player.ExtProp.propDmg[1].ToString();
                    break;
                case 2:
                    value1.text = player.ExtProp.propDmg[2].ToString();
                    break;
                case 3:
                    value1.text = player.ExtProp.propDmg[3].ToString();
                    break;
                case 4:
                    value1.text = player.ExtProp.propDmg[4].ToString();
                    break;
            }
        }

        // Clears Value2 so text from the compare callbacks does not remain in host mode.
        if (value2 != null)
        {
            value2.text = string.Empty;
        }
    }

    /// <summary>
    /// Host-mode defence sub-grid callback; the same layout as the attack one, reading propDef[i]
    /// for rows 0 to 4.
    /// </summary>
    public void OnAttrDefenceInitCallBack(DlgGridCell cell, int index)
    {
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player == null || player.ExtProp == null)
        {
            return;
        }

        //直接刷新左侧Value1
        UILabel value1 = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value1");
        UILabel value2 = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value2");

        if (value1 != null)//元素防御
        {
            switch (index)
            {
                case 0:
                    value1.text = player.ExtProp.propDef[0].ToString();
                    break;
                case 1:
                    value1.text = player.ExtProp.propDef[1].ToString();
                    break;
                case 2:
                    value1.text = player.ExtProp.propDef[2].ToString();
                    break;
                case 3:
                    value1.text = player.ExtProp.propDef[3].ToString();
                    break;
                case 4:
                    value1.text = player.ExtProp.propDef[4].ToString();
                    break;
            }
        }

        if (value2 != null)
        {
            value2.text = string.Empty;
        }
    }

    /// <summary>
    /// Host-mode attack-percent sub-grid callback. The row text comes from
    /// UEGlobal.GetHostMatsterStr(index), not from the ExtProp read here, but the host and ExtProp
    /// check still decides whether anything is written.
    /// </summary>
    public void OnAttrAttackPerInitCallBack(DlgGridCell cell, int index)
    {
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player == null || player.ExtProp == null)
        {
            return;
        }

        //直接刷新左侧Value1
        UILabel value1 = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value1");
        UILabel value2 = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value2");

        if (value1 != null)//元素攻击倍数
        {
            switch (index)
            {
                case 0:
                    value1.text = UEGlobal.GetHostMatsterStr(0);
                    break;
                case 1:
                    value1.text = UEGlobal.GetHostMatsterStr(1);
                    break;
                case 2:
                    value1.text = UEGlobal.GetHostMatsterStr(2);
                    break;
                case 3:
                    value1.text = UEGlobal.GetHostMatsterStr(3);
                    break;
                case 4:
                    value1.text = UEGlobal.GetHostMatsterStr(4);
                    break;
            }
        }

        if (value2 != null)
        {
            value2.text = string.Empty;
        }
    }

    /// <summary>
    /// Host-mode defence-percent sub-grid callback; it builds the row text with
    /// UEGlobal.GetHostResistStr(index) and is gated by the host check in the same way.
    /// </summary>
    public void OnAttrDefencePerInitCallBack(DlgGridCell cell, int index)
    {
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player == null || player.ExtProp == null)
        {
            return;
        }

        //直接刷新左侧Value1
        UILabel value1 = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value1");
        UILabel value2 = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value2");

        if (value1 != null)//元素抗性
        {
            switch (index)
            {
                case 0:
                    value1.text = UEGlobal.GetHostResistStr(0);
                    break;
                case 1:
                    value1.text = UEGlobal.GetHostResistStr(1);
                    break;
                case 2:
                    value1.text = UEGlobal.GetHostResistStr(2);
                    break;
                case 3:
                    value1.text = UEGlobal.GetHostResistStr(3);
                    break;
                case 4:
                    value1.text = UEGlobal.GetHostResistStr(4);
                    break;
            }
        }

        if (value2 != null)
        {
            value2.text = string.Empty;
        }
    }

    /// <summary>
    /// Compare-mode main-grid callback: Value1 gets the observed player's value in plain text, and
    /// Value2 gets the host's value coloured by setLabelColor. Both labels replay tween 3 on each
    /// refresh. The observed player's MaxHP comes from UEObserveMan, and the other stats come from
    /// its ExtProp.
    /// </summary>
    public void OnInitPlayerCompareCallBack(DlgGridCell cell, int index)
    {
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player == null || player.ExtProp == null)
        {
            return;
        }

        UEHostDef.HostProp observeProp = UEObserveMan.Get().ExtProp;
        // Stops when there is no observed ExtProp, except for row 0 while the observed MaxHP is 0,
        // since row 0 is the only row that avoids reading observeProp.
        if (observeProp == null && (index != 0 || UEObserveMan.Get().MaxHP != 0))
        {
            return;
        }
        //直接刷新左侧Value1
        UILabel observeValue = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value1");
        UILabel myValue = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value2");
        UEUITools.ResetTween(observeValue.gameObject, 3, true);
        UEUITools.ResetTween(myValue.gameObject, 3, true);
        UEUITools.PlayTween(observeValue, 3, true);
        UEUITools.PlayTween(myValue, 3, true);

        if (observeValue == null || myValue == null)
        {
            return;
        }

        // isWeak is true only when the host value is strictly lower; equal values count as not
        // weak and show green. For example, host def 80 against observed 100 gives a red "80".
        bool isWeak = false;
        switch (index)
        {
            case 0:
                isWeak = player.MaxHP < UEObserveMan.Get().MaxHP;
                myValue.text = setLabelColor(isWeak, player.MaxHP.ToString());
                observeValue.text = UEObserveMan.Get().MaxHP.ToString();
                break;
            case 1:
                // The two ends of the damage range are coloured separately; host 100-200 against
                // observed 120-150 shows 100 in red and 200 in green.
                myValue.text = setLabelColor(player.ExtProp.dmgLow < observeProp.dmgLow, player.ExtProp.dmgLow.ToString()) + "-" + setLabelColor(player.ExtProp.dmgHigh < observeProp.dmgHigh, player.ExtProp.dmgHigh.ToString());      //攻击差
                observeValue.text = observeProp.dmgLow + "-" + observeProp.dmgHigh;
                break;
            case 2:
                isWeak = player.ExtProp.def < observeProp.def;
                myValue.text = setLabelColor(isWeak, player.ExtProp.def.ToString());      //防御
                observeValue.text = observeProp.def.ToString();
                break;
            case 3:
                isWeak = player.ExtProp.attack < observeProp.attack;
                myValue.text = setLabelColor(isWeak, player.ExtProp.attack.ToString());       //攻击
                observeValue.text = observeProp.attack.ToString();
                break;
            case 4:
                isWeak = player.ExtProp.armor < observeProp.armor;
                myValue.text = setLabelColor(isWeak, player.ExtProp.armor.ToString());       //护甲
                observeValue.text = observeProp.armor.ToString();
                break;
            case 5:
                isWeak = player.ExtProp.luckDmgRate < observeProp.luckDmgRate;
                myValue.text = setLabelColor(isWeak, player.ExtProp.luckDmgRate.ToString());  //幸运
                observeValue.text = observeProp.luckDmgRate.ToString();
                break;
            case 6:
                isWeak = player.ExtProp.critRate < observeProp.critRate;
                myValue.text = setLabelColor(isWeak, player.ExtProp.critRate.ToString());        //会心
                observeValue.text = observeProp.critRate.ToString();
                break;
            case 7:
                isWeak = player.ExtProp.impairCritRate < observeProp.impairCritRate;
                myValue.text = setLabelColor(isWeak, player.ExtProp.impairCritRate.ToString());  //会心抵抗
                observeValue.text = observeProp.impairCritRate.ToString();
                break;
            case 8:
                isWeak = player.ExtProp.critDmgRatio < observeProp.critDmgRatio;
                // The comparison uses the raw ratios and the percent text is built afterwards, so
                // the colour does not depend on the formatting.
                myValue.text = setLabelColor(isWeak, (player.ExtProp.critDmgRatio * 100) + "%"); //会心伤害
                observeValue.text = (observeProp.critDmgRatio * 100) + "%";
                break;
            case 9:
                isWeak = player.ExtProp.impairCritDmgRatio < observeProp.impairCritDmgRatio;
                myValue.text = setLabelColor(isWeak, (player.ExtProp.impairCritDmgRatio * 100) + "%");   //会心伤害抵抗
                observeValue.text = (observeProp.impairCritDmgRatio * 100) + "%";
                break;
            case 10:
                // Rows 10 and 11 compare hpGen[1] and hpGen[0] in the same reversed order as host
                // mode, before the localized format is applied.
                isWeak = player.ExtProp.hpGen[1] < observeProp.hpGen[1];
                myValue.text = setLabelColor(isWeak, string.Format(UEGlobal.GetString("SPEED_UNIT_HP"), player.ExtProp.hpGen[1].ToString()));     //战斗生命恢复
                observeValue.text = string.Format(UEGlobal.GetString("SPEED_UNIT_HP"), observeProp.hpGen[1].ToString());
                break;
            case 11:
                isWeak = player.ExtProp.hpGen[0] < observeProp.hpGen[0];
                myValue.text = setLabelColor(isWeak, string.Format(UEGlobal.GetString("SPEED_UNIT_HP"), player.ExtProp.hpGen[0].ToString()));     //非战斗生命恢复
                observeValue.text = string.Format(UEGlobal.GetString("SPEED_UNIT_HP"), observeProp.hpGen[0].ToString());
                break;
            case 12:
                isWeak = player.ExtProp.strength < observeProp.strength;
                myValue.text = setLabelColor(isWeak, player.ExtProp.strength.ToString());             //力量
                observeValue.text = observeProp.strength.ToString();
                break;
            case 13:
                isWeak = player.ExtProp.agility < observeProp.agility;
                myValue.text = setLabelColor(isWeak, player.ExtProp.agility.ToString());              //敏捷
                observeValue.text = observeProp.agility.ToString();
                break;
            case 14:
                isWeak = player.ExtProp.intelligence < observeProp.intelligence;
                myValue.text = setLabelColor(isWeak, player.ExtProp.intelligence.ToString());         //智力
                observeValue.text = observeProp.intelligence.ToString();
                break;
            case 15:
                isWeak = player.ExtProp.belief < observeProp.belief;
                myValue.text = setLabelColor(isWeak, player.ExtProp.belief.ToString());               //信念
                observeValue.text = observeProp.belief.ToString();
                break;
            case 16:
                isWeak = player.ExtProp.constitution < observeProp.constitution;
                myValue.text = setLabelColor(isWeak, player.ExtProp.constitution.ToString());         //体质
                observeValue.text = observeProp.constitution.ToString();
                break;


            case 17:
                // Compares the raw attack_master values; both sides are then formatted by
                // GetMasterOrResistString, and row 18 does the same with attack_resist.
                isWeak = player.ExtProp.attack_master < observeProp.attack_master;
                myValue.text = setLabelColor(isWeak, UEGlobal.GetMasterOrResistString(player.ExtProp.attack_master));//攻击元素倍数
                observeValue.text = UEGlobal.GetMasterOrResistString(observeProp.attack_master);
                break;
            case 18:
                isWeak = player.ExtProp.attack_resist < observeProp.attack_resist;
                myValue.text = setLabelColor(isWeak, UEGlobal.GetMasterOrResistString(player.ExtProp.attack_resist));     //元素抗性倍数
                observeValue.text = UEGlobal.GetMasterOrResistString(observeProp.attack_resist);
                break;
            case 19:
                isWeak = player.ExtProp.rout < observeProp.rout;
                myValue.text = setLabelColor(isWeak, player.ExtProp.rout.ToString());               //击退抗性
                observeValue.text = observeProp.rout.ToString();
                break;
            case 20:
                isWeak = player.ExtProp.block < observeProp.block;
                myValue.text = setLabelColor(isWeak, player.ExtProp.block.ToString());               //击晕抗性
                observeValue.text = observeProp.block.ToString();
                break;
            case 21:
                isWeak = player.ExtProp.impale < observeProp.impale;
                myValue.text = setLabelColor(isWeak, player.ExtProp.impale.ToString());               //击破抗性
                observeValue.text = observeProp.impale.ToString();
                break;
            case 22:
                isWeak = player.ExtProp.fortitude < observeProp.fortitude;
                myValue.text = setLabelColor(isWeak, player.ExtProp.fortitude.ToString());               //韧性
                observeValue.text = observeProp.fortitude.ToString();
                break;
        }
    }


    /// <summary>
    /// Wraps the text in NGUI colour tags, red when isWeak and green otherwise, with [-] ending the
    /// colour. For example, ("80", true) gives "[ff0000]80[-]". The label needs colour encoding for
    /// the tag to be read rather than shown.
    /// </summary>
    private string setLabelColor(bool isWeak, string MyProp)
    {
        if (isWeak)
        {
            return "[ff0000]" + MyProp + "[-]";
        }
        else
        {
            return "[00ff00]" + MyProp + "[-]";
        }
    }

    /// <summary>
    /// Compare-mode attack sub-grid callback: rows 0 to 4 compare propDmg[i]. Unlike the main-grid
    /// compare callback, a missing observed ExtProp stops every row. Missing labels return before
    /// the tweens are touched.
    /// </summary>
    public void OnAttrAttackCompareInitCallBack(DlgGridCell cell, int index)
    {
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player == null || player.ExtProp == null)
        {
            return;
        }

        UEHostDef.HostProp observeProp = UEObserveMan.Get().ExtProp;
        if (observeProp == null)
        {
            return;
        }

        //直接刷新左侧Value1
        UILabel observeValue = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value1");
        UILabel myValue = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value2");

        if (observeValue == null || myValue == null)
        {
            return;
        }
        UEUITools.ResetTween(observeValue.gameObject, 3, true);
        UEUITools.ResetTween(myValue.gameObject, 3, true);
        UEUITools.PlayTween(observeValue, 3, true);
        UEUITools.PlayTween(myValue, 3, true);
        // Equal element values count as not weak, so they show green.
        bool isWeak = false;
        if (observeValue != null && myValue != null)
        {
            switch (index)
            {
                case 0:
                    isWeak = player.ExtProp.propDmg[0] < observeProp.propDmg[0];
                    myValue.text = setLabelColor(isWeak, player.ExtProp.propDmg[0].ToString());
                    observeValue.text = observeProp.propDmg[0].ToString();
                    break;
                case 1:
                    isWeak = player.ExtProp.propDmg[1] < observeProp.propDmg[1];
                    myValue.text = setLabelColor(isWeak, player.ExtProp.propDmg[1].ToString());
                    observeValue.text = observeProp.propDmg[1].ToString();
                    break;
                case 2:
                    isWeak = player.ExtProp.propDmg[2] < observeProp.propDmg[2];
                    myValue.text = setLabelColor(isWeak, player.ExtProp.propDmg[2].ToString());
                    observeValue.text = observeProp.propDmg[2].ToString();
                    break;
                case 3:
                    isWeak = player.ExtProp.propDmg[3] < observeProp.propDmg[3];
                    myValue.text = setLabelColor(isWeak, player.ExtProp.propDmg[3].ToString());
                    observeValue.text = observeProp.propDmg[3].ToString();
                    break;
                case 4:
                    isWeak = player.ExtProp.propDmg[4] < observeProp.propDmg[4];
                    myValue.text = setLabelColor(isWeak, player.ExtProp.propDmg[4].ToString());
                    observeValue.text = observeProp.propDmg[4].ToString();
                    break;
            }
        }
    }

    /// <summary>
    /// Compare-mode defence sub-grid callback; the same flow as the attack one, comparing
    /// propDef[i] for rows 0 to 4.
    /// </summary>
    public void OnAttrDefenceCompareInitCallBack(DlgGridCell cell, int index)
    {
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player == null || player.ExtProp == null)
        {
            return;
        }

        UEHostDef.HostProp observeProp = UEObserveMan.Get().ExtProp;
        if (observeProp == null)
        {
            return;
        }

        //直接刷新左侧Value1
        UILabel observeValue = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value1");
        UILabel myValue = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value2");

        if (observeValue == null || myValue == null)
        {
            return;
        }
        UEUITools.ResetTween(observeValue.gameObject, 3, true);
        UEUITools.ResetTween(myValue.gameObject, 3, true);
        UEUITools.PlayTween(observeValue, 3, true);
        UEUITools.PlayTween(myValue, 3, true);
        bool isWeak = false;
        if (observeValue != null && myValue != null)
        {
            switch (index)
            {
                case 0:
                    isWeak = player.ExtProp.propDef[0] < observeProp.propDef[0];
                    myValue.text = setLabelColor(isWeak, player.ExtProp.propDef[0].ToString());
                    observeValue.text = observeProp.propDef[0].ToString();
                    break;
                case 1:
                    isWeak = player.ExtProp.propDef[1] < observeProp.propDef[1];
                    myValue.text = setLabelColor(isWeak, player.ExtProp.propDef[1].ToString());
                    observeValue.text = observeProp.propDef[1].ToString();
                    break;
                case 2:
                    isWeak = player.ExtProp.propDef[2] < observeProp.propDef[2];
                    myValue.text = setLabelColor(isWeak, player.ExtProp.propDef[2].ToString());
                    observeValue.text = observeProp.propDef[2].ToString();
                    break;
                case 3:
                    isWeak = player.ExtProp.propDef[3] < observeProp.propDef[3];
                    myValue.text = setLabelColor(isWeak, player.ExtProp.propDef[3].ToString());
                    observeValue.text = observeProp.propDef[3].ToString();
                    break;
                case 4:
                    isWeak = player.ExtProp.propDef[4] < observeProp.propDef[4];
                    myValue.text = setLabelColor(isWeak, player.ExtProp.propDef[4].ToString());
                    observeValue.text = observeProp.propDef[4].ToString();
                    break;
            }
        }
    }

    /// <summary>
    /// Compare-mode attack-percent sub-grid callback. The colour comes from comparing
    /// ExtProp.master[i]. The host text comes from UEGlobal.GetHostMatsterStr(i), and the observed
    /// text from formatting observeProp.master[i] with GetMasterOrResistString.
    /// </summary>
    public void OnAttrAttackPerCompareInitCallBack(DlgGridCell cell, int index)
    {
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player == null || player.ExtProp == null)
        {
            return;
        }

        UEHostDef.HostProp observeProp = UEObserveMan.Get().ExtProp;
        if (observeProp == null)
        {
            return;
        }

        //直接刷新左侧Value1
        UILabel observeValue = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value1");
        UILabel myValue = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value2");

        if (observeValue == null || myValue == null)
        {
            return;
        }
        UEUITools.ResetTween(observeValue.gameObject, 3, true);
        UEUITools.ResetTween(myValue.gameObject, 3, true);
        UEUITools.PlayTween(observeValue, 3, true);
        UEUITools.PlayTween(myValue, 3, true);
        bool isWeak = false;
        if (observeValue != null && myValue != null)
        {
            switch (index)
            {
                case 0:
                    // Colour and text come from different sources here, so the colour reflects
                    // master[0] even though the host string is built by the UEGlobal helper.
                    isWeak = player.ExtProp.master[0] < observeProp.master[0];
                    myValue.text = setLabelColor(isWeak, UEGlobal.GetHostMatsterStr(0));
                    observeValue.text = UEGlobal.GetMasterOrResistString(observeProp.master[0]);
                    break;
                case 1:
                    isWeak = player.ExtProp.master[1] < observeProp.master[1];
                    myValue.text = setLabelColor(isWeak, UEGlobal.GetHostMatsterStr(1));
                    observeValue.text = UEGlobal.GetMasterOrResistString(observeProp.master[1]);
                    break;
                case 2:
                    isWeak = player.ExtProp.master[2] < observeProp.master[2];
                    myValue.text = setLabelColor(isWeak, UEGlobal.GetHostMatsterStr(2));
                    observeValue.text = UEGlobal.GetMasterOrResistString(observeProp.master[2]);
                    break;
                case 3:
                    isWeak = player.ExtProp.master[3] < observeProp.master[3];
                    myValue.text = setLabelColor(isWeak, UEGlobal.GetHostMatsterStr(3));
                    observeValue.text = UEGlobal.GetMasterOrResistString(observeProp.master[3]);
                    break;
                case 4:
                    isWeak = player.ExtProp.master[4] < observeProp.master[4];
                    myValue.text = setLabelColor(isWeak, UEGlobal.GetHostMatsterStr(4));
                    observeValue.text = UEGlobal.GetMasterOrResistString(observeProp.master[4]);
                    break;
            }
        }
    }

    /// <summary>
    /// Compare-mode defence-percent sub-grid callback; it compares resist[i] for the colour, builds
    /// the host text with GetHostResistStr(i) and formats the observed resist[i] with
    /// GetMasterOrResistString.
    /// </summary>
    public void OnAttrDefencePerCompareInitCallBack(DlgGridCell cell, int index)
    {
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player == null || player.ExtProp == null)
        {
            return;
        }

        UEHostDef.HostProp observeProp = UEObserveMan.Get().ExtProp;
        if (observeProp == null)
        {
            return;
        }

        //直接刷新左侧Value1
        UILabel observeValue = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value1");
        UILabel myValue = UEMonoTools.GetComponentInChildrenByName<UILabel>(cell.gameObject, "Value2");

        if (observeValue == null || myValue == null)
        {
            return;
        }
        UEUITools.ResetTween(observeValue.gameObject, 3, true);
        UEUITools.ResetTween(myValue.gameObject, 3, true);
        UEUITools.PlayTween(observeValue, 3, true);
        UEUITools.PlayTween(myValue, 3, true);
        bool isWeak = false;
        if (observeValue != null && myValue != null)
        {
            switch (index)
            {
                case 0:
                    // As in the attack-percent callback, the colour depends on ExtProp.resist and
                    // not on the text GetHostResistStr returns.
                    isWeak = player.ExtProp.resist[0] < observeProp.resist[0];
                    myValue.text = setLabelColor(isWeak, UEGlobal.GetHostResistStr(0));
                    observeValue.text = UEGlobal.GetMasterOrResistString(observeProp.resist[0]);
                    break;
                case 1:
                    isWeak = player.ExtProp.resist[1] < observeProp.resist[1];
                    myValue.text = setLabelColor(isWeak, UEGlobal.GetHostResistStr(1));
                    observeValue.text = UEGlobal.GetMasterOrResistString(observeProp.resist[1]);
                    break;
                case 2:
                    isWeak = player.ExtProp.resist[2] < observeProp.resist[2];
                    myValue.text = setLabelColor(isWeak, UEGlobal.GetHostResistStr(2));
                    observeValue.text = UEGlobal.GetMasterOrResistString(observeProp.resist[2]);
                    break;
                case 3:
                    isWeak = player.ExtProp.resist[3] < observeProp.resist[3];
                    myValue.text = setLabelColor(isWeak, UEGlobal.GetHostResistStr(3));
                    observeValue.text = UEGlobal.GetMasterOrResistString(observeProp.resist[3]);
                    break;
                case 4:
                    isWeak = player.ExtProp.resist[4] < observeProp.resist[4];
                    myValue.text = setLabelColor(isWeak, UEGlobal.GetHostResistStr(4));
                    observeValue.text = UEGlobal.GetMasterOrResistString(observeProp.resist[4]);
                    break;
            }
        }
    }
}
