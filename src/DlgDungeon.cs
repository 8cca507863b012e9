/*
 * Shows a tabbed list of dungeons. On init it reads nested dungeon lists from the global dungeon
 * data, one inner list per tab, and names each tab from the matching sheet of the dungeon
 * spreadsheet. It also reads a saved tab index from config, which is written back on close.
 * Selecting a tab rebuilds the dungeon scroll view from that tab's list and scrolls toward the
 * player's highest unlocked entries. Every tick it refreshes the vital label and hides the scroll
 * button near the end of the tab strip. FocusOn, OperateCall and the id lookups let other code
 * switch tabs and select dungeon cells by id.
 */
using UnityEngine;
using System;

using System.Collections.Generic;



public class DlgDungeon : DlgPanel
{
    /// <summary>
    /// NORMAL through INFERNO make GetDungeonButton return tab cells 0 to 3. SINGLE, MULTI and
    /// SWEEP make it return buttons on a dungeon cell.
    /// </summary>
    public enum BUTTON_TYPE_FOR_HELPHINT
    {
        INVALID = 0,
        SINGLE = 1,//单人本
        MULTI,//多人本
        SWEEP,//讨伐
        NORMAL,
        HARD,
        HELL,
        INFERNO,
    }
    public DlgFoldingScrollView _scrollView;
    public DlgScrollView _scrollViewTab;
    public UILabel _vitalLabel;
    public DlgButton VitalBtn;
    public DlgButton HelpBtn;
    public DlgButton ScrolBtn;
    /// <summary>
    /// The outer index is the tab index and each inner list holds that tab's dungeon rows. It is
    /// set in OnInit and dropped in OnDestroy.
    /// </summary>
    private List<List<UIDataDungeon>> mLstsDungeon = null;
    /// <summary>
    /// Loaded from config in OnInit, set on every tab selection, and saved in OnClose.
    /// </summary>
    private int mShowTabIndex=0;
    private string[] tabNames;
    /// <summary>
    /// The amount passed to ScrollByDelta on each keep-press tick of ScrolBtn. Negative values
    /// disable scrolling.
    /// </summary>
    public float scrolSpeed = 0.2f;
    /// <summary>
    /// The tab-view scroll progress at or above which Tick hides ScrolBtn. With 0.98, a progress of
    /// 0.99 hides it.
    /// </summary>
    public float scrolHidehideLimit = 0.98f;
    public override void OnInit()
    {
        base.OnInit();
        // With no dungeon data, none of the views or button callbacks are set up.
        if (null == UEGlobal.GetDungeon())
            return;
        mLstsDungeon = UEGlobal.GetDungeon().LstsDungeon;

        // Sheet i of the dungeon spreadsheet names tab i, so sheet order must match list order.
        tabNames = new string[mLstsDungeon.Count];
        for (int i = 0; i < tabNames.Length; i++)
        {
            tabNames[i] = UEGlobal.GetUIDataMan().GetExcel(UIDataType.Dungeon).GetSheetName(i);
        }
        if (UEGlobal.GetConfig() != null)
        {
            mShowTabIndex = UEGlobal.GetConfig().GetDlgIndexSetting(UEConfig.DlgSelectIndexEnum.CURINDEX_DLGDUNGEON);
        }
        // tabNames is non-null here, so this only stops when there are no dungeon lists, which
        // leaves the tab view uninitialised.
        if (tabNames == null || tabNames.Length <= 0)
            return;
        
        _scrollViewTab.Init(tabNames.Length, OnCreateTabCell, OnSelectTabCell);
        _scrollViewTab.UpdateView(mShowTabIndex);
        
        if (null != _vitalLabel && null != UEGlobal.GetHostTreasure())
        {
            _vitalLabel.text = UEGlobal.GetHostTreasure().GetVitalStr();
        }
        if (null != VitalBtn)
        {
            VitalBtn.SetOnClickCallback(OnVitalHandler);
        }
        if (null != HelpBtn)
        {
            HelpBtn.SetOnClickCallback(HelpBtnHandler);
        }
        
        if (null !=ScrolBtn)
        {
            ScrolBtn.Show(true);
            ScrolBtn.SetKeepPressTickCallback(OnKeepPressScrolBtnCallBack);
        }
    }

