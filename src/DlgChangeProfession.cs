/*
 * Lists the professions the host player can switch to. OnInit first empties the scroll view, then
 * loads the full list and arms a 500 ms counter. Refresh then drops the host's current profession
 * from the list and rebuilds the view. Tick adds up frame time and asks every cell to refresh once
 * per period. Selecting a cell clears the options of all other cells. A successful switch response
 * runs Refresh again, so the new current profession leaves the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DlgChangeProfession:DlgPanel
{
    public DlgScrollView ProfessionScrollView;

    private List<UIDataSwitchProf> profSwitchDatas = new List<UIDataSwitchProf>();
    private List<UIDataSwitchProf> profSwitchOriDatas;
	/// <summary>
	/// While false, RefreshPanel shows an empty list and OnProfCellCreate sets up no cells.
	/// </summary>
	private bool isDataValid = false;
	
	private PROF_SWITCH_CONFIG config = null;
	private int hostProf = -1;
	private int template_tid = 12235;// 150#转职道具

    /// <summary>
    /// Milliseconds, matching how Tick converts Time.deltaTime.
    /// </summary>
    private const int refreshCellPeroid = 500;
    private UECounter refreshCellCounter = new UECounter();

    public override void OnInit()
    {
        base.OnInit();
        // The view is emptied first so no stale cells remain if the data cannot be built.
        RefreshPanelEmpty();
        InitData();
        Refresh();
    }

    protected override void Tick()
    {
        base.Tick();

        if (refreshCellCounter != null)
        {
            // The cast truncates, so a 0.0167 s frame counts as 16 ms and the fraction is dropped.
            int delta_time = (int)(Time.deltaTime * 1000f);

            if (refreshCellCounter.IncCounter((uint)delta_time))
            {
                RefreshCells();
                // Resetting after the refresh starts the next 500 ms period.
                refreshCellCounter.Reset(false);
            }
        }
    }

    private void InitData()
    {
        profSwitchOriDatas = UIDataUtil.GetLstSwitchProf();

        refreshCellCounter.period = refreshCellPeroid;
        refreshCellCounter.Reset(false);
    }
	
	private void Refresh()
	{
		RefreshData();
		RefreshPanel();
	}
	
	private void RefreshData()
	{
		// Cleared first so a missing host player leaves the panel in its empty state.
		isDataValid = false;
		
		UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
		if(hostPlayer == null)
		{
			return;
		}
		
		hostProf = hostPlayer.Profession;
		profSwitchDatas.Clear();
		
		if(profSwitchOriDatas != null)
		{
			for(int i=0; i<profSwitchOriDatas.Count; i++)
			{
				// Null entries and the host's own profession are skipped; with the list [A, B, C]
				// and a host of B, the result is [A, C].
				if(profSwitchOriDatas[i] != null && profSwitchOriDatas[i].prof != hostProf)
				{
					profSwitchDatas.Add(profSwitchOriDatas[i]);
				}
			}
		}
		
        isDataValid = true;
	}
	
    public override void OnShow()
    {
        base.OnShow();
        // Rebuilds the view from the current filtered list without filtering again; a new host
        // profession is picked up only through Refresh.
        RefreshPanel();
    }

    public void RefreshPanel()
    {
        if (isDataValid)
        {
            if (profSwitchDatas != null && ProfessionScrollView != null)
            {
                ProfessionScrollView.Init(profSwitchDatas.Count, OnProfCellCreate, OnProfCellSelect);
                ProfessionScrollView.UpdateView();
            }
        }
        else
        {
            RefreshPanelEmpty();
        }
    }

    private void RefreshCells()
    {
        if (ProfessionScrollView != null)
        {
            int cell_count = ProfessionScrollView.GetCellCount();
            if (cell_count > 0)
            {
                DlgGridCell cell = null;
                DlgChangeProfessionCell prof_cell = null;

                for (int i = 0; i < cell_count; i++)
                {
                    cell = ProfessionScrollView.GetCell(i);
                    prof_cell = (cell as DlgChangeProfessionCell);

                    if (prof_cell != null)
                    {
                        prof_cell.RefreshCell();
                    }
                }
            }
        }
    }

    private void RefreshPanelEmpty()
    {
        if (ProfessionScrollView != null)
        {
            ProfessionScrollView.Init(0); 
            ProfessionScrollView.UpdateView();
        }
    }

    private void OnProfCellCreate(DlgGridCell cell, int index)
    {        
        DlgChangeProfessionCell prof_cell = (cell as DlgChangeProfessionCell);
        // The index is bounds-checked because the cell count given to Init comes from the list as
        // it was at that moment.
        if (isDataValid && prof_cell != null && profSwitchDatas != null && index >= 0 && index < profSwitchDatas.Count)
        {
            prof_cell.InitProfessionCell(profSwitchDatas[index]);                       
        }
    }

    private void OnProfCellSelect(DlgGridCell cell, int index)
    {
        // Only the other cells are cleared; the cell at index keeps its selection.
        if (ProfessionScrollView != null && ProfessionScrollView.GetCellCount() > 0)
        {
            for (int i = 0; i < ProfessionScrollView.GetCellCount(); i++ )
            {
                if( i != index )
                {
                    DlgGridCell other_cell = ProfessionScrollView.GetCell(i);
                    DlgChangeProfessionCell change_cell = (other_cell as DlgChangeProfessionCell); 

                    if( change_cell != null )
                    {
                        change_cell.UnSelectedAllOption();
                    }
                }
            }
        }        
    }

    public void OnChangeProfCmdRe(UEGSS2CSwitchProf_Re cmd)
    {
		if(cmd != null)
		{	
			Debug.LogError("retCode: "+cmd.retcode);
		}
        
        // Only retcode 0 shows the notice and rebuilds the list; any other code changes nothing
        // here.
        if (cmd != null && cmd.retcode == 0)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("PROF_CHANGE_SUCCESS"), DlgTipMan.MessageType.ERROR);
			Refresh();
        }
    }
}
