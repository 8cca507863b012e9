/*
 * Rebuilds the list of auto-match dungeons on every show and keeps the checked dungeon ids in
 * mChecked. Cell taps go through Toggle, which also updates UEDungeon's saved preferences. Start
 * queues the checked dungeons on UEDungeon, saves the choice, starts matching and closes the
 * panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One-key auto-match: the dungeons of the auto-match table open to the host's level, each
/// checked or not (the saved choice, else the row's default level band); start signs up for the
/// checked ones one after another (UEDungeon.AutoMatchDungeon) and saves the choice.
/// </summary>
public class DlgOneKeyAutoMatch : DlgPanel
{
    public DlgScrollView _dungeonList;
    public DlgButton _startBtn;

    private List<UIDataAutoMatch> mRows = new List<UIDataAutoMatch>();
    /// <summary>
    /// Ids of the checked dungeons; start queues them in this order.
    /// </summary>
    private List<uint> mChecked = new List<uint>();

    public override void OnInit()
    {
        base.OnInit();
        if (_startBtn != null)
        {
            _startBtn.SetOnClickCallback(OnStartClick);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        UEDungeon dungeon = UEGlobal.GetDungeon();
        int level = UEGlobal.GetHostPlayerLevel();
        List<UIDataAutoMatch> all = UEGlobal.GetUIDataMan().GetDataList<UIDataAutoMatch>(UIDataType.OneKeyAutoMatch);
        // The lists are rebuilt on every show, so the checks come from the saved preferences and
        // not from the last visit.
        mRows = new List<UIDataAutoMatch>();
        mChecked = new List<uint>();
        // With no table or no UEDungeon the loop runs zero times and the list shows empty.
        for (int i = 0; all != null && dungeon != null && i < all.Count; i++)
        {
            UIDataAutoMatch row = all[i];
            // A ShowMaxLv of zero or below means there is no upper bound. With ShowMinLv 30 and
            // ShowMaxLv 0, a level 45 host sees the row and a level 25 host does not.
            if (level < row.ShowMinLv || (row.ShowMaxLv > 0 && level > row.ShowMaxLv))
            {
                continue;
            }
            mRows.Add(row);
            bool byDefault = level >= row.DefaultCheckMinLv && (row.DefaultCheckMaxLv <= 0 || level <= row.DefaultCheckMaxLv);
            // A saved selection checks the row at any level. Otherwise the default band checks it
            // unless its id is in the delete preference: a level 50 host with DefaultCheckMinLv 40
            // and DefaultCheckMaxLv 0 gets it checked.
            if (dungeon.GetAutoMatchSelectPref().Contains(row.DungeonId)
                || (byDefault && !dungeon.GetAutoMatchDeletePref().Contains(row.DungeonId)))
            {
                mChecked.Add(row.DungeonId);
            }
        }
        if (_dungeonList != null)
        {
            _dungeonList.Init(mRows.Count, OnCreateCell, OnSelectCell);
            _dungeonList.UpdateView();
        }
    }

    private void OnCreateCell(DlgGridCell cell, int index)
    {
        if (index >= 0 && index < mRows.Count)
        {
            cell.Selected = mChecked.Contains(mRows[index].DungeonId);
            UILabel label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
            if (label != null)
            {
                label.text = mRows[index].DungeonName;
            }
        }
    }

    /// <summary>A row checks or unchecks its dungeon.</summary>
    public void Toggle(int index)
    {
        UEDungeon dungeon = UEGlobal.GetDungeon();
        if (dungeon == null || index < 0 || index >= mRows.Count)
        {
            return;
        }
        uint id = mRows[index].DungeonId;
        // Remove returns false when the id was not checked, so this one call both tests and
        // unchecks.
        if (mChecked.Remove(id))
        {
            dungeon.ReduceAutoDeletePref(id);
        }
        else
        {
            mChecked.Add(id);
            dungeon.AddAutoMatchSelectPref(id);
        }
    }

    private void OnSelectCell(DlgGridCell cell, int index)
    {
        Toggle(index);
    }

    private void OnStartClick()
    {
        UEDungeon dungeon = UEGlobal.GetDungeon();
        if (dungeon == null)
        {
            return;
        }
        for (int i = 0; i < mChecked.Count; i++)
        {
            DYNAMIC_INSTANCE_CONFIG config = UEDataUtil.GetDungeonConfig(mChecked[i]);
            // A dungeon with no config is still queued, with type ERROR.
            dungeon.AddAutoMatchDungeon(mChecked[i], config != null ? (UEDungeon.DUNGEON_TYPE)config.type : UEDungeon.DUNGEON_TYPE.ERROR);
        }
        dungeon.SetAutoMatchPref();
        dungeon.AutoMatchDungeon();
        Close();
    }
}
