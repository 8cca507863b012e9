/*
 * Draws one cell of a maze floor grid. SetMazeGridInfo binds the cell to a grid index and the maze
 * manager, and after that Tick repeats the lookup about once per second, so the cell follows
 * whatever floor the manager currently holds. Each refresh reads the grid entry from
 * curFloorInfo.gridInfos by index, and UpdateCellUI decides which sprites and which name to show.
 * A missing manager, a missing floor or an out-of-range index blanks the cell, and every UI
 * reference is null-checked.
 */
using UnityEngine;
public class DlgApocalypseMazeCell : DlgGridCell {
	public UISprite normalMapWorld_Sprite;
	public UISprite specialType_Sprite;
	public UISprite instancePass_Sprite;
	public UILabel normalMapWorldName_Label;
	
	/// <summary>
	/// Counts frame time in milliseconds; its period is set only in SetMazeGridInfo, so refreshes
	/// are timed from that call.
	/// </summary>
	private UECounter mRefreshCounter = new UECounter();
	private UEHostApocalypseMaze mApocalypseMan;
	
	private int mMazeGridIndex; 
	private UEHostApocalypseMaze.MazeGridInfo mMazeGridInfo;
	private const uint mRefreshPeriod = 1000;
	
	public override void OnInit ()
	{
		base.OnInit ();
	}
	
	protected override void Tick ()
	{
		base.Tick();
		// Time.deltaTime is in seconds, so a 0.016 s frame adds 16 ms; with the 1000 ms period
		// that is about one refresh every 63 frames.
		uint deltaTimeInMilliSecond = (uint)(Time.deltaTime * 1000);
		if(mRefreshCounter.IncCounter(deltaTimeInMilliSecond))
		{
			// very ugly, but has to do or else the pve icon will blink
			mRefreshCounter.Reset(false);
			RefreshCell();
		}
	}
	
	/// <summary>
	/// This function is triggered everytime when entering dungeon or when the player has done something that might change
	/// the mazeGridInfo (move in the map, monsters with status changed, etc).
	/// </summary>
	public void RefreshCell()
	{
		UpdateMazeGridInfo();
	}
	
	public void SetMazeGridInfo(int mazeGridIndex)
	{
		// Blanks the cell first, so nothing from a previous binding stays visible if the new index
		// turns out to be invalid.
		SetCellEmpty();
		// The manager must be cached before UpdateMazeGridInfo runs, because a null manager makes
		// that call empty the cell.
		mApocalypseMan = UEGlobal.GetApocalypseMazeMan();
		mRefreshCounter.period = mRefreshPeriod;
		mRefreshCounter.Reset(false);
		mMazeGridIndex = mazeGridIndex;
		UpdateMazeGridInfo();
	}
	
