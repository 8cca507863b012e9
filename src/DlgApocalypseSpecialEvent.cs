using UnityEngine;
/// <summary>
/// IMPORTANT: to wire this dlg properly, first wire the eventDescription label to the ui hirarichy on the dialog prefab/script
/// and wire the DlgApocalypseMazeSpecialEventCell to the grid view on the dialog prefab/script. <--- it's the only place that needs to be wired up.
/// next to describe what needs to be done on game logic: (this is done in "DlgApocalypseMaze" script)
/// if there is a dialog popping up for a special event grid that the player steps in, then call:
///     UEHostApocalypseMaze mMan;
///     
///     /////////////// This part does not actually related with this dialog, but has to be done: 
///         UEHostApocalypseMaze.ApocalypseFloorInfo curFloor = mMan.curFloorInfo; /// get current floor info
///         foreach(UEHostApocalypseMaze.MazeGridInfo grid in curFloor.gridInfos)
///         {
///             if(grid.gridIndex == mMan.playerInfo.curerntPosition) /// find the grid the player is in now.
///             {
///                 if(grid.gridType == UEHostApocalypseMaze.MAP_GRID_TYPE.APOCALYPSE_MAZE_SPECIAL_EVENT)
///                 {
///                     this.ChooseEventCondition(); /// call the function below here. choose condition is the part of this dialog.
///                 }
///             }
///         }
/// Then after the dialog came up, you will be able to see the conditions and the description of the special event
/// choose one condition and received an award back.
/// </summary>
public class DlgApocalypseSpecialEvent : DlgPanel {
	
	/// <summary>
	/// Description label and condition grid are the two widgets this dialog needs wired up.
	/// </summary>
	public UILabel eventDescription_Label;
	public DlgGridView eventSelections_View;
	
	/// <summary>
	/// The m grid info. slot for the mazeGridInfo of the current player is in (if the grid is a special grid type)
	/// </summary>
	private UEHostApocalypseMaze.MazeGridInfo mGridInfo;
	
	/// <summary>
	/// The config from the speicalEventTid on the mGridInfo.
	/// </summary>
	private APOCALYPSE_MYSTIC_CONFIG mConfig;
	
	/// <summary>
	/// The start. not much.
	/// </summary>
	public override void OnInit ()
	{
		base.OnInit ();
		// State is cleared on init so a reused dialog never shows or sends a choice for an earlier
		// square.
		mGridInfo = null;
		mConfig = null;
		SetPanelEmpty();
	}

	/// <summary>
	/// Sets the panel empty.
	/// </summary>
	private void SetPanelEmpty()
	{
		if(eventDescription_Label != null)
			eventDescription_Label.text = string.Empty;
		if(eventSelections_View != null)
		{
			eventSelections_View.Init(0, null, null);
			eventSelections_View.UpdateView(-1);
		}
	}
	

	/// <summary>
	/// Inits the special event. IMPORTANT: this function is called at the beginning, to set the event for this dialog.
	/// </summary>
	/// <param name='info'>
	/// Info.
	/// </param>
	public void InitSpeicalEvent(UEHostApocalypseMaze.MazeGridInfo info)
	{
		// A null square or an unknown event id leaves the panel empty, with no choices.
		if(info != null)
		{
			mGridInfo = info;
			int eventId = mGridInfo.specialEventTid;
			APOCALYPSE_MYSTIC_CONFIG eventInfo = UEDataUtil.GetApocalypseMysticConfig((uint)eventId);
			if(eventInfo != null)
				SetEvent(eventInfo);
			else
			{
				SetPanelEmpty();
			}
		}
		else
		{
			SetPanelEmpty();
		}
	}
	
	/// <summary>
	/// Sets the event.
	/// </summary>
	private void SetEvent(APOCALYPSE_MYSTIC_CONFIG config)
	{
		mConfig = config;
		if(mConfig != null)
		{
			if(eventDescription_Label != null)
				eventDescription_Label.text = UEGlobal.GetDataMan().GetTextByID(mConfig.event_description_id);
			if(eventSelections_View != null)
			{
				// Cell count comes from used_condition_num, not from the conditions array length;
				// cells past the array end stay unset.
				if(mConfig.used_condition_num > 0)
				{
					eventSelections_View.Init(mConfig.used_condition_num, OnCreateEventCell, OnSelectEventCell);
					eventSelections_View.UpdateView(-1);			
				}
				else
				{
					eventSelections_View.Init(0, null, null);
					eventSelections_View.UpdateView(-1);
				}
			}
		}
	}
	/// <summary>
	/// Raises the create event cell event.
	/// </summary>
	/// <param name='cell'>
	/// Cell.
	/// </param>
	/// <param name='index'>
	/// Index.
	/// </param>
	private void OnCreateEventCell(DlgGridCell cell, int index)
	{
		DlgApocalypseMazeSpecialEventCell item = cell as DlgApocalypseMazeSpecialEventCell;
		if(item != null && mConfig != null && mConfig.conditions != null 
			&& mConfig.conditions.Length > index && index >= 0)
		{
			item.SetEventCondition(mConfig.conditions[index]);
		}		
	}
	
	/// <summary>
	/// Raises the select event cell event. IMPORTANT: this is called when the player in maze enters a special event.
	/// </summary>
	/// <param name='cell'>
	/// Cell.
	/// </param>
	/// <param name='index'>
	/// Index.
	/// </param>
	private void OnSelectEventCell(DlgGridCell cell, int index)
	{
		DlgApocalypseMazeSpecialEventCell item = cell as DlgApocalypseMazeSpecialEventCell;
		if(item != null && mConfig != null && mConfig.conditions != null 
			&& mConfig.conditions.Length > index && index >= 0 && mGridInfo != null)
		{
			// Choosing a condition only asks for confirmation; nothing is sent until OK is
			// pressed.
			string prompt =string.Format(UEGlobal.GetString("APOCALYPSE_SELECTION"));
			// The chosen condition index travels through the message box as its first info value.
			UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, prompt, string.Empty, PopUpEnterInstCall, (System.Object)index, null, null, false, false, false);
		}		
	}
	
	/// <summary>
	/// Pops the up enter inst call.
	/// </summary>
	/// <param name='whichBtn'>
	/// Which button.
	/// </param>
	/// <param name='info1'>
	/// Info1.
	/// </param>
	/// <param name='info2'>
	/// Info2.
	/// </param>
	/// <param name='info3'>
	/// Info3.
	/// </param>
	private void PopUpEnterInstCall (DlgMsgBox.MB_BUTTON whichBtn, System.Object info1, System.Object info2, System.Object info3)
	{
		if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
		{
			// info1 is always the boxed int index set in OnSelectEventCell.
			int index = (int)info1;
			if(index >= 0)
			{
				UEHostApocalypseMaze apocalypseMan = UEGlobal.GetApocalypseMazeMan();
				if(apocalypseMan != null)
				{
					// Sends the choice for the square this dialog was opened for, with the
					// condition index as its position in the config.
					apocalypseMan.SpecialGridChoose(mGridInfo.gridIndex, index, true);
				}
			}
		}
	}
	
}
