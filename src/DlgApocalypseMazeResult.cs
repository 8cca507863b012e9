/*
 * Shows the end-of-instance result. ShowResult copies the dropped items, fills the award grid with
 * at most dropCount of them, shows the win or lose node, and starts a countdown whose length comes
 * from the instance's dungeon config. Tick checks the elapsed time each frame and closes the panel
 * when the countdown ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgApocalypseMazeResult : DlgPanel 
{

	public GameObject winNode;
	public GameObject loseNode;
	
	public GameObject award_Node;
	public DlgGridView awards_Views;

	public int dropCount = 10;

	public int TweenGroup ;
	private uint mStartTime;
	private bool mIsCountingDown;

	private int mDisplayTime = 3;

	private List<DYNAMIC_INSTANCE_CONFIG.RewardItem> AwardItems = new List<DYNAMIC_INSTANCE_CONFIG.RewardItem>();

	private DYNAMIC_INSTANCE_CONFIG conf;

	private List<UEIvtrItem> dropItems = new List<UEIvtrItem>();

	public override void OnInit ()
	{
		base.OnInit ();
		if(winNode !=null)
		{
			winNode.gameObject.SetActive(false);
		}
		if(loseNode !=null)
		{
			loseNode.gameObject.SetActive(false);
		}
		if(award_Node !=null)
		{
			award_Node.gameObject.SetActive(false);
		}
		// int.MaxValue keeps the panel from closing until ShowResult starts a real countdown.
		mDisplayTime = int.MaxValue;
		mStartTime = 0;
		mIsCountingDown = false;

	}
	

	
	public void ShowResult(bool isWin, List<UEIvtrItem> items, int instId)
	{
		// With null items or an instance id of 0 or less, nothing is shown and no countdown
		// starts.
		if(items != null && instId > 0)
		{
			dropItems.Clear ();
			// The items are copied into this panel's own list, so the grid callbacks index a list
			// that this panel controls.
			dropItems.AddRange (items);

			InitAward();
			conf = UEDataUtil.GetDungeonConfig((uint)instId);
			if(conf!= null)
			{
				StartCountDownAction((int)conf.count_down_on_finish);
			}
			else
			{
				// Falls back to a 3 second countdown when no dungeon config exists for this id.
				StartCountDownAction(3);
			}

			if(isWin)
			{
				if(winNode != null)
				{
					winNode.gameObject.SetActive(true);
				}
				if(loseNode != null)
				{
					loseNode.gameObject.SetActive(false);
				}
			}
			else
			{
				if(winNode != null)
				{
					winNode.gameObject.SetActive(false);
				}
				if(loseNode != null)
				{
					loseNode.gameObject.SetActive(true);
				}
			}
		}
	}
	
	protected override void Tick ()
	{
		base.Tick();
		if(mIsCountingDown)
		{
			// Elapsed milliseconds are divided as integers before the float conversion, so 2999 ms
			// counts as 2 s and a 3 s countdown closes only once 3000 ms have passed.
			float time =  ((UETimeUtil.GetMilliSecond() - mStartTime)/1000);
			if (time >= mDisplayTime)
			{	
				FinishAction();
			} 
		}
	}
	
	private void StartCountDownAction(int time)
	{	
		mDisplayTime = time;
		mStartTime = UETimeUtil.GetMilliSecond();	
		mIsCountingDown = true;
	}
	
	private void FinishAction()
	{
		mIsCountingDown = false;
		mStartTime = 0;
		Close ();
	}


	//drop list 
	
	private void InitAward()
	{
		if (dropItems != null && dropItems.Count > 0) 
		{
			int count = 0;
			// Example: 14 drops with dropCount 10 give 10 cells; 4 drops give 4.
			if(dropItems.Count > dropCount)
			{
				count = dropCount;
			}
			else
			{
				count = dropItems.Count;
			}
			if(award_Node != null)
			{
				award_Node.gameObject.SetActive(true);
			}
			if(awards_Views != null)
			{
				awards_Views.Clear();
				awards_Views.Init(count, CreateOneStarPrize, SelectOnStarPrice);			
				awards_Views.UpdateView(-1);
			}
		}
		else
		{
			if(award_Node != null)
			{
				award_Node.gameObject.SetActive(false);
			}
		}
	}

	private void CreateOneStarPrize(DlgGridCell cell, int index)
	{
		DlgTowerAwardCell item = cell as DlgTowerAwardCell;
		// Cells that are not DlgTowerAwardCell, or indices outside the drop list, are left
		// unfilled.
		if(item != null && dropItems != null && dropItems.Count > index && index >= 0)
		{
			item.SetData(dropItems[index].Tid, dropItems[index].Count,false);	
		}
	}
	
	private void SelectOnStarPrice(DlgGridCell cell, int index)
	{
		DlgTowerAwardCell item = cell as DlgTowerAwardCell;
		if(item != null && dropItems != null && dropItems.Count > index && index >= 0)
		{	
			UIUtility.ShowIvtrItemHover(dropItems[index], DlgEquipHover.From.Other, EQUIPMENT_SLOT.INVALID, -1);			
		}
	}

}