	private void UpdateMazeGridInfo()
	{
		// Example: with 25 grid entries, indices 0 to 24 are drawn, and 25 or -1 empty the cell.
		if(mApocalypseMan != null && mApocalypseMan.curFloorInfo != null 
			&& mApocalypseMan.curFloorInfo.gridInfos.Count > mMazeGridIndex && mMazeGridIndex >=0)
		{
			mMazeGridInfo = mApocalypseMan.curFloorInfo.gridInfos[mMazeGridIndex];
			UpdateCellUI();
		}
		else
			SetCellEmpty();		
	}
	/// <summary>
	/// Cases are tried in priority order: an impassable grid shows nothing, the player's own grid
	/// shows only its name, a passed grid shows the pass icon and name, and any other grid shows
	/// its world or special icon plus its name.
	/// </summary>
	private void UpdateCellUI()
	{
		if(mMazeGridInfo != null && mApocalypseMan != null)
		{
			if(mMazeGridInfo.gridType == UEHostApocalypseMaze.MAP_GRID_TYPE.APOCALYPSE_MAZE_CANNOT_GO)
			{
				if(normalMapWorld_Sprite != null)
					normalMapWorld_Sprite.spriteName = string.Empty;
				if(specialType_Sprite != null)
					specialType_Sprite.spriteName = string.Empty;
				if(instancePass_Sprite != null)
					instancePass_Sprite.spriteName = string.Empty;
				if(normalMapWorldName_Label != null)
					normalMapWorldName_Label.text = string.Empty;
			}
			else if(mApocalypseMan.IsInPlayerCurrentPosition(mMazeGridIndex))
			{
				// This branch is checked before isPass, so the player's grid hides the pass mark
				// even when it has been passed.
				if(normalMapWorld_Sprite != null)
					normalMapWorld_Sprite.spriteName = string.Empty;
				if(specialType_Sprite != null)
					specialType_Sprite.spriteName = string.Empty;
				if(instancePass_Sprite != null)
					instancePass_Sprite.spriteName = string.Empty;
				
				// NORMAL_MAP and INVALID grids are named by their world type; every other grid
				// type is named by its special grid type.
				if(mMazeGridInfo.gridType == UEHostApocalypseMaze.MAP_GRID_TYPE.APOCALYPSE_MAZE_NORMAL_MAP || mMazeGridInfo.gridType == UEHostApocalypseMaze.MAP_GRID_TYPE.APOCALYPSE_MAZE_INVALID)
				{
					if(normalMapWorldName_Label != null)
						normalMapWorldName_Label.text = mApocalypseMan.GetMapWorldTypeName(mMazeGridInfo.worldType);
				}
				else
				{
					if(normalMapWorldName_Label != null)
						normalMapWorldName_Label.text = mApocalypseMan.GetSpeicalGridTypeName(mMazeGridInfo.gridType);
				}
			}
			else if(mMazeGridInfo.isPass)
			{
				if(normalMapWorld_Sprite != null)
					normalMapWorld_Sprite.spriteName = string.Empty;
				if(specialType_Sprite != null)
					specialType_Sprite.spriteName = string.Empty;
				
				// Only the pass sprite is filled here, so a passed grid no longer shows its world
				// or special icon.
				if(instancePass_Sprite != null)
					UEUITools.SetSpriteName(instancePass_Sprite,mApocalypseMan.GetGridPassIconPath(), UEUITools.SpriteSetType.None);
				
				if(mMazeGridInfo.gridType == UEHostApocalypseMaze.MAP_GRID_TYPE.APOCALYPSE_MAZE_NORMAL_MAP || mMazeGridInfo.gridType == UEHostApocalypseMaze.MAP_GRID_TYPE.APOCALYPSE_MAZE_INVALID)
				{
					if(normalMapWorldName_Label != null)
						normalMapWorldName_Label.text = mApocalypseMan.GetMapWorldTypeName(mMazeGridInfo.worldType);
				}
				else
				{
					if(normalMapWorldName_Label != null)
						normalMapWorldName_Label.text = mApocalypseMan.GetSpeicalGridTypeName(mMazeGridInfo.gridType);
				}
			}
			else
			{
				if(instancePass_Sprite != null)
					instancePass_Sprite.spriteName = string.Empty;
				// Normal or invalid grids show the world icon and clear the special sprite, so at
				// most one of the two type sprites is filled.
				if(mMazeGridInfo.gridType == UEHostApocalypseMaze.MAP_GRID_TYPE.APOCALYPSE_MAZE_NORMAL_MAP || mMazeGridInfo.gridType == UEHostApocalypseMaze.MAP_GRID_TYPE.APOCALYPSE_MAZE_INVALID)
				{
					if(specialType_Sprite != null)
						specialType_Sprite.spriteName = string.Empty;
					if(normalMapWorld_Sprite != null)
					{
						string iconName = mApocalypseMan.GetMapWorldIconPath(mMazeGridInfo.worldType);
						UEUITools.SetSpriteName(normalMapWorld_Sprite, iconName, UEUITools.SpriteSetType.None);
					}
					if(normalMapWorldName_Label != null)
						normalMapWorldName_Label.text = mApocalypseMan.GetMapWorldTypeName(mMazeGridInfo.worldType);
				}
				else
				{
					if(normalMapWorld_Sprite != null)
						normalMapWorld_Sprite.spriteName = string.Empty;
					if(specialType_Sprite != null)
					{
						// The icon lookup takes both the grid type and the grid's specialEventTid.
						string iconName = mApocalypseMan.GetSpecialGridIconPath(mMazeGridInfo.gridType, mMazeGridInfo.specialEventTid);
						UEUITools.SetSpriteName(specialType_Sprite, iconName, UEUITools.SpriteSetType.None);
					}
					if(normalMapWorldName_Label != null)
						normalMapWorldName_Label.text = mApocalypseMan.GetSpeicalGridTypeName(mMazeGridInfo.gridType);
				}
				
			}
		}
		else
			SetCellEmpty();
	}
	
	/// <summary>
	/// Serves both as the reset before binding and as the fallback when grid data is unavailable.
	/// </summary>
	private void SetCellEmpty()
	{
		if(normalMapWorld_Sprite != null)
			normalMapWorld_Sprite.spriteName = string.Empty;
		if(specialType_Sprite != null)
			specialType_Sprite.spriteName = string.Empty;
		if(instancePass_Sprite != null)
			instancePass_Sprite.spriteName = string.Empty;
		if(normalMapWorldName_Label != null)
			normalMapWorldName_Label.text = string.Empty;
	}
}
