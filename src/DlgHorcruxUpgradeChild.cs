/*
 * Drives the upgrade panel for one horcrux. ResetHorcruxInfo takes the selected entry's tid and
 * loads the config, the player's unlock info, the current stage's attributes and its break
 * attributes into fields. It then runs the stage, consume, attribute-tab and active-button
 * refreshes in that order. Those fields are shared by the later refreshes and click handlers, so
 * ResetHorcruxInfo has to run before they show anything. An upgrade command goes out from the
 * button or from auto mode only when CheckUpgrade(true) passes, and HorcruxUpgradeRe redraws
 * stars, power and consumes for a given horcrux id.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class DlgHorcruxUpgradeChild : DlgChild
{
	public GameObject ActiveStageTip = null;
	public GameObject UnActiveStageTip = null;
	public GameObject MaxStageTip = null;
	public GameObject UnMaxStageTip = null;
	public UILabel ActiveStageLabel = null;
	public UILabel UnActiveStageLabel = null;
	public UILabel MaxStageLabel = null;
	public UILabel UnMaxStageLabel = null;
	public GameObject MaxStageNode = null;

	public GameObject UpgradeNode = null;

	public DlgInventoryItem       NeedItem = null;
	public UILabel ItemNumLabel = null;
	public DlgButton ItemHoverBtn = null;
	public UILabel MoneyLabel = null;
	public DlgButton BuyBtn = null;
	public int AutoUpgredateTime = 200; // 毫秒
	public DlgCheckBox AutoCheck = null;
	public DlgButton UpgradeBtn = null;

	public DlgGridView AttrView = null; //属性列表显示
	public GameObject PowerNode = null;
	public UILabel PowerLabel = null;
	public UILabel DescLabel = null;
	public DlgButton ActiveBtn = null;
	public DlgButton UnActiveBtn = null;

	//破灭阶段属性界面
	public DlgTabView AttributeTabView;
	public DlgFitContentScrollView BreakAttributeView;
	public DlgContainer AttributeTitleNode;

	/// <summary>
	/// Managers fetched once in Init; the refreshes test them for null rather than fetching them
	/// again.
	/// </summary>
	private UEHostHorcrux mHorMan = null;
	private UEHostPackSet mPackSet = null;

	/// <summary>
	/// Set from uidata.tid in ResetHorcruxInfo; the upgrade and activate commands are sent for this
	/// id.
	/// </summary>
	private uint mHorId = 0;
	private HORCRUX_CONFIG mHorConfig = null;
	/// <summary>
	/// Stays null when GetUnlockHorInfoById finds nothing, and most methods below return early or
	/// skip work in that case.
	/// </summary>
	private UnlockHorInfo mHorInfo = null;
	private List<HORCRUX_STAGE_CONFIG.HORCRUX_ATTR_ITEM> AttrLst = null;
	/// <summary>
	/// Sizes the attribute grid with one cell per entry, while AttrLst supplies values only for
	/// entries whose OpenStage the current stage has reached.
	/// </summary>
	private List<UEHostHorcrux.ATTR_OPEN_INFO> AttrOpenInfoLst;
	/// <summary>
	/// Cached by RefreshStageInfo and decides whether MaxStageNode or UpgradeNode is visible.
	/// </summary>
	private UEHostHorcrux.HorcruxStageType mCurStageType;

	/// <summary>
	/// Paces automatic attempts while mAutoUpgrade is set; the flag comes from the check box and is
	/// cleared on hide or when CheckUpgrade fails.
	/// </summary>
	private UECounter mAutoUpgradeCounter = null;
	private bool mAutoUpgrade = false;

	/// <summary>
	/// Break attributes for the current stage; an empty list hides the tab view and keeps the
	/// single attribute title.
	/// </summary>
	private List<BreakAttribute> mBreakAttributes;

	/// <summary>
	/// Wires the callbacks and creates the pacing counter; each widget is optional, so a missing
	/// one only skips its callback.
	/// </summary>
	public override void Init()
	{
		base.Init();
		mHorMan = UEGlobal.GetHostHorcruxMan();
		mPackSet = UEGlobal.GetHostPackSet();
		
		if (BuyBtn != null)
		{
			BuyBtn.SetOnClickCallback(BuyBtnOnClick);
		}
		if (UpgradeBtn != null)
		{
			UpgradeBtn.SetOnClickCallback(UpgradeBtnOnClick);
		}
		if(ItemHoverBtn != null)
		{
			ItemHoverBtn.SetOnClickCallback(ItemHoverOnClick);
		}
		if (ActiveBtn != null)
		{
			ActiveBtn.SetOnClickCallback(ActiveBtnOnClick);
		}
		if (UnActiveBtn != null)
		{
			UnActiveBtn.SetOnClickCallback(UnActiveBtnOnClick);
		}
		if (AutoCheck != null)
		{
			AutoCheck.SetOnCheckCallback(AutoCheckOnClick);
			// Starts unticked so the box agrees with mAutoUpgrade, which starts false.
			AutoCheck.SetChecked(false, true);
		}

		mAutoUpgradeCounter = new UECounter();
		// Tick feeds this counter milliseconds, so a period of 200 spaces automatic attempts about
		// 200 ms apart.
		mAutoUpgradeCounter.period = 200;
	}

	public override void OnShow()
	{
		// Only the owned item count is recounted on show, since it can change while the panel is
		// hidden; everything else is redrawn through ResetHorcruxInfo.
		base.OnShow();
		RefreshConsumes();
	}
	
	public void ResetHorcruxInfo(UIDataHorcrux uidata)
	{
		// Null data keeps every field from the previous horcrux; a failed config lookup also skips
		// all refreshes, so the panel keeps its old content.
		if(uidata == null)
		{
			return;
		}
		mHorId = uidata.tid;
		mHorConfig = UEHostHorcrux.GetHorcruxConfig(mHorId);
		
		if(mHorMan != null && mHorConfig != null)
		{
			mHorInfo = mHorMan.GetUnlockHorInfoById(mHorId);
			if(mHorInfo != null)
			{
				AttrLst = mHorMan.GetHorcruxAttrInfo(mHorId, mHorInfo.HorcruxStage);
				AttrOpenInfoLst = mHorInfo.GetAttrOpenInfo();
				
				if(AttrLst != null && AttrView != null)
				{
					// One cell per open-info entry, locked or not; AttrCellCreate fills each one.
					AttrView.Init(AttrOpenInfoLst.Count, AttrCellCreate);
					AttrView.UpdateView();
				}
				mBreakAttributes = mHorMan.GetBreakAttributes(mHorId, mHorInfo.HorcruxStage);
			}
			
			if(DescLabel != null)
				DescLabel.text = uidata.desc;
			// An unowned id leaves mHorInfo null here, in which case no stage config is read.
			var config = mHorInfo != null ? mHorInfo.GetStageConfig() : null;
			if (config != null)
			{
				if (NeedItem != null)
				{
					// The stage config gives the item and the money (up_need_glod) needed for the
					// next upgrade; the owned/needed count is filled by RefreshConsumes.
					NeedItem.SetItem(config.up_need_item_id);
				}
				if (MoneyLabel != null)
				{
					MoneyLabel.text = config.up_need_glod.ToString();
				}
			}
			// Each refresh reads the fields loaded above, and RefreshAttributeTabView also needs
			// mBreakAttributes for the power total.
			RefreshStageInfo();
			RefreshConsumes();
			RefreshAttributeTabView();
			RefreshActive();
		}
	}
	
	private void AttrCellCreate(DlgGridCell cell, int index)
	{
		DlgHorcruxAttrCell AttrCell = cell as DlgHorcruxAttrCell;
		if(AttrCell != null)
		{
			// An entry is unlocked once OpenStage is at or below the current stage. For example,
			// at stage 3 an entry opening at 5 goes to InitLockAttr, and an entry opening at 2 is
			// passed every AttrLst item with the same attrType.
			if(AttrOpenInfoLst[index].OpenStage <= mHorInfo.HorcruxStage)
			{
				for(int i = 0; i < AttrLst.Count; i++)
				{
					if(AttrLst[i].attrType == AttrOpenInfoLst[index].AttrType)
					{
						AttrCell.InitAttr(AttrLst[i]);
					}
				}
			}
			else
			{
				AttrCell.InitLockAttr(AttrOpenInfoLst[index]);
			}
		}
	}
	
	/// <summary>
	/// Each tip pair is complementary. With activeStage 3, stage 2 shows UnActiveStageTip and
	/// stages 3 and up show ActiveStageTip; the max tips follow maxStage the same way. The labels
	/// show the thresholds, not the current stage.
	/// </summary>
	private void RefreshStageInfo()
	{
		if(mHorInfo != null)
		{
			mCurStageType = mHorInfo.GetStageType();

			if (ActiveStageTip != null)
			{
				ActiveStageTip.SetActive(mHorInfo.HorcruxStage >= mHorConfig.activeStage);
			}
			
			if (UnActiveStageTip != null)
			{
				UnActiveStageTip.SetActive(mHorInfo.HorcruxStage < mHorConfig.activeStage);
			}
			
			
			if (MaxStageTip != null)
			{
				MaxStageTip.SetActive(mHorInfo.HorcruxStage >= mHorConfig.maxStage);
			}
			
			if (UnMaxStageTip != null)
			{
				UnMaxStageTip.SetActive(mHorInfo.HorcruxStage < mHorConfig.maxStage);
			}
			
			
			if (ActiveStageLabel != null)
			{
				ActiveStageLabel.text = mHorConfig.activeStage.ToString();
			}
			
			if (MaxStageLabel != null)
			{
				MaxStageLabel.text = mHorConfig.maxStage.ToString();
			}
			
			if (UnActiveStageLabel != null)
			{
				UnActiveStageLabel.text = mHorConfig.activeStage.ToString();
			}
			
			if (UnMaxStageLabel != null)
			{
				UnMaxStageLabel.text = mHorConfig.maxStage.ToString();
			}

			if (MaxStageNode != null)
			{
				// These two nodes follow the stage type rather than the numbers above; a stage
				// type that is neither Max nor Upgrade hides both.
				MaxStageNode.SetActive(mCurStageType == UEHostHorcrux.HorcruxStageType.Max);
			}


			if (UpgradeNode != null)
			{
				UpgradeNode.SetActive(mCurStageType == UEHostHorcrux.HorcruxStageType.Upgrade);
			}
		}
	}
	
	/// <summary>
	/// Three states. Below activeStage both buttons hide. When this horcrux is the active one, only
	/// deactivate is offered. Otherwise only activate is offered, so activeStage 2, stage 5 and a
	/// different active id show ActiveBtn.
	/// </summary>
	public void RefreshActive()
	{
		if(mHorMan != null && mHorConfig != null && mHorInfo != null)
		{
			if (mHorInfo.HorcruxStage < mHorConfig.activeStage)
			{
				if (ActiveBtn != null)
				{
					ActiveBtn.Hide();
				}
				
				if (UnActiveBtn != null)
				{
					UnActiveBtn.Hide();
				}
			}
			else if (mHorMan.GetActiveHorcruxId() == mHorId)
			{
				if (ActiveBtn != null)
				{
					ActiveBtn.Hide();
				}
				
				if (UnActiveBtn != null)
				{
					UnActiveBtn.Show();
				}
			}
			else
			{
				if (ActiveBtn != null)
				{
					ActiveBtn.Show();
				}
				
				if (UnActiveBtn != null)
				{
					UnActiveBtn.Hide();
				}
			}
			
		}
	}
	
	/// <summary>
	/// Shows owned count over needed count, so 3 owned and 10 needed reads "3/10". Without mPackSet
	/// the owned count shows 0, and the buy button is hidden on every call that gets past the
	/// checks.
	/// </summary>
	public void RefreshConsumes()
	{
		if (mHorInfo == null || mHorConfig == null)
		{
			return;
		}

		var config = mHorInfo.GetStageConfig();
		if (config == null)
		{
			return;
		}

		UEHostHorcrux.HorcruxStageType curStageType = mHorInfo.GetStageType();

		int curNum = 0;
		if (mPackSet != null)
		{
			curNum = mPackSet.GetItemNum(config.up_need_item_id, true);
		}
		
		if(ItemNumLabel != null)
		{
			ItemNumLabel.text = curNum + "/" + config.up_need_item_num;
		}

		if (BuyBtn != null)
		{
			BuyBtn.Show(false);
		}
	}
	
	
	
	/// <summary>
	/// With at least one break attribute, tabs replace the single title: tab 0 shows AttrView and
	/// tab 1 the break list, through OnSelectAttributeCell.
	/// </summary>
	void RefreshAttributeTabView()
	{
		RefreshAttr();
		bool BreakUnLocked = RefreshBreakAttributeCells();
		if (AttributeTabView != null)
		{
			if (BreakUnLocked)
			{
				AttributeTabView.Show();
				AttributeTitleNode.Show(false);

				string[] tabLabelStrings = new string[2];
				for (int i = 0; i < tabLabelStrings.Length; i++)
				{
					// Tab captions come from string keys ending in 0 and 1.
					tabLabelStrings[i] = UEGlobal.GetString("COMMON_CULTIVATE_ATTRIBUTE_TAB" + i);
				}
				AttributeTabView.Init(tabLabelStrings, OnSelectAttributeCell);
				// CurSelectlIndex of -1 means no tab has been picked yet, so tab 0 is used;
				// otherwise the current tab is kept across refreshes.
				int CurTabIndex = AttributeTabView.CurSelectlIndex == -1 ? 0 : AttributeTabView.CurSelectlIndex;
				AttributeTabView.UpdateView(CurTabIndex);

			}
			else
			{
				AttributeTabView.Show(false);
				AttributeTitleNode.Show();
			}
		}
	}
	
	//武魂属性界面刷新
	public void RefreshAttr()
	{
		// Only cells marked IsOpen get a star count, read from HorcruxStars by the cell's type
		// index; an out-of-range index is skipped.
		if(mHorInfo == null)
		{
			return;
		}
		if (AttrView != null)
		{
			int cnt = AttrView.GetCellCount();
			for (int i = 0; i < cnt; i++)
			{
				DlgHorcruxAttrCell attrCell = AttrView.GetCell(i) as DlgHorcruxAttrCell;
				if (attrCell != null && attrCell.IsOpen)
				{
					int CurTypeIndex = attrCell.GetTypeIndex();
					if (CurTypeIndex >= 0 && CurTypeIndex < mHorInfo.HorcruxStars.Length)
					{
						int CurStar = mHorInfo.HorcruxStars[CurTypeIndex];
						attrCell.SetAttrStar(CurStar);
					}
				}
			}
		}
		
		if (AttrLst != null && PowerLabel != null)
		{
			// Each attribute adds its base power plus stars times the per-star gain, so base 100
			// with 4 stars at 15 each adds 160. Every break attribute's power is then added. A
			// total of 0 or less hides PowerNode and leaves the label text as it was.
			int fightPower = 0;
			int attrType = 0;
			for (int i = 0; i < AttrLst.Count; i++)
			{
				attrType = AttrLst[i].attrType;
				if (attrType >= 0 && attrType < mHorInfo.HorcruxStars.Length)
				{
					fightPower += AttrLst[i].fight_power_base 
						+ mHorInfo.HorcruxStars[attrType] * AttrLst[i].power_each_up;
				}
			}
			
			for (int i = 0; i < mBreakAttributes.Count; ++i)
			{
				fightPower += mBreakAttributes[i].GetFightPower();
			}
			
			if(fightPower > 0)
			{
				if(PowerNode != null)
				{
					PowerNode.SetActive(true);
				}
				PowerLabel.text = "+" + fightPower;
			}
			else
			{
				if(PowerNode != null)
				{
					PowerNode.SetActive(false);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Rebuilds the break list from scratch and reports whether anything is in it; a missing list
	/// or view also returns false, which hides the tabs.
	/// </summary>
	public bool RefreshBreakAttributeCells()
	{
		if (mBreakAttributes != null && BreakAttributeView != null)
		{
			BreakAttributeView.Clear();
			BreakAttributeView.Init( mBreakAttributes.Count, OnCreateBreakAttributeCell);
			BreakAttributeView.UpdateView();
			return mBreakAttributes.Count != 0;
		}
		return false;
	}
	
	void OnSelectAttributeCell(DlgGridCell cell, int index)
	{
		// Index 0 shows the base grid and 1 shows the break list; any other index hides both.
		if (AttrView != null)
			AttrView.Show(index == 0);
		if (BreakAttributeView != null)
			BreakAttributeView.Show(index == 1);
	}
	
	public void OnCreateBreakAttributeCell(DlgGridCell cell, int index)
	{
		DlgBreakAttributeCell attributeCell = cell as DlgBreakAttributeCell;
		if (attributeCell != null && mBreakAttributes != null)
		{
			attributeCell.Init(mBreakAttributes[index]);
		}
	}
	
	
	protected override void Tick()
	{
		base.Tick();
		
		// Time.deltaTime is in seconds, so multiplying by 1000 gives the milliseconds the counter
		// expects.
		uint dltTime = (uint)(Time.deltaTime * 1000);
		if (mAutoUpgrade == true
			&& mAutoUpgradeCounter != null
			&& mAutoUpgradeCounter.IncCounter(dltTime) == true)
		{
			// The counter restarts before the check, so a run of attempts keeps the same spacing.
			mAutoUpgradeCounter.Reset(false);
			// No info, or a failed check, switches auto mode off and unticks the box, so auto mode
			// stops by itself instead of retrying every period.
			if (mHorInfo == null || mHorInfo.CheckUpgrade(true) == false)
			{
				//停止自动升级
				mAutoUpgrade = false;
				if (AutoCheck != null)
				{
					AutoCheck.SetChecked(false, false);
				}
			}
			else
			{
				HorcruxUpgrade();
			}
		}
	}
	
	public override void OnHide()
	{
		base.OnHide();
		// Auto mode is cleared on hide, so reopening the panel starts with it off.
		mAutoUpgrade = false;
		if (AutoCheck != null)
		{
			AutoCheck.SetChecked(false, false);
		}
	}

	
	void BuyBtnOnClick()
	{
		// The dialog opens even without info or config; InitData is then skipped.
		DlgGeneralItemBuy dlg = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>();
		if(dlg != null && mHorInfo != null)
		{
			var config = mHorInfo.GetStageConfig();
			if(config != null)
			{
				dlg.InitData(config.up_need_item_id, -1);
			}
		}
	}
	
	
	void UpgradeBtnOnClick()
	{
		HorcruxUpgrade();
	}
	
	
	/// <summary>
	/// Same flow as BuyBtnOnClick, but for break_next_need_item_id.
	/// </summary>
	void BreakBuyBtnOnClick()
	{
		DlgGeneralItemBuy dlg = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>();
		if(dlg != null && mHorInfo != null)
		{
			var config = mHorInfo.GetStageConfig();
			if(config != null)
			{
				dlg.InitData(config.break_next_need_item_id,-1);
			}
		}
	}
	
	
	void ItemHoverOnClick()
	{
		// Shows the hover card for the current stage's upgrade item.
		var config = mHorInfo.GetStageConfig();
		if (config != null)
		{
			UIUtility.ShowIvtrItemHover(config.up_need_item_id, DlgEquipHover.From.Other);
		}
	}
	
	void AutoCheckOnClick(bool check)
	{
		// Only records the choice; Tick does the attempts.
		mAutoUpgrade = check;
	}
	
	/// <summary>
	/// Shared by the button and auto mode; nothing is sent unless CheckUpgrade(true) passes.
	/// </summary>
	void HorcruxUpgrade()
	{
		if(mHorInfo != null && mHorInfo.CheckUpgrade(true))
		{
			UEC2SCmd.HorcruxUpgrade(mHorId);
		}
	}
	
	void ActiveBtnOnClick()
	{
		// The buttons are not switched here; RefreshActive has to run once the active state
		// changes.
		UEC2SCmd.HorcruxActive(mHorId, true);
	}

	void UnActiveBtnOnClick()
	{
		UEC2SCmd.HorcruxActive(mHorId, false);
	}
	
	/// <summary>
	/// For this horcrux, stage info is redrawn only once the stage type is Max, so UpgradeNode
	/// gives way to MaxStageNode. Stars and power are always redrawn, and the open cell whose type
	/// index equals attrIndex plays its effect. Consumes are recounted even when horcruxId differs.
	/// </summary>
	public void HorcruxUpgradeRe(uint horcruxId, int attrIndex)
	{
		if(mHorInfo == null)
		{
			return;
		}
		if(horcruxId == mHorId)
		{
			if (mHorInfo.GetStageType() == UEHostHorcrux.HorcruxStageType.Max)
			{
				RefreshStageInfo();
			}
			RefreshAttr();
			if (AttrView != null)
			{
				int cnt = AttrView.GetCellCount();
				for (int i = 0; i < cnt; i++)
				{
					DlgHorcruxAttrCell attrCell = AttrView.GetCell(i) as DlgHorcruxAttrCell;
					if (attrCell != null && attrCell.IsOpen)
					{
						int CurTypeIndex = attrCell.GetTypeIndex();
						if (CurTypeIndex == attrIndex)
						{
							attrCell.PlayEffect();
						}
					}
				}
			}
		}
		RefreshConsumes();
	}
}