    /// <summary>
    /// Finds the first dungeon whose level_req exceeds the host level and steps back from it. The
    /// result is then reduced by one more whenever it is positive. Example: with levels 10, 20, 30,
    /// 40 and host level 25, the first locked entry is i=2, giving 1 and then 0. With all four
    /// unlocked it starts at 4 and ends at 3.
    /// </summary>
    private int GetDefaultIndex()
    {
        int curIndex = 0;
        if (_scrollViewTab != null && mLstsDungeon != null)
        {
            List<UIDataDungeon> tLstDungeon = mLstsDungeon[_scrollViewTab.CurSelectlIndex];
            curIndex = tLstDungeon.Count;
            for (int i = 0; i < tLstDungeon.Count; i++)
            {
                if (tLstDungeon[i].level_req > UEGlobal.GetHostPlayerLevel())
                {
                    if (i > 0)
                    {
                        curIndex = i-1;
                    }
                    else
                    {
                        curIndex = 0;
                    }
                    break;
                }
            }
        }
        if(curIndex>0)
        {
            curIndex=curIndex-1;
        }
        return curIndex;
    }

    public override void OnShow()
    {
        base.OnShow();
        //开始检查该页面的队伍注册消息
        CheckRegisterFlag();
        List<DlgGridCell> cells = _scrollView.GetCellList();
        if (null != cells)
        {
            for (int i = 0; i < cells.Count; i++)
            {
                DlgDungeonCell cell = cells[i] as DlgDungeonCell;
                if (null != cell)
                {
                    cell.RefreshTeamRegisterInfo();
                }
            }
        }
    }

    protected override void Tick()
    {
        base.Tick();
        // Refreshed every frame, so vital changes show while the dialog is open.
        if (null != _vitalLabel && null != UEGlobal.GetHostTreasure())
        {
            _vitalLabel.text = UEGlobal.GetHostTreasure().GetVitalStr();
        }

        if (null != _scrollViewTab && null != ScrolBtn)
        {
            if (_scrollViewTab.GetProgress() >= scrolHidehideLimit)
            {
                ScrolBtn.Show(false);
            }
            else
            {
                ScrolBtn.Show(true);
            }
        }
    }
    /// <summary>
    /// Selects the tab with notification, then searches whichever tab is current for a row whose id
    /// equals instanceTID cast to int. Only the first match is selected.
    /// </summary>
    public void FocusOn(int tabIndex, uint instanceTID)
    {
        _scrollViewTab.SelectCell(tabIndex, true);
        for (int i = 0; i < mLstsDungeon[_scrollViewTab.CurSelectlIndex].Count; i++ )
        {
            UIDataDungeon d = mLstsDungeon[_scrollViewTab.CurSelectlIndex][i];
            if (null != d)
            {
                if (d.id == (int)instanceTID)
                {
                    _scrollView.SelectCell(i, true);
                    return;
                }
            }
        }
    }


    public void OnCreateTabCell(DlgGridCell item, int index)
    {
        DlgTabCell cell = item as DlgTabCell;
        // An index outside tabNames leaves the label unchanged.
        if (null != cell && null != cell._name && null != tabNames && tabNames.Length > index && index >= 0)
        {
            cell._name.text = tabNames[index];
        }
    }

    /// <summary>
    /// The cell list is rebuilt from the current tab index, not from the index argument. Init must
    /// come before UpdateView and ScrollToCell so the default index applies to the new cells.
    /// </summary>
    public void OnSelectTabCell(DlgGridCell item, int index)
    {
        _scrollView.Init(mLstsDungeon[_scrollViewTab.CurSelectlIndex].Count, OnCreateScrollCell, null);
        _scrollView.UpdateView();
        _scrollView.ScrollToCell(GetDefaultIndex(), false);
        mShowTabIndex = index;
    }

    public void OnCreateScrollCell(DlgGridCell item, int index)
    {
        DlgDungeonCell cell = item.GetComponent<DlgDungeonCell>();
        if (null != cell)
        {
            // Binds the row at the same index in the current tab's list, so the scroll view's cell
            // count must come from that list.
            cell.Init(index, mLstsDungeon[_scrollViewTab.CurSelectlIndex][index]);
        }
    }

    /// <summary>
    /// For each tab cell, component slot 0 is a status marker. It is shown when any dungeon in the
    /// same-index list has its mp_id registered on the team-instance platform, and hidden
    /// otherwise.
    /// </summary>
    public void CheckRegisterFlag()
    {
        List<DlgGridCell> tabCellLst = _scrollViewTab.GetCellList();
        bool bFlagState = false;
        for (int i = 0; i < tabCellLst.Count; i++)
        {
            Transform status = tabCellLst[i].GetCellComponent<Transform>(0);
            if( status==null )
                continue;
            // Reset per tab so one tab's registration does not carry into the next.
            bFlagState = false;
            for(int t =0; t< mLstsDungeon[i].Count;t++)
            {
                UIDataDungeon dung = mLstsDungeon[i][t];
                if (dung != null && null != UEGlobal.GetTeamDungeonMan())
                {
                    if (UEGlobal.GetTeamDungeonMan().IsRegisteDungeon(dung.mp_id, UETeamPlatformBaseMan.ClientPlatformType.TEAM_INSTANCE))
                    {
                        //已经注册了某个副本,显示状态
                        bFlagState = true;
                        break;
                    }
                }
            }
            if (bFlagState)
            {
                status.gameObject.SetActive(true);
            }
            else
            {
                status.gameObject.SetActive(false);
            }
        }
    }   

