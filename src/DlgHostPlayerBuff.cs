/*
 * Shows the host player's displayable buffs in one of two modes: a compact grid where buffs and
 * debuffs take separate halves, or, after a cell is tapped, a scrolling tip list that closes
 * itself after a time. RefreshBuffUI copies entries from LstBuffInfo that pass CanBuffDisplay into
 * _bufflist. SetBuff hides both containers, then fills whichever view _IsShowTip selects.
 * SetShowTip switches modes and records the start time, and Tick closes the tip once elapsed real
 * time exceeds the counter period. The cell-creation callbacks call SetBuff, so cells created
 * after the data arrived still get filled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class DlgHostPlayerBuff : DlgChild
{
    /// <summary>
    /// Both views hold 10 cells; in grid mode cells 0-4 are for buffs and cells 5-9 for debuffs.
    /// </summary>
    public const int MAX_BUFF_COUNT = 10;
    public const int HALF_BUFF_COUNT = 5;

    public GameObject BuffContainer;
    public GameObject TipContainer;

    public DlgGridView BuffGridView;
    public DlgScrollView BuffTipScroll;

    private bool _IsShowTip;
    private UECounter _TipCounter;

    private List<BuffInfo> _bufflist = new List<BuffInfo>();

    private float _TipShowTime;

    public bool isEmpty()
    {
        // Reports empty only when both containers are missing or inactive.
        if (BuffContainer == null || !BuffContainer.active)
        {
            if (TipContainer == null || !TipContainer.active)
            {
                return true;
            }
        }

        return false;
    }

    public override void OnInit()
    {
        base.OnInit();

        BuffGridView.Init(MAX_BUFF_COUNT, OnBuffCellCreate, OnBuffCellSelect);
        BuffGridView.UpdateView();
        BuffTipScroll.Init(MAX_BUFF_COUNT, OnScrollCellCreate, null);
        BuffTipScroll.UpdateView();

        RefreshBuffUI();
    }

    protected override void Tick()
    {
        base.Tick();
        if (!_IsShowTip)
        {
            return;
        }
        // Only the counter's period is used here; elapsed time comes from the stored start time,
        // not from ticking the counter.
        if (_TipCounter != null && BelraVex.BelraVexRoot.RealTime.RealTime - _TipShowTime > _TipCounter.period)
        {
            SetShowTip(false);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
    }
    

    public void RefreshBuffUI()
    {
        if (UEGlobal.GetHostPlayer() == null || UEGlobal.GetHostPlayer().LstBuffInfo == null)
        {
            return;
        }

        // The list is rebuilt from scratch on each refresh, keeping source order and skipping null
        // entries.
        _bufflist.Clear();
        
        BuffInfo buff;
        for (int i = 0; i < UEGlobal.GetHostPlayer().LstBuffInfo.Count; ++i)
        {
            buff = UEGlobal.GetHostPlayer().LstBuffInfo[i];
            if (buff == null)
            {
                continue;
            }

            if (buff.CanBuffDisplay() == true)
            {
                _bufflist.Add(buff);
            }
        }

        SetBuff();
    }

    /// <summary>
    /// Replaces _bufflist with the buffs that have no level-show entry and an icon_id other than 1;
    /// if the config is missing, nothing is kept.
    /// </summary>
    protected void GetShowBuff(List<BuffInfo> bufflist)
    {
        _bufflist.Clear();
        if (bufflist == null)
        {
            return;
        }
        UEBuffLevelShowConfig cfg = UEGlobal.GetXmlConfigMan().GetConfig<UEBuffLevelShowConfig>(UEXmlConfigMan.ConfigType.BuffLevelShow);
        for (int i = 0; i < bufflist.Count; ++i)
        {
            if (cfg != null)
            {
                BuffLevelShowInfo showinfo = cfg.GetBuffLevelShowInfo(bufflist[i].id);
                if (showinfo == null && bufflist[i].icon_id != 1)
                {
                    _bufflist.Add(bufflist[i]);
                }
                else
                {
                    continue;
                }
            }
        }
    }

    protected void SetBuff()
    {
        ClearInfo();

        if (_IsShowTip)
        {
            SetTipBuffInfo();
        }
        else
        {
            SetNormalBuffInfo();
        }
    }

    protected void SetNormalBuffInfo()
    {
        List<BuffInfo> buffs = new List<BuffInfo>();
        List<BuffInfo> debuffs = new List<BuffInfo>();

        // Anything whose type is not DEBUFF counts as a buff.
        for (int i = 0; i < _bufflist.Count; i++)
        {
            if (_bufflist[i].BuffType == BuffInfo.BUFF_TYPE.DEBUFF)
            {
                debuffs.Add(_bufflist[i]);
            }
            else
            {
                buffs.Add(_bufflist[i]);
            }
        }

        // ClearInfo has already hidden the container, so it is shown again only when there is
        // something to display.
        if (_bufflist.Count > 0)
        {
            BuffContainer.SetActive(true);
        }

        BuffInfo info = null;
        int debufIndex = 0;

        for (int i = 0; i < MAX_BUFF_COUNT; ++i)
        {
            if (i < HALF_BUFF_COUNT)
            {
                // Buffs beyond the fifth are not shown; for example, 7 buffs fill cells 0-4 and
                // the last two are dropped.
                info = i < buffs.Count ? buffs[i] : null;

                UpdateBuffInfo(info, i);
            }
            else
            {
                debufIndex = i - HALF_BUFF_COUNT;
                info = debufIndex < debuffs.Count ? debuffs[debufIndex] : null;

                // With no buffs, debuffs move into cells 0-4 and cells 5-9 are cleared; for
                // example, 2 debuffs land in cells 0 and 1.
                if ((buffs.Count == 0))
                {
                    UpdateBuffInfo(info, debufIndex);
                    UpdateBuffInfo(null, i);
                }
                else
                {
                    UpdateBuffInfo(info, i);
                }
            }
        }
    }

    protected void SetTipBuffInfo()
    {
        // An empty list in tip mode falls back to grid mode; ResetType calls SetBuff again with
        // _IsShowTip false, so the recursion stops there.
        if (_bufflist.Count == 0)
        {
            ResetType(false);
            return;
        }

        // At most 10 entries are shown, and leftover cells are cleared with null.
        for (int i = 0; i < MAX_BUFF_COUNT; ++i)
        {
            if (i < _bufflist.Count)
            {
                UpdateTipBuffInfo(_bufflist[i], i);
            }
            else
            {
                UpdateTipBuffInfo(null, i);
            }
        }

        TipContainer.SetActive(true);
    }

    public void ClearInfo()
    {
        if (TipContainer != null)
        {
            TipContainer.SetActive(false);
        }
        if (BuffContainer != null)
        {
            BuffContainer.SetActive(false);
        }
    }

    protected void ResetType(bool showtip)
    {
        _IsShowTip = showtip;
        SetBuff();
    }

    protected void UpdateBuffInfo(BuffInfo info, int index)
    {
        // A missing cell, or one that is not a DlgBuffCell, is skipped silently.
        DlgBuffCell cell = BuffGridView.GetCell(index) as DlgBuffCell;
        if (null == cell)
            return;

        cell.SetInfo(info);
    }

    protected void UpdateTipBuffInfo(BuffInfo info, int index)
    {
        DlgBuffScrollCell cell = BuffTipScroll.GetCell(index) as DlgBuffScrollCell;
        if (null == cell)
            return;

        cell.SetInfo(info);
    }

    public void SetShowTip(bool show)
    {
        if (show)
        {
            _IsShowTip = true;
            // Each open creates a new counter and restarts the timer, so tapping again while the
            // tip is open extends it.
            _TipCounter = new UECounter();
            _TipCounter.period = 10;
            _TipShowTime = BelraVex.BelraVexRoot.RealTime.RealTime;
            _TipCounter.Reset(true);
        }
        else
        {
            _IsShowTip = false;
            _TipCounter = null;
            _TipShowTime = 0;
        }
        
        // ResetType rebuilds the view for the new mode before the scroll is reset to the top.
        ResetType(_IsShowTip);
        if (null != BuffTipScroll)
        {
            BuffTipScroll.ScrollToTop();
        }
 
    }

    public override void Close()
    {
        base.Close();
        // After Close both containers are hidden and the list is empty until RefreshBuffUI runs
        // again.
        ClearInfo();
        _bufflist.Clear();
    }

    public void OnClickButtons(GameObject button)
    {
    }

    private void OnBuffCellCreate(DlgGridCell cell, int index)
    {
        SetBuff();
    }

    private void OnBuffCellSelect(DlgGridCell cell, int index)
    {
        SetShowTip(true);
    }

    private void OnDeBuffCellSelect(DlgGridCell cell, int index)
    {
        SetShowTip(true);
    }

    private void OnScrollCellCreate(DlgGridCell cell, int index)
    {
        SetBuff();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        _bufflist = null;
    }

    public delegate void BackButtonDelegate(bool back);
}
