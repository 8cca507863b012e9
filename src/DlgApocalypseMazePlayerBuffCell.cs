using UnityEngine;

/// <summary>
/// Script for a single cell showing a player apocalypse buff icon.
/// put this script on a cell object, and assign the two ui elements appropriately.
/// This script should not be part of  a bigger panel's script, instead, this script 
/// should only be on a cell object and a scroll view control (it's what gets cloned).
/// </summary>
public class DlgApocalypseMazePlayerBuffCell : DlgScrollCell {
	public UILabel NameLabel;
	public UILabel DestLabel;
	public UILabel BuffLevelLabel;
	public UISprite Icon;
	
	private UEHostApocalypseMaze.MazeBuffInfo mBuffInfo;
	private SkillExpTypes.SKILL_BUFF mBuffData;
	
	public override void OnInit ()
	{
		base.OnInit ();
	}
	
	/// <summary>
	/// Set buff info is the main function of this script. Tag an UEHostApocalypseMaze.mazeBuffInfo onto this cell, 
	/// and this cell reads the details, prompts the ui in the cell to reflect the buff state.
	/// </summary>
	public void SetBuffInfo(UEHostApocalypseMaze.MazeBuffInfo info)
	{
		SetCellEmpty();
		mBuffInfo = info;
		if(mBuffInfo == null)
			return;		
		
		mBuffData = UEBuff.GetBuffById(info.buffId); 
		DataMan dm = UEGlobal.GetDataMan();
		if(mBuffData != null && dm != null)
		{
			if(NameLabel != null)
				NameLabel.text = mBuffData.name;
			if(DestLabel != null)
				DestLabel.text = dm.GetSkillTextByID((uint)mBuffData.buffdes);
			if(Icon != null)
			{
				UEUITools.SetSpriteName(Icon, UIUtility.GetIconName(mBuffData.icon), UEUITools.SpriteSetType.None);
			}
			if(BuffLevelLabel != null)
			{
				// Counts below 1 show no number, so a buff held once still shows "1" and a zero
				// count shows nothing.
				BuffLevelLabel.text = mBuffInfo.buffCount >= 1 ? mBuffInfo.buffCount.ToString() : string.Empty;
			}
		}
		else
			SetCellEmpty();
	}
	

	private void SetCellEmpty()
	{
		if(Icon != null)
			Icon.spriteName = string.Empty;
		if(NameLabel != null)
			NameLabel.text = string.Empty;
		if(DestLabel != null)
			DestLabel.text = string.Empty;
		if(BuffLevelLabel != null)
			BuffLevelLabel.text = string.Empty;
	}
}