    public DlgDungeonCell GetCurrentSelectCell()
    {
        DlgDungeonCell cell = null;
        // Returns null when no cell exists at the selected index.
        DlgGridCell dungeonCelll = _scrollView.GetCell(_scrollView.CurSelectlIndex);
        if (null != dungeonCelll)
        {
            cell = dungeonCelll.GetComponent<DlgDungeonCell>();
        }
        return cell;
    }


    /// <summary>
    /// Only searches the currently selected tab, matching on either mp_id or sp_id. The first match
    /// decides the result, and it returns null if that row's cell is not created.
    /// </summary>
    public DlgDungeonCell GetDungeonCell(uint mapId)
    {
        if (null != _scrollViewTab && null != mLstsDungeon && null != _scrollView && _scrollViewTab.CurSelectlIndex < mLstsDungeon.Count)
        {
            List<UIDataDungeon> lst = mLstsDungeon[_scrollViewTab.CurSelectlIndex];
            for (int i = 0; i < lst.Count; i++)
            {
                if (lst[i].mp_id == mapId || lst[i].sp_id == mapId)
                {
                    DlgGridCell cell = _scrollView.GetCell(i);
                    if (null != cell)
					{
						DlgDungeonCell dungeonCell = cell.GetComponent<DlgDungeonCell>();
						return dungeonCell;
					}
					return null;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Expects "tab#instanceId#flag". Each part is handled independently and skipped when empty or
    /// unparsable. Example: "2#1005#1" selects and scrolls to tab 2, selects dungeon 1005, then
    /// shows the operate flag on the selected cell. An instanceId of 0 is ignored.
    /// </summary>
    public override void OperateCall(string str)
    {
        base.OperateCall(str);
        string[] strArrays = str.Split('#');
        if (strArrays.Length > 0 && !string.IsNullOrEmpty(strArrays[0]))
        {
            int tabIndex;
            if (int.TryParse(strArrays[0], out tabIndex))
            {
                if (null != _scrollViewTab)
                {
                    _scrollViewTab.SelectAndScrollToCell(tabIndex, false, true);
                }
            }

            uint instanceID;
            if (strArrays.Length > 1 && !string.IsNullOrEmpty(strArrays[1]) && uint.TryParse(strArrays[1],out instanceID) && instanceID > 0)
            {
                SelectDungeonCell(instanceID);
            }

            if (strArrays.Length > 2 && !string.IsNullOrEmpty(strArrays[2]))
            {
                int isForceShowOperate = 0;
                if (int.TryParse(strArrays[2], out isForceShowOperate) && isForceShowOperate == 1)
                {
                    DlgDungeonCell _selectCell = _scrollView.GetSelectedCell() as DlgDungeonCell;
                    if (null != _selectCell)
                    {
                        _selectCell.ShowOperateFlag();
                    }
                }
            }
        }
    }

    public void ScrollToDungeonCell(uint instanceID)
    {
        // GetCellIndex may switch the selected tab, so the returned row index refers to the tab it
        // just selected.
        int scrollID = GetCellIndex(instanceID);
        if (scrollID >= 0 && null != _scrollView)
        {
            _scrollView.ScrollToCell(scrollID, false);
        }
    }

    public void SelectDungeonCell(uint instanceID)
    {
        int selcteID = GetCellIndex(instanceID);
        if (selcteID >= 0 && null != _scrollView)
        {
            _scrollView.SelectCell(selcteID, true);
        }
    }

    /// <summary>
    /// Scans every tab for a row whose sp_id or mp_id equals the id. On a match it selects that tab
    /// with notification before returning the row index within it, so calling it has the side
    /// effect of changing tabs. Returns -1 when nothing matches.
    /// </summary>
    private int GetCellIndex(uint instanceID)
    {
        for (int i = 0; i < mLstsDungeon.Count; i++)
        {
            if (mLstsDungeon[i] != null)
            {
                for (int m = 0; m < mLstsDungeon[i].Count; m++)
                {
                    if (mLstsDungeon[i][m] != null)
                    {
                        if (mLstsDungeon[i][m].sp_id == (long)instanceID || mLstsDungeon[i][m].mp_id == (long)instanceID)
                        {
                            if (null != _scrollViewTab)
                            {
                                _scrollViewTab.SelectCell(i,true);
                            }
                            if (null != _scrollView)
                            {
                                return m;
                            }
                        }
                    }
                }
            }
        }
        return -1;
    }
    public override DlgCellBase GetCellByID(uint instanceID)
    {
        // The lookup may switch tabs before the cell is fetched, so the cell comes from the tab
        // that holds the dungeon.
        int index = GetCellIndex(instanceID);
        if (index >= 0 && null != _scrollView)
        {
            DlgGridCell cell = _scrollView.GetCell(index);
            if (null != cell)
            {
                return cell.GetComponent<DlgCellBase>();
            }
        }
        return null;
    }
    private void OnVitalHandler()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgStrengthPoint>(false);
    }

    private void HelpBtnHandler()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgDungeonHelp>(false);
    }
    /// <summary>
    /// Resolves a help-hint target for a dungeon and button type. The dungeon must be found in the
    /// current tab even for the tab-button types, or an error is logged and null returned.
    /// </summary>
    public Transform GetDungeonButton(uint dungeon, int Buttontype)
    {
        DlgDungeonCell DC = GetDungeonCell(dungeon);
        if (null == DC)
        {
            BelraVex.UELogMan.LogError("helphint error: dungeon:"+ dungeon +"Buttontype:"+Buttontype,  BelraVex.LoggerFile.LF_DEFAULT);
            return null;
        }
        switch (Buttontype)
        {
            case (int)BUTTON_TYPE_FOR_HELPHINT.NORMAL:
               if (null != _scrollViewTab.GetCell(0))
                    return _scrollViewTab.GetCell(0).transform;
                break;
            case (int)BUTTON_TYPE_FOR_HELPHINT.HARD:
                if (null != _scrollViewTab.GetCell(1))
                    return _scrollViewTab.GetCell(1).transform;
                break;
            case (int)BUTTON_TYPE_FOR_HELPHINT.HELL:
                if (null != _scrollViewTab.GetCell(2))
                    return _scrollViewTab.GetCell(2).transform;
                break;
            case (int)BUTTON_TYPE_FOR_HELPHINT.INFERNO:
                if (null != _scrollViewTab.GetCell(3))
                    return _scrollViewTab.GetCell(3).transform;
                break;
            case (int)BUTTON_TYPE_FOR_HELPHINT.SINGLE:
                // SINGLE prefers the normal enter button and falls back to the hell one if the
                // normal one is hidden.
                if (null != DC)
                {
                    if (null != DC.NormalEnterBtn && DC.NormalEnterBtn.IsShow())
                        return DC.NormalEnterBtn.transform;
                    else if (null != DC.HellEnterBtn && DC.HellEnterBtn.IsShow())
                        return DC.HellEnterBtn.transform;
                }
                break;
            // Same preference order as SINGLE, but for the team enter buttons.
            case (int)BUTTON_TYPE_FOR_HELPHINT.MULTI:
                if (null != DC)
                {
                    if (null != DC.NormalTeamEnterBtn && DC.NormalTeamEnterBtn.IsShow())
                        return DC.NormalTeamEnterBtn.transform;
                    else if (null != DC.HellTeamEnterBtn && DC.HellTeamEnterBtn.IsShow())
                        return DC.HellTeamEnterBtn.transform;
                }
                break;
            case (int)BUTTON_TYPE_FOR_HELPHINT.SWEEP:
                if (null != DC && null != DC.NormalWipeoutBtn && DC.NormalWipeoutBtn.IsShow())
                {
                    return DC.NormalWipeoutBtn.transform;
                }
                break;
            default:
                break;
        }


        // Reached when the type is unknown or the chosen button is missing or hidden.
        BelraVex.UELogMan.LogError("helphint error: dungeon:" + dungeon + "Buttontype:" + Buttontype, BelraVex.LoggerFile.LF_DEFAULT);
        return null;
    }

    /// <summary>
    /// Runs repeatedly while ScrolBtn is held, moving the tab view by a fixed negative delta each
    /// time.
    /// </summary>
    private void OnKeepPressScrolBtnCallBack()
    {
        if (null != _scrollViewTab && scrolSpeed >= 0)
        {
            _scrollViewTab.ScrollByDelta(-scrolSpeed);
        }
    }
    public override void OnClose()
    {
        base.OnClose();
        if (UEGlobal.GetConfig() != null)
        {
            // Persists the last selected tab so the next OnInit reopens on it.
            UEGlobal.GetConfig().SaveDlgIndexSetting(UEConfig.DlgSelectIndexEnum.CURINDEX_DLGDUNGEON,mShowTabIndex);
        }
    }
    
    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Releases the reference to the dungeon lists. Any later callback that indexes them would
        // fail.
        mLstsDungeon = null;
    }

}
