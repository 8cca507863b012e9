/*
 * Lists every adventure record for one difficulty tab in a folding scroll view. OnInit loads the
 * records and restores the saved tab index. The tab selection callback sets curRank and rebuilds
 * the scroll view, jumping to the first record whose task for that rank is not complete. Each cell
 * receives its record, the rank and UpdateAdventure, which sends the claim notify. RefreshTaskCell
 * and FocusOnTask let outside code redraw cells or jump to a task, and OnClose saves the last tab
 * index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgAdventureLevel : DlgPanel
{

    public DlgFoldingScrollView _scrollView;
    public DlgSimpleTabView     _tabView;
    public DlgButton HelpBtn;

    /// <summary>
    /// Values equal tab indices: SelectCellBack casts the index into this enum and GetTab casts it
    /// back.
    /// </summary>
    public enum AdventureStarRank
    {
        Normal = 0,
        Gold   = 1,
    }

    private List<UIDataAdventure> _adventureData = new List<UIDataAdventure>();

    private AdventureStarRank curRank;
    private int mShowTabIndex;

    public override void OnInit()
    {
        base.OnInit();

        // The record list must be loaded before the tab view is initialised, because selecting a
        // tab builds the scroll view from it.
        _adventureData = UIDataUtil.GetLstAdventure();
        if (UEGlobal.GetConfig() != null)
        {
            this.mShowTabIndex = UEGlobal.GetConfig().GetDlgIndexSetting(UEConfig.DlgSelectIndexEnum.CURINDEX_DLGADVENTURELEVEL);
        }

        _tabView.Init(SelectCellBack);
        _tabView.UpdateView(this.mShowTabIndex);

        if (HelpBtn != null)
        {
            HelpBtn.SetOnClickCallback(HelpBtnHandler);
        }
    }

    private void SelectCellBack(DlgGridCell cell, int index)
    {
        // The cast assumes tab index 0 or 1.
        curRank = (AdventureStarRank)index;

        RefreshUI(true);

        //保存选择过的index
        mShowTabIndex = index;
    }

    public AdventureStarRank GetCurRank()
    {
		return curRank;
    }

    /// <summary>
    /// 刷新Scroll控件
    /// </summary>
    private void RefreshUI(bool isInit = false)
    {
        if (_adventureData == null) return;

        _scrollView.Init(_adventureData.Count, OnCreateScrollCell);

        // Stays -1 when isInit is false or every task for the rank is complete.
        int retToPos = -1;
        if (isInit)                                               //第一次进来选择跳转对应成就位置
        {
            UEHostTask hostTask = UEGlobal.GetHostTaskMan();
            if (hostTask != null && _adventureData != null)
            {
                for (int i = 0; i < _adventureData.Count; i++)
                {
                    uint taskId = (uint)(curRank == AdventureStarRank.Normal ? _adventureData[i].simple_id : _adventureData[i].hard_id);
                    
                    // With records 0 and 1 complete and record 2 not, retToPos becomes 2.
                    if (!hostTask.IsTaskComplete(taskId, 1))
                    {
                        retToPos = i;

                        break;
                    }
                }
            }
        }

        _scrollView.UpdateView(retToPos);
    }

    public void OnCreateScrollCell(DlgGridCell item, int index)
    {
        if (_adventureData == null) return;

        DlgAdventureCell cell = item.GetComponent<DlgAdventureCell>();

        if (cell != null)
        {
            // The index passed here also sets the row's star count.
            cell.Init(index, _adventureData[index], UpdateAdventure, curRank);
        }
    }

    private void UpdateAdventure(uint taskID)
    {
        // Only the task id varies; the leading argument is passed as given.
        UEC2SCmd.UEGSC2STaskNotify(1, taskID);
    }

    /// <summary>
    /// 刷新对应成就的状态
    /// </summary>
	public void RefreshTaskCell(uint taskID,bool getAward = false)
    {
        if (_adventureData == null) return;

        //刷新scrollview中播放动画的cell
        for (int i = 0;i < _adventureData.Count; i++)
        {
            // Cells without a live grid cell are skipped.
            DlgGridCell gridCell = _scrollView.GetCell(i);
            if (gridCell == null)
                continue;

            DlgAdventureCell cell = gridCell as DlgAdventureCell;
            if (cell == null)
                continue;

            // Every live cell is redrawn; only the cell holding taskID plays the effect, and only
            // when getAward is true.
            cell.RefreshData();
            if(_adventureData[i].simple_id == taskID || _adventureData[i].hard_id == taskID)
            {
                if(getAward)
                {
                    cell.PlayFinishTween(taskID);
                }
             }
		}
	}

    /// <summary>
    /// 聚焦不同分类对应不同成就
    /// </summary>
    public void FocusOnTask(uint taskID)
    {
        if (_adventureData == null) return;

        for (int i = 0;i < _adventureData.Count; i++)
        {
            // Records are checked in list order and simple_id before hard_id, so the first match
            // wins and picks tab 0 or tab 1.
            if (_adventureData[i].simple_id == taskID)
            {
                if (_tabView != null)
                {
                    _tabView.SelectCell(0, true);
                }

                if (_scrollView != null)
                {
                    _scrollView.UpdateView(i);
                }

                return;
            }

            if (_adventureData[i].hard_id == taskID)
            {
                if (_tabView != null)
                {
                    _tabView.SelectCell(1, true);
                }

                if (_scrollView != null)
                {
                    _scrollView.UpdateView(i);
                }

                return;
            }

        }
    }

    public override void OperateCall(string str)
    {
        base.OperateCall(str);

        // int.Parse throws on non-numeric text; indices outside the tab range are ignored.
        var parseInt = int.Parse(str);

        if (parseInt >= 0 && parseInt < _tabView.GetCellCount())
        {
            _tabView.SelectCell(parseInt, true);
            _tabView.UpdateView(parseInt);
        }
    }

    private void HelpBtnHandler()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgAdventureHelp>(false);
    }

    public DlgGridCell GetTab(AdventureStarRank tab)
    {
        if (_tabView != null)
        {
            return _tabView.GetCell((int)tab);
        }

        return null;
    }

    public override void OnClose()
    {
        base.OnClose();

        if (UEGlobal.GetConfig() != null)
        {
            // The stored index is read back by the next OnInit.
            UEGlobal.GetConfig().SaveDlgIndexSetting(UEConfig.DlgSelectIndexEnum.CURINDEX_DLGADVENTURELEVEL, mShowTabIndex);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        _adventureData  = null;
    }
}
