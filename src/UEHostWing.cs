/*
 * Keeps the client-side record of the host player's wings: the unlocked wings with their state,
 * attribute values and quenching points, plus the list of time-limited activations. Server replies
 * (wing info, upgrade, break and time-limit activation) rebuild the UnLock records, with each
 * attribute value set to the config increment times the sub level, and then refresh DlgWing or
 * DlgWingMain if they exist. Query methods combine these lists with config tables, player level,
 * inventory, money and task counts to decide whether a wing can be unlocked, upgraded, broken,
 * time-activated or quenched. A quenching result is held in one of two slots: one waits for a
 * matching server confirmation, the other is kept for the UI until it is cleared. The
 * upgrade-success paths count active wings before and after the change, and on the change from
 * zero to one they ask to switch to that wing.
 */
using System.Collections.Generic;
using UEngine;

public enum WING_UI_TYPE
{
    /// <summary>
    /// Returned by GetWingUIType and GetUnSavedWingQuenchingDisPlayType when no display type can be
    /// found.
    /// </summary>
    InValid = -1,
    Inner_Score_Up = 0,        // 实力飙升
	Extern_Value_Up = 1,	   // 外域提升
	Other_Guild_War = 2,	   // 公会战(需取消)
	Other_Special = 3,		   // 独特翅膀
	ExternValueTimeLimitActive = 4,	// 限时翅膀中的外域激活部分
	InnerTimeLimitActive = 5,	// 限时翅膀中的内域激活部分
	Max = 6,
	// The two top tabs of DlgWingMain (ordinary and god wings): its red-point refresh casts the tab
	// index (FirstLevelTab) straight to this type, so they are 0 and 1.
	Wing = 0,
	GodWing = 1,
	/// <summary>
	/// Sentinel used by GetAllWingID, GetLevelOkID and GetCanQuenchingNum to mean no display-type
	/// filter.
	/// </summary>
	All = 10,
};

public class UEHostWing
{
	/// <summary>
	/// Holds the host's per-wing data: unlock records and time-limit activation records, both keyed
	/// by wing id.
	/// </summary>
	public class WingInfo
	{
		public class UnLock
		{
			public int id;		//wing
			public WING_STATE state;
			/// <summary>
			/// Ten entries, each incr_attr_each_up times the server sub level, e.g. increment 5 at
			/// sub level 3 gives 15. IsAttrFull compares these against attr_max_num.
			/// </summary>
			public int[] attrValue;
			public int bless;		// 如果是兑换翅膀这个个数有用
			public int item_index;	// 如果是普通翅膀，这个index有用
			public int stage;
			/// <summary>
			/// Number of entries in quenchingInfos. UpdateWingQuenchingPointInfo appends a point
			/// when the given index equals this count, and then raises the count.
			/// </summary>
			public int quench_point_conut;	// 最大32
			public List<UEGSS2CWingInfo.QuenchInfo> quenchingInfos = new List<UEGSS2CWingInfo.QuenchInfo>();
		}

		public class TimeInfo
		{
			public uint id;	// 翅膀的id
			/// <summary>
			/// A nonzero value counts as time-active in GetTimeActiveNum and blocks
			/// BeAcitveTimeLimit. An entry with 0 still counts as listed in
			/// BeInTimeLimitActiveList.
			/// </summary>
			public uint timeStamp;
		}

		public int curID;				// 当前的翅文件
		public int curSwitchID;			// 临时记录的当前翅膀
		public List<UnLock> lstUnlock = new List<UnLock>();
		public List<TimeInfo> lstTimeInfo = new List<TimeInfo>();

		/// <summary>
		/// Returns the first record with this id only if it is in the OK state; unlike
		/// GetUnlockInfo, records in upgrade or break state give null.
		/// </summary>
		public UnLock GetWingInfo(int wingID)
		{
			if (null != lstUnlock)
			{
				for (int index = 0; index < lstUnlock.Count; index++)
				{
					if (null != lstUnlock[index]
						&& lstUnlock[index].id == wingID
						&& lstUnlock[index].state == WING_STATE.WING_STATE_OK)
					{
						return lstUnlock[index];
					}
				}
			}
			return null;
		}
	};

	/// <summary>
	/// Created once in the constructor. Several methods index its lists without a null check.
	/// </summary>
	public WingInfo mInfo;

	/// <summary>
	/// A quenching result waiting for the server's confirmation. OnConfirmResult writes it into the
	/// wing's data only when the confirmation matches it.
	/// </summary>
	private UEGSS2CWingQuenchRe needToConfigrmresult = null;
	/// <summary>
	/// A quenching result the UI has not saved yet. Only the setter and ClearQuenchingUnSavedresult
	/// change it, and the two readers below leave it in place.
	/// </summary>
	private UEGSS2CWingQuenchRe unSavedQuenchingResult = null;
	
	public UEHostWing()
	{
		mInfo = new WingInfo();
	}

	/// <summary>
	/// Replaces any earlier pending result, so only the latest one can be confirmed.
	/// </summary>
	public void SetNeedToConfirmResult(UEGSS2CWingQuenchRe cmd)
	{
		needToConfigrmresult = cmd;
	}
	
	/// <summary>
	/// The confirmation must match the pending result on type, value, wing id and point index. A
	/// mismatch leaves the pending result in place and changes no wing data. A match applies the
	/// point and then clears the slot.
	/// </summary>
	public void OnConfirmResult(UEGSS2CWingQuenchResultConfirmRe cmd)
	{
		if (null != cmd && null != needToConfigrmresult && cmd.type == needToConfigrmresult.type && cmd.value == needToConfigrmresult.value && cmd.wing_tid == needToConfigrmresult.wing_tid && cmd.pointIndex == needToConfigrmresult.pointIndex)
		{
			UpdateWingQuenchingPointInfo(cmd.wing_tid, cmd.pointIndex, cmd.type, cmd.value);
			needToConfigrmresult = null;
		}
	}

	public void SetUnSavedQuenchingResult(UEGSS2CWingQuenchRe cmd)
	{
		unSavedQuenchingResult = cmd;
	}

	/// <summary>
	/// Returns the stored command through the ref argument without clearing it, so repeated calls
	/// keep returning true until ClearQuenchingUnSavedresult runs.
	/// </summary>
	public bool IsQuenchingResultUnSaved(ref UEGSS2CWingQuenchRe info)
	{
		if (null == unSavedQuenchingResult)
		{
			info = null;
			return false;
		}
		else
		{
			info = unSavedQuenchingResult;
			return true;
		}
	}

	public void ClearQuenchingUnSavedresult()
	{
		unSavedQuenchingResult = null;
	}
	
	/// <summary>
	/// A message with go_ahead of 0 or less only sets curID. Otherwise each entry builds a new
	/// UnLock that replaces the record with the same id or is appended. A missing wing or upgrade
	/// config stops the method at that entry, so later entries and the UI refresh below are
	/// skipped.
	/// </summary>
	public void SetWingInfo(UEGSS2CWingInfo cmd)
	{
		mInfo.curID = cmd.wingID;
		// Taken before merging so that the step from zero to one active wing can be detected
		// further down.
		int numBefore = GetCanWingNum();
		if (cmd.go_ahead > 0)
		{
			for (int i = 0; i < cmd.num; ++i)
			{
				WingInfo.UnLock info = new WingInfo.UnLock();
				info.id = cmd.Info[i].tid;
				info.stage = cmd.Info[i].stage;
				// Stage 2 maps to OK. Every other stage starts as UPGRADE and may be raised to
				// BREAK by the pass after the loop.
				info.state = (cmd.Info[i].stage == 2) ? WING_STATE.WING_STATE_OK : WING_STATE.WING_STATE_UPGRADE;
				info.attrValue = new int[10];
				
				WING_CONFIG wingCfg = UEDataUtil.GetWingConfig((uint)info.id);
				if (null == wingCfg)
				{
					return;
				}
				WING_UPGRADE_CONFIG cfg = UEDataUtil.GetWingUpgradeConfig(wingCfg.upgrade_tid);
				if (null == cfg)
				{
					return;
				}
				
				for (int j = 0; j < 10; j++)
				{
					info.attrValue[j] = cfg.attr_item[j].incr_attr_each_up * cmd.Info[i].sub_level[j];
				}
				
				info.bless = cmd.Info[i].bless;		// 兑换翅膀加载祝福条数
				info.item_index = cmd.Info[i].item_index;
				info.quench_point_conut = cmd.Info[i].quench_point_conut;
				
				// The server's quench points are copied only when the count is positive; otherwise
				// the new record keeps an empty list.
				if (info.quench_point_conut > 0)
				{
					info.quenchingInfos.AddRange(cmd.Info[i].quenchingInfos);
				}

				bool bPre = false;
				for (int j = 0; j < mInfo.lstUnlock.Count; j++)
				{
					if (mInfo.lstUnlock[j].id == info.id)
					{
						mInfo.lstUnlock[j] = info;
						bPre = true;
						break;
					}
				}
				if (bPre == false)
				{
					mInfo.lstUnlock.Add(info);
				}
				
				// Re-sorting after every merge keeps lstUnlock in the order of
				// UIDataUtil.GetLstWing, which GetWingCellData relies on for its first section.
				mInfo.lstUnlock.Sort(SortByIndex);
				
				DlgWing dlg = UEGlobal.GetUIMan().GetDialog<DlgWing>();
				// On page 3 with a wing selected, the break panel is refreshed from the selected
				// wing's record after each entry.
				if (null != dlg && dlg.mNowPage == 3 && dlg.mCurSelWingID > 0)
				{
					WingInfo.UnLock unlockInfo = GetUnlockInfo(dlg.mCurSelWingID);
					dlg.BreakSet(unlockInfo);
				}
			}

			// Any UPGRADE record below stage 2 whose open attributes all reached their maximum
			// becomes BREAK. IsAttrFull also sets BREAK for such records as a side effect.
			for (int j = 0; j < mInfo.lstUnlock.Count; j++)
			{
				if (IsAttrFull(mInfo.lstUnlock[j].id) && mInfo.lstUnlock[j].state == WING_STATE.WING_STATE_UPGRADE
                    && mInfo.lstUnlock[j].stage < 2)
				{
					// 属性都升满了
					mInfo.lstUnlock[j].state = WING_STATE.WING_STATE_BREAK;
				}
			}
			
			// A single entry with purpose 1 is a new unlock. It gets a fresh cell in UPGRADE
			// state, named from the UI data list.
			if (cmd.num == 1 && cmd.purpose == 1)//有发生翅膀的解锁
			{
				WingCell cell = new WingCell();
				cell.wingID = cmd.Info[0].tid;
				cell.state = WING_STATE.WING_STATE_UPGRADE;
				cell.isActive = false;
				
				List<UIDataWing> lstData = UIDataUtil.GetLstWing();
				for (int j = 0; j < lstData.Count; j++)
				{
					if (cell.wingID == lstData[j].tid)
					{
						cell.name = lstData[j].name;
						break;
					}
				}
				DlgWing dlg = UEGlobal.GetUIMan().GetDialog<DlgWing>();
				if (null != dlg)
				{
					bool bHas = false;
					// Only an existing dialog cell is replaced. If the wing has no cell, nothing
					// is added and the upgrade panel is not refreshed.
					for (int j = 0; j < dlg.cellData.Count; j++)
					{
						if (dlg.cellData[j].wingID == cmd.Info[0].tid)
						{
							dlg.cellData[j] = cell;
							bHas = true;
							break;
						}
					}
					int numAfter = GetCanWingNum();
					// The first OK wing makes RequestWing send a switch to it. A missing host user
					// ends the whole method here.
					if (numBefore == 0 && numAfter == 1)
					{
						UEHostPlayer player = UEGlobal.GetHostPlayer();
						if (null != player)
						{
                            UEHostUser hostUser = UEGlobal.GetHostUser();
                            if (null == hostUser)
							{
								return;
							}
                            hostUser.HostWing.RequestWing(1, cmd.Info[0].tid);
						}
					}
					
					// Stays 0 if the id is not found, so the first record would be shown.
					int index = 0;
					for (int j = 0; j < mInfo.lstUnlock.Count; j++)
					{
						if (mInfo.lstUnlock[j].id == cmd.Info[0].tid)
						{
							index = j;
							break;
						}
					}
					dlg.RefreshGold();
					dlg.ShowMsgTip(5);

					if (bHas)
					{
						dlg.UpgradeSet(mInfo.lstUnlock[index]);
						dlg.UpdateLeftScroll();
					}
				}
				
				// Reports ownership with the wing's stage to UEGrowthyMan when the record exists.
				WingInfo.UnLock unlockinfo = GetUnlockInfo(cmd.Info[0].tid);
				if (null != unlockinfo)
				{
					UEGrowthyMan.SendUserItemInfo(GROWTHY_USERITEM_CLASS.WING, GROWTHY_USERITEM_STATETYPE.OWN, cmd.Info[0].tid.ToString(), GetUnlockInfo(cmd.Info[0].tid).stage.ToString());
				}
			}
			else if (cmd.num == 0 && cmd.wingID > 0)
			{
				// 翅膀刷新
				// 1 更新左边的list
				
				DlgWing dlg = UEGlobal.GetUIMan().GetDialog<DlgWing>();
				// With no entries and a positive wing id, the message only refreshes the dialog's
				// switch button for that wing.
				if (null != dlg)
				{
					dlg.UpdateSwitchBtn(cmd.wingID);
				}
			}
			else
			{
				DlgWing dlg = UEGlobal.GetUIMan().GetDialog<DlgWing>();
				// Any other message shape, such as several entries or a purpose other than 1,
				// re-initialises the visible dialog at the cell returned by GetFirstCanDo.
				if (null != dlg && dlg.IsShow())
				{
					int firstId = dlg.GetFirstCanDo();
					dlg.UIInit(dlg.cellData[firstId].wingID);
				}
			}
		}
	}

	/// <summary>
	/// Ignores wings that are not already in lstUnlock. The replacement record carries only id,
	/// UPGRADE state, attrValue and item_index, so the old record's bless, stage and quenching data
	/// are not kept.
	/// </summary>
	public void SetUpgradeInfo(UEGSS2CWingTrain_Re cmd)
	{
		WingInfo.UnLock info = GetUnlockInfo(cmd.wingID);
		if (null == info)
		{
			return;
		}
		WING_CONFIG wingCfg = UEDataUtil.GetWingConfig((uint)cmd.wingID);
		if (null == wingCfg)
		{
			return;
		}
		WING_UPGRADE_CONFIG cfg = UEDataUtil.GetWingUpgradeConfig(wingCfg.upgrade_tid);
		if (null == cfg)
		{
			return;
		}
		WingInfo.UnLock unlock = new WingInfo.UnLock();
		unlock.id = cmd.wingID;
		unlock.state = WING_STATE.WING_STATE_UPGRADE;
		unlock.attrValue = new int[10];
		for (int i = 0; i < 10; ++i)
		{
			unlock.attrValue[i] = cfg.attr_item[i].incr_attr_each_up * cmd.sub_level[i];
		}
		
		unlock.item_index = cmd.item_index;

		// openNumIndex ends as the number of open attributes up to and including the first changed
		// one, minus one. For example, with open flags 1,0,1 and a change at index 2, it is
		// incremented at 0 and 2 and ends at 1.
		int changIndex = -1;
		int openNumIndex = -1;
		for (int i = 0; i < mInfo.lstUnlock.Count; ++i)
		{
			if (mInfo.lstUnlock[i].id == cmd.wingID)
			{
				// 要判断哪个属性发生了变化
				for (int j = 0; j < 10; j++)
				{
					// Counting comes before the change test, so the changed attribute itself is
					// counted when it is open.
					if (cfg.attr_item[j].is_open_attr > 0)
					{
						openNumIndex++;
					}
					
					if (mInfo.lstUnlock[i].attrValue[j] != unlock.attrValue[j])
					{
						changIndex = j;
						break;
					}
				}
				mInfo.lstUnlock[i] = unlock;
				break;
			}
		}
		
		DlgWing dlg = UEGlobal.GetUIMan().GetDialog<DlgWing>();
		if (null != dlg)
		{
			// The new record is already in the list with stage 0, so when its attributes are full
			// IsAttrFull also switches it to BREAK before BreakSet shows it.
			if (IsAttrFull(unlock.id))
			{
				dlg.FireEffect = false;
				dlg.UITweenPlay(unlock.id, 0);
				dlg.BreakSet(unlock);
			}
			else
			{
				// The upgrade animation and panel update run only for the wing currently selected
				// in the dialog.
				if (cmd.wingID == dlg.mCurSelWingID)
				{
					dlg.FireCellTween();
					dlg.UpgradeSet(unlock);
					if (openNumIndex != -1)
					{
						dlg.UpgradeBack(openNumIndex);
					}
				}
			}
			
			dlg.RefreshGold();
		}
	}
	
	/// <summary>
	/// bSucceed chooses the path. A failed break keeps the wing in BREAK with the returned bless; a
	/// successful one moves it to OK and may switch the equipped wing.
	/// </summary>
	public void SetBreakInfo(UEGSS2CWingUpgrade_Re cmd)
	{
		if (!cmd.bSucceed)
		{
			// The failure path needs both configs; if either is missing the whole message is
			// dropped.
			WING_CONFIG wingCfg = UEDataUtil.GetWingConfig((uint)cmd.wingID);
			if (null == wingCfg)
			{
				return;
			}
			WING_UPGRADE_CONFIG cfg = UEDataUtil.GetWingUpgradeConfig(wingCfg.upgrade_tid);
			if (null == cfg)
			{
				return;
			}
			
			WingInfo.UnLock info = new WingInfo.UnLock();
			info.id = cmd.wingID;
			info.state = WING_STATE.WING_STATE_BREAK;
			info.attrValue = new int[10];
			for (int i = 0; i < 10; i++)
			{
				info.attrValue[i] = cmd.sub_level[i] * cfg.attr_item[i].incr_attr_each_up;
			}
			info.bless = cmd.bless;
			
			// Replaces an existing record only. An id not in lstUnlock is not added.
			for (int i = 0; i < mInfo.lstUnlock.Count; i++)
			{
				if (mInfo.lstUnlock[i].id == cmd.wingID)
				{
					mInfo.lstUnlock[i] = info;
					break;
				}
			}
			
			DlgWing dlg = UEGlobal.GetUIMan().GetDialog<DlgWing>();
			if (null != dlg)
			{
				dlg.FireBreakEffect();
				dlg.EffectFly(cmd.bless);
				dlg.BreakSet(info);
				dlg.ShowMsgTip(1);
				dlg.RefreshGold();
			}
		}
		else
		{
			WingInfo.UnLock info = new WingInfo.UnLock();
			info.id = cmd.wingID;
			info.state = WING_STATE.WING_STATE_OK;
			info.attrValue = new int[10];
			// The success path does not require the config; without it the raw sub levels are
			// stored.
			WING_UPGRADE_CONFIG cfg = GetUpgradeConfigByID(cmd.wingID);
			for (int i = 0; i < 10; i++)
			{
				// On success the attribute array holds the sub levels multiplied by the increment,
				// as on the other paths.
				info.attrValue[i] = (null != cfg) ? cmd.sub_level[i] * cfg.attr_item[i].incr_attr_each_up : cmd.sub_level[i];
			}
			info.bless = cmd.bless;

			int numBefore = GetCanWingNum();
			
			for (int i = 0; i < mInfo.lstUnlock.Count; i++)
			{
				if (mInfo.lstUnlock[i].id == cmd.wingID)
				{
					mInfo.lstUnlock[i] = info;
					break;
				}
			}

			int numAfter = GetCanWingNum();
			int timeActiveNum = GetTimeActiveNum();

			bool bRequest = false;
			// The automatic switch happens only when this break makes the first OK wing and no
			// wing is time-active. bRequest tells OKSet whether that switch was sent.
			if (numBefore == 0 && numAfter == 1 && timeActiveNum == 0)
			{
				UEHostPlayer player = UEGlobal.GetHostPlayer();
				if (null != player)
				{
                    UEHostUser hostUser = UEGlobal.GetHostUser();
                    if (null == hostUser)
					{
						return;
					}
                    hostUser.HostWing.RequestWing(1, cmd.wingID);
					bRequest = true;
				}
			}

			WingCell cell = new WingCell();
			cell.wingID = cmd.wingID;
			cell.isActive = false;
			List<UIDataWing> lstData = UIDataUtil.GetLstWing();
			for (int j = 0; j < lstData.Count; j++)
			{
				if (cell.wingID == lstData[j].tid)
				{
					cell.name = lstData[j].name;
					break;
				}
			}
			DlgWing dlg = UEGlobal.GetUIMan().GetDialog<DlgWing>();
			if (null != dlg)
			{
				for (int i = 0; i < dlg.cellData.Count; i++)
				{
					if (dlg.cellData[i].wingID == cmd.wingID)
					{
						dlg.cellData[i] = cell;
						break;
					}
				}
				dlg.OKSet(info, bRequest);
				dlg.StopLoopEffect();
			}
			// The quenching tab is refreshed because only OK wings can be quenched, and this wing
			// just became OK.
			DlgWingMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgWingMain>();
			if (null != dlgMain)
			{
				dlgMain.ReFreshQuenchingTab();
			}
		}
	}

	/// <summary>
	/// Counts records in OK state. Callers compare the count before and after a change to find the
	/// first active wing.
	/// </summary>
	public int GetCanWingNum()
	{
		int num = 0;
		for (int i = 0; i < mInfo.lstUnlock.Count; i++)
		{
			WingInfo.UnLock unlockInfo = mInfo.lstUnlock[i];
			if (unlockInfo.state == WING_STATE.WING_STATE_OK)
			{
				num ++;
			}
		}
		return num;
	}

	/// <summary>
	/// True when the wing is in lstUnlock and every open attribute equals attr_max_num exactly. For
	/// example, a maximum of 100 with a value of 100 is full and 90 is not. Closed attributes are
	/// ignored, and an absent wing gives false. As a side effect, the first record with this id
	/// below stage 2 is set to BREAK.
	/// </summary>
	public bool IsAttrFull(int id)
	{
		bool bRet = false;
		WING_CONFIG wingCfg = UEDataUtil.GetWingConfig((uint)id);
		if (null == wingCfg)
		{
			bRet = false;
		}
		WING_UPGRADE_CONFIG cfg = UEDataUtil.GetWingUpgradeConfig(wingCfg.upgrade_tid);
		if (null == cfg)
		{
			bRet = false;
		}
		
		bool bPre = false;
		bool bFull = true;
		for (int i = 0; i < mInfo.lstUnlock.Count; i++)
		{
			if (mInfo.lstUnlock[i].id == id)
			{
				bPre = true;
				
				for (int j = 0; j < 10; j++)
				{
					if (cfg.attr_item[j].is_open_attr > 0 && 
					    cfg.attr_item[j].attr_max_num != mInfo.lstUnlock[i].attrValue[j])
					{
						bFull = false;
						break;
					}
				}
			}
		}
		
		bRet = bPre && bFull;
		
		if (bRet)
		{
			for (int i = 0; i < mInfo.lstUnlock.Count; i++)
			{
				if (mInfo.lstUnlock[i].id == id && mInfo.lstUnlock[i].stage < 2)
				{
					mInfo.lstUnlock[i].state = WING_STATE.WING_STATE_BREAK;
					break;
				}
			}
		}
		
		return bRet;
	}

	/// <summary>
	/// Reports the display type of the wing in the unsaved quenching result, or InValid when there
	/// is none.
	/// </summary>
	public WING_UI_TYPE GetUnSavedWingQuenchingDisPlayType()
	{
		if (null != unSavedQuenchingResult)
		{
			return GetWingUIType(unSavedQuenchingResult.wing_tid);
		}
		else
		{
			return WING_UI_TYPE.InValid;
		}
	}
	/// <summary>
	/// Negative ids and ids missing from the UI data give InValid. Otherwise the first matching
	/// entry's disPlayType is cast to the enum.
	/// </summary>
	public WING_UI_TYPE GetWingUIType(int wingId)
	{
		if (wingId < 0)
		{
			return WING_UI_TYPE.InValid;
		}
		
		List<UIDataWing> uiData = UIDataUtil.GetLstWing();
		if (null != uiData)
		{
			for (int i = 0, count = uiData.Count; i < count; i++)
			{
				if (null != uiData[i] && uiData[i].tid == wingId)
				{
					return (WING_UI_TYPE) uiData[i].disPlayType;
				}
			}
		}
		
		return WING_UI_TYPE.InValid;
	}

	/// <summary>
	/// Keeps the UI data order. With All, every non-null entry is included; otherwise only entries
	/// whose disPlayType equals the type.
	/// </summary>
	public List<int> GetAllWingID(WING_UI_TYPE type = WING_UI_TYPE.All)
	{
		List<int> lstID = new List<int>();
		List<UIDataWing> lstData = UIDataUtil.GetLstWing();
		if (null != lstData)
		{
			for (int i = 0; i < lstData.Count; i++)
			{
				if (null != lstData[i])
				{
					bool bNeed = false;
					
					if (type == WING_UI_TYPE.All)
					{
						bNeed = true;
					}
					else if ((int)type == lstData[i].disPlayType)
					{
						bNeed = true;
					}
					
					if (bNeed)
					{
						lstID.Add((int)lstData[i].tid);
					}
				}
			}
		}
		return lstID;
	}

	/// <summary>
	/// Filters like GetAllWingID and also requires a wing config and player level at least
	/// unlock_level. With no host player the list is empty. Unlock state is not checked.
	/// </summary>
	public List<int> GetLevelOkID(WING_UI_TYPE type = WING_UI_TYPE.All)
	{
		List<int> lstID = new List<int>();
		List<UIDataWing> lstData = UIDataUtil.GetLstWing();
		UEHostPlayer player = UEGlobal.GetHostPlayer();
		if (null != lstData)
		{
			for (int i = 0; i < lstData.Count; i++)
			{
				if (null != lstData[i])
				{
					bool bNeed = false;

					if (type == WING_UI_TYPE.All)
					{
						bNeed = true;
					}
					else if ((int)type == lstData[i].disPlayType)
					{
						bNeed = true;
					}

					if (bNeed)
					{
						WING_CONFIG wingCfg = UEDataUtil.GetWingConfig(lstData[i].tid);
						if (null != wingCfg
							&& null != player
							&& player.Level >= wingCfg.unlock_level)
						{
							lstID.Add((int)lstData[i].tid);
						}
					}
				}
			}
		}

		return lstID;
	}
	
	/// <summary>
	/// Orders records by their position in the UI data list. An id missing from that list keeps
	/// position -1 and so sorts ahead of listed ones.
	/// </summary>
	private int SortByIndex(WingInfo.UnLock info1, WingInfo.UnLock info2)
	{
		int index1 = -1;
		int index2 = -1;
		List<UIDataWing> lstInfo = UIDataUtil.GetLstWing();
		
		for (int i = 0; i < lstInfo.Count; i++)
		{
			if (info1.id == lstInfo[i].tid)
			{
				index1 = i;
			}
			if (info2.id == lstInfo[i].tid)
			{
				index2 = i;
			}
		}
		return index1 < index2 ? -1 : 1;
	}

	/// <summary>
	/// Builds cells in two passes: first every unlock record in stored order with its own state,
	/// then each level-eligible wing without a record, as LOCKED.
	/// </summary>
	public List<WingCell> GetWingCellData()
	{
		List<WingCell> lstCell = new List<WingCell>();
		List<int> lstIDInLevel = GetLevelOkID();
		// 1 按Unlock里面的数据生成
		for (int i = 0; i < mInfo.lstUnlock.Count; i++)
		{
			WingCell item = new WingCell();
			item.state = mInfo.lstUnlock[i].state;
			item.wingID = mInfo.lstUnlock[i].id;
			lstCell.Add(item);
		}
		
		// 2 根据等级的方式生成
		for (int i = 0; i < lstIDInLevel.Count; i++)
		{
			bool bIn = true;
			for (int j = 0; j < mInfo.lstUnlock.Count; j++)
			{
				if (mInfo.lstUnlock[j].id == lstIDInLevel[i])
				{
					bIn = false;
				}
			}
			
			if (bIn)
			{
				WingCell cell = new WingCell();
				cell.state = WING_STATE.WING_STATE_LOCKED;
				cell.wingID = lstIDInLevel[i];
				lstCell.Add(cell);
			}
		}
		
		return lstCell;
	}

	/// <summary>
	/// First lists OK wings that have a quenching config. Then it adds, as LOCKED, level-eligible
	/// wings with a quenching config that are not OK, including wings that have a record in upgrade
	/// or break state.
	/// </summary>
	public List<WingCell> GetAllCanQuenchingCellData()
	{
		List<WingCell> lstCell = new List<WingCell>();
		List<int> lstIDInLevel = GetLevelOkID();
		// 1 按Unlock里面的数据生成
		if (null != mInfo && null != mInfo.lstUnlock)
		{
			for (int i = 0; i < mInfo.lstUnlock.Count; i++)
			{
				if (null != mInfo.lstUnlock[i] && mInfo.lstUnlock[i].state == WING_STATE.WING_STATE_OK) // 只有激活了的翅膀才能洗练
				{
					WING_QUENCHING_CONFIG wingQuenchingCfg = UEDataUtil.GetWingQuenchingConfig((uint) mInfo.lstUnlock[i].id);
					if (null != wingQuenchingCfg)
					{
						WingCell item = new WingCell();
						item.state = WING_STATE.WING_STATE_OK;
						item.wingID = mInfo.lstUnlock[i].id;
						lstCell.Add(item);
					}
				}
			}
		}
		
		// 2 根据等级的方式生成 // 只有位于lstUnlock的翅膀才能洗练，等级再高都只是得到提示，不能洗练
		for (int i = 0; i < lstIDInLevel.Count; i++)
		{
			bool bIn = true;
			for (int j = 0; j < mInfo.lstUnlock.Count; j++)
			{
				if (mInfo.lstUnlock[j].id == lstIDInLevel[i] && mInfo.lstUnlock[j].state == WING_STATE.WING_STATE_OK)
				{
					bIn = false;
				}
			}
			
			if (bIn)
			{
				WING_QUENCHING_CONFIG wingQuenchingCfg = UEDataUtil.GetWingQuenchingConfig((uint) lstIDInLevel[i]);
				if (null != wingQuenchingCfg)
				{
					WingCell cell = new WingCell();
					cell.state = WING_STATE.WING_STATE_LOCKED;
					cell.wingID = lstIDInLevel[i];
					lstCell.Add(cell);
				}
			}
		}
		
		return lstCell;
	}

	/// <summary>
	/// Checks in order and returns false at the first failure: an OK record, level eligibility, a
	/// quenching config, money at least the fee, enough consume items, and at least one element
	/// wing in the pack.
	/// </summary>
	public bool isWingCanQuenching(int wingID)
	{
		WingInfo.UnLock unlockinfo = GetWingInfo(wingID);
		if (null == unlockinfo)
		{
			return false;
		}
		List<int> lstIDInLevel = GetLevelOkID();
		// 1.角色是否满足洗练等级限制
		if (null == lstIDInLevel)
		{
			return false;
		}
		
		bool isUnLocked = false;
		for (int i = 0; i < lstIDInLevel.Count; i++)
		{
			if (lstIDInLevel[i] == wingID)
			{
				isUnLocked = true;
				break;
			}
		}
		
		if (!isUnLocked)
		{
			return false;
		}

		// 2.角色是否满足洗练消耗材料和金币限制
		WING_QUENCHING_CONFIG wingQuenchingCfg = UEDataUtil.GetWingQuenchingConfig((uint) wingID);
		if (null == wingQuenchingCfg)
		{
			return false;
		}		
		int costGold = wingQuenchingCfg.fee;
		// Without a treasure object the money counts as 0, so any positive fee fails.
		long hostGold = (null != UEGlobal.GetHostTreasure()) ? UEGlobal.GetHostTreasure().Money : 0;		
		if (costGold > hostGold) 
		{
			return false;
		}
		
		int costNumber = wingQuenchingCfg.consumeItemNum;
		int hostNumber = (null != UEGlobal.GetHostPackSet()) ? UEGlobal.GetHostPackSet().GetItemNum((uint) wingQuenchingCfg.consumeItemTid, true) : 0;
		if (costNumber > hostNumber)
		{
			return false;
		}
		
		// 3.角色是否拥有属性翅膀
		if (!DoesHostHaveAnyElementWing())
		{
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Counts OK wings that have a quenching config. With a specific type, the wing's UI data must
	/// also exist and match that display type.
	/// </summary>
	public int GetCanQuenchingNum(WING_UI_TYPE type = WING_UI_TYPE.All)
	{
		if (null != mInfo && null != mInfo.lstUnlock)
		{
			int num = 0;
			for (int i = 0; i < mInfo.lstUnlock.Count; i++)
			{
				WingInfo.UnLock unlockInfo = mInfo.lstUnlock[i];
				if (null != unlockInfo)
				{
					if (type != WING_UI_TYPE.All)
					{
						UIDataWing wingUIData = GetWingUIData(unlockInfo.id);
						if (null != wingUIData
						    && wingUIData.disPlayType == (int) type
							&& unlockInfo.state == WING_STATE.WING_STATE_OK
						    && null != UEDataUtil.GetWingQuenchingConfig((uint) unlockInfo.id))
						{
							num ++;
						}
					}
					else if (unlockInfo.state == WING_STATE.WING_STATE_OK
					    && null != UEDataUtil.GetWingQuenchingConfig((uint) unlockInfo.id))
						{
							num ++;
						}
				}
			}
			return num;
		}
		return 0;
	}

	public UIDataWing GetWingUIData(int wingId)
	{
		List<UIDataWing> uiData = UIDataUtil.GetLstWing();
		if (null != uiData)
		{
			for (int i = 0, count = uiData.Count; i < count; i++)
			{
				if (null != uiData[i] && uiData[i].tid == wingId)
				{
					return uiData[i];
				}
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Goes through the configured element wing ids and returns true at the first one the pack
	/// holds at least one of.
	/// </summary>
	public bool DoesHostHaveAnyElementWing()
	{
		SPECIAL_ID_CONFIG cfg = UEDataUtil.GetSpecialIDConfig();
		if (null != cfg)
		{ 
			int[] eleWing = cfg.element_wing_tid;
			if (null != eleWing)
			{
				for (int i = 0; i < eleWing.Length; i++)
				{
					int hostNumber = (null != UEGlobal.GetHostPackSet()) ? UEGlobal.GetHostPackSet().GetItemNum((uint)eleWing[i], true) : 0;
					if (hostNumber > 0)
					{
						return true;
					}
				} 
			}
		}
		
		return false;
	}
	
	public void UpdateWingQuenchingPointInfo(int wingTid, int pointIndex, int type, int value)
	{
		if (null == mInfo && pointIndex < 0)
		{
			return;
		}
		
		// Only types 0 to 4 and non-negative values are accepted.
		if (type < 0 || type >= 5 || value < 0)
		{
			return;
		}
		
		WING_QUENCHING_CONFIG wingQuenchingCfg = UEDataUtil.GetWingQuenchingConfig((uint) wingTid);
		if (null == wingQuenchingCfg)
		{
			return;
		}
		
		// Only OK wings are found here, so points on wings in other states are never updated.
		WingInfo.UnLock unlockInfo = mInfo.GetWingInfo(wingTid);
		if (null == unlockInfo)
		{
			return;
		}
		
		if (null != unlockInfo.quenchingInfos)
		{
			// An index below the count overwrites that point. An index equal to the count appends
			// if the config allows, e.g. with count 2 and config 3, index 2 is added and the count
			// becomes 3, after which index 3 is refused.
			if (pointIndex < unlockInfo.quench_point_conut) 
			{
				unlockInfo.quenchingInfos[pointIndex].type = type;
				unlockInfo.quenchingInfos[pointIndex].value = value;
			}
			else if (pointIndex == unlockInfo.quench_point_conut)
			{
				if (pointIndex >= wingQuenchingCfg.quench_point_count)
				{
					return;
				}
				else
				{
					UEGSS2CWingInfo.QuenchInfo quenchingInfo = new UEGSS2CWingInfo.QuenchInfo();
					quenchingInfo.type = type;
					quenchingInfo.value = value;
					
					unlockInfo.quenchingInfos.Add(quenchingInfo);
					unlockInfo.quench_point_conut ++;
				}
			}
			else
			{
				BelraVex.UELogMan.LogError("Wrong QuenchingPoint Index: " + pointIndex + " for Wing: " + wingTid, BelraVex.LoggerFile.LF_DEFAULT);
				return;
			}
		}
	}

	public WingInfo.UnLock GetWingInfo(int Tid)
	{
		if (null == mInfo)
		{
			return null;
		}
		else
		{
			return mInfo.GetWingInfo(Tid);
		}
	}

	/// <summary>
	/// Returns 0 for wings that are not listed, the same as a listed wing with a zero timestamp.
	/// </summary>
	public uint GetActiveTimeStamp(uint wingID)
	{
		uint timestamp = 0;
		for (int i = 0; i < mInfo.lstTimeInfo.Count; i++)
		{
			if (wingID == mInfo.lstTimeInfo[i].id)
			{
				timestamp = mInfo.lstTimeInfo[i].timeStamp;
				break;
			}
		}
		return timestamp;
	}

	/// <summary>
	/// Requires a wing config and an unlock record in OK state.
	/// </summary>
	public bool CanCurWingBeCalled(int wingID)
	{
		bool bCan = false;
		// 判断wingID是否合法
		WING_CONFIG cfg = UEDataUtil.GetWingConfig((uint)wingID);
		if (null == cfg)
		{
			return bCan;
		}
		
		// 从解锁列表中去判断
		WingInfo.UnLock info = GetUnlockInfo(wingID);
		if (null != info
			&& info.state == WING_STATE.WING_STATE_OK)
		{
			bCan = true;
		}
		
		return bCan;
	}

	// 返回unlock的WingInfo,若无，则返回null
	public WingInfo.UnLock GetUnlockInfo(int id)
	{
		// Unlike GetWingInfo there is no state filter; the first record with the id is returned
		// whatever its state.
		for (int i = 0; i < mInfo.lstUnlock.Count; i++)
		{
			if (mInfo.lstUnlock[i].id == id)
			{
				return mInfo.lstUnlock[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Goes through the wing config's upgrade_tid; null if either lookup fails.
	/// </summary>
	public WING_UPGRADE_CONFIG GetUpgradeConfigByID(int id)
	{
		WING_CONFIG cfg = UEDataUtil.GetWingConfig((uint)id);
		if (null == cfg)
		{
			return null;
		}

		WING_UPGRADE_CONFIG upCfg = UEDataUtil.GetWingUpgradeConfig(cfg.upgrade_tid);
		return upCfg;
	}

	public bool BeAcitveTimeLimit(int id)
	{
		//  判断激活的时限,0不可激活，1可激活
		bool bCanActive = true;
		// Only a listed entry with a nonzero timestamp gives false; unlisted wings and zero
		// timestamps give true.
		for (int i = 0; i < mInfo.lstTimeInfo.Count; i++)
		{
			if (id == mInfo.lstTimeInfo[i].id &&  mInfo.lstTimeInfo[i].timeStamp > 0)
			{
				bCanActive = false;
				break;
			}
		}
		return bCanActive;
	}

	public int GetWingAttrOpenNum(int id)
	{
		// The argument is used directly as the upgrade config id, without going through the wing
		// config as GetUpgradeConfigByID does.
		WING_UPGRADE_CONFIG cfg = UEDataUtil.GetWingUpgradeConfig((uint)id);
		if (null == cfg)
		{
			return 0;
		}
		int num = 0;
		for (int i = 0; i < cfg.attr_item.Length; i++)
		{
			if (cfg.attr_item[i].is_open_attr > 0)
			{
				num++;
			}
		}
		return num;
	}

	//判断前置是否全部激活
	public bool IsFrontOK(uint id)
	{
		bool bOK = false;
		// Checks one prerequisite wing id: it must have a record in OK state.
		for (int i = 0; i < mInfo.lstUnlock.Count; i++)
		{
			if (mInfo.lstUnlock[i].id == id
				&& mInfo.lstUnlock[i].state == WING_STATE.WING_STATE_OK)
			{
				bOK = true;
				break;
			}
		}
		return bOK;
	}

	/// <summary>
	/// Counts time entries with a nonzero timestamp; entries with 0 are not counted.
	/// </summary>
	public int GetTimeActiveNum()
	{
		int num = 0;
		for (int i = 0; i < mInfo.lstTimeInfo.Count; i++)
		{
			if (mInfo.lstTimeInfo[i].timeStamp > 0)
			{
				num ++;
			}
		}
		return num;
	}
	
	public void SetWingTimeLimitActiveInfo(UEGSS2CWing_Time_Limit_Active cmd)
	{
		// Upserts each entry by id, so a later message overwrites an earlier timestamp for the
		// same wing.
		for (int i = 0; i < cmd.num; i++)
		{
			WingInfo.TimeInfo info = new WingInfo.TimeInfo();
			info.id = cmd.info[i].ID;
			info.timeStamp = (uint)cmd.info[i].timeStamp;
			
			bool bContain = false;
			for (int j = 0; j < mInfo.lstTimeInfo.Count; j++)
			{
				if (mInfo.lstTimeInfo[j].id == info.id)
				{
					mInfo.lstTimeInfo[j] = info;
					bContain = true;
					break;
				}
			}
			if (!bContain)
			{
				mInfo.lstTimeInfo.Add(info);
			}
		}
		
		// Only single-entry messages touch the equipped wing or the dialog. With a zero timestamp,
		// if the host's current wing cannot be called, WingID moves to the first OK wing in list
		// order that is not the current one.
		if (cmd.num == 1)// 处理
		{
			// 如果原先的翅膀是限时，激活的翅膀不是限时，需要改变
			if (0 == cmd.info[0].timeStamp)// 非限时激活
			{
				// 改完ID时，自动 发送过去
				for (int i = 0; i < mInfo.lstUnlock.Count; i++)
				{
					if (!CanCurWingBeCalled((int)(UEGlobal.GetHostPlayer().WingID)) &&
					    CanCurWingBeCalled(mInfo.lstUnlock[i].id)
					    && UEGlobal.GetHostPlayer().WingID != mInfo.lstUnlock[i].id)
					{
						UEGlobal.GetHostPlayer().WingID = (uint)mInfo.lstUnlock[i].id;
						break;
					}
				}
			}
			
			DlgWing dlg = UEGlobal.GetUIMan().GetDialog<DlgWing>();
			if (null != dlg)
			{
				dlg.UpdateLeftScroll();
				dlg.SetLimitActiveShow((int)cmd.info[0].ID);
			}
		}
	}

	/// <summary>
	/// Only oper 1 sends the switch command. For any oper, equipping is reported to UEGrowthyMan
	/// whenever the wing has an unlock record.
	/// </summary>
	public void RequestWing(byte oper, int wingID)
	{
		UEHostPlayer player = UEGlobal.GetHostPlayer();
		if (null == player)
		{
			return;
		}
		if (oper == 1)
		{
			UEC2SCmd.CmdWingSwitch(wingID, 1);
		}

		if (null != GetUnlockInfo(wingID))
		{
			UEGrowthyMan.SendUserItemInfo(GROWTHY_USERITEM_CLASS.WING, GROWTHY_USERITEM_STATETYPE.EQUIP, wingID.ToString(), GetUnlockInfo(wingID).stage.ToString());
		}
	}

	public bool BeInTimeLimitActiveList(int id)
	{
		bool bIn = false;
		// 查看ID是否在已经限时激活的列表中
		for (int i = 0; i < mInfo.lstTimeInfo.Count; i++)
		{
			if (id == mInfo.lstTimeInfo[i].id)
			{
				bIn = true;
				break;
			}
		}
		return bIn;
	}

	/// <summary>
	/// False if the wing is already unlocked or already in the time list. Otherwise task 1 must be
	/// configured and completed enough times, while task 2 counts as done when it is not
	/// configured. Without a wing config both task ids stay 0, so the result is false.
	/// </summary>
	public bool CanWingBeTimeActive(uint wingID)
	{
		WingInfo.UnLock info = GetUnlockInfo((int)wingID);
		if (null != info)// 已解锁
		{
			return false;
		}
		// 判断是否在激活时限名单中
		bool bIn = BeInTimeLimitActiveList((int)wingID);
		if (bIn)// 已可限时激活
		{
			return false;
		}
		else
		{
			WING_CONFIG cfg = UEDataUtil.GetWingConfig(wingID);

			uint unlockTaskID1 = 0;
			uint unlockTaskTimes1 = 0;
			uint unlockTaskID2 = 0;
			uint unlockTaskTimes2 = 0;

			if (null != cfg)
			{
				unlockTaskID1 = cfg.time_limit_active[0].time_limit_active_task_tid;
				unlockTaskTimes1 = cfg.time_limit_active[0].time_limit_active_task_cnt;
				unlockTaskID2 = cfg.time_limit_active[1].time_limit_active_task_tid;
				unlockTaskTimes2 = cfg.time_limit_active[1].time_limit_active_task_cnt;
			}

			// 判断翅膀解锁时，需要去判断相关的任务点
			UEHostTask hostTask = UEGlobal.GetHostTaskMan();
			if (null == hostTask)
			{
				return false;
			}

			bool bTaskCanFinish1 = false;
			if (unlockTaskID1 > 0)
			{
				UETaskDef.UETask task = UEGlobal.GetTaskMan().GetTaskTempByID(unlockTaskID1);
				if (null == task)
				{
					return false;
				}
				// 解锁任务 需完成指定任务
				if (hostTask.GetTaskCompleteCount(unlockTaskID1) >= unlockTaskTimes1)
				{
					bTaskCanFinish1 = true;
				}
			}

			bool bTaskCanFinish2 = false;
			if (unlockTaskID2 > 0)
			{
				UETaskDef.UETask task = UEGlobal.GetTaskMan().GetTaskTempByID(unlockTaskID2);
				if (null == task)
				{
					return false;
				}
				if (hostTask.GetTaskCompleteCount(unlockTaskID2) >= unlockTaskTimes2)
				{
					bTaskCanFinish2 = true;
				}
			}
			else
			{
				bTaskCanFinish2 = true;
			}

			return bTaskCanFinish1 && bTaskCanFinish2;
		}
	}

	/// <summary>
	/// Requires no existing record, a config, the prerequisite wing in OK state, enough player
	/// level and enough completions of the unlock task. The level check is skipped when there is no
	/// host player.
	/// </summary>
	public bool CanWingUnlock(uint wingID)
	{
		// 1 判断是否已经解锁
		WingInfo.UnLock info = GetUnlockInfo((int)wingID);
		if (null != info)
		{
			return false;
		}
		else
		{
			WING_CONFIG cfg = UEDataUtil.GetWingConfig(wingID);
			if (null == cfg)
			{
				return false;
			}
			
			// 判断翅膀解锁时，需要去判断相关的任务点
			UEHostTask hostTask = UEGlobal.GetHostTaskMan();
			if (null == hostTask)
			{
				return false;
			}

			UEHostPlayer player = UEGlobal.GetHostPlayer();
				// 1 前置条件
			if (cfg.unlock_front_id > 0 && !IsFrontOK(cfg.unlock_front_id))
			{
				return false;
			}
			
			// 2 等级限制
			if (null != player && player.Level < cfg.unlock_level)
			{
				return false;
			}
			
			// 3 任务点
			if (cfg.unlock_task_id > 0 && null != hostTask && hostTask.GetTaskCompleteCount(cfg.unlock_task_id) < cfg.unlock_task_cnt) // 解锁任务 需完成指定任务
			{
				return false;
			}
			
			return true;
		}
	}

	/// <summary>
	/// UPGRADE needs the item at the record's item_index. BREAK needs the activation item and
	/// money. OK and any other state give false.
	/// </summary>
	public bool CanWingUpgradeOrBreak(uint id)
	{
		WingInfo.UnLock info = GetUnlockInfo((int)id);
		if (null == info)
		{
			return false;
		}
		
		WING_UPGRADE_CONFIG cfg = GetUpgradeConfigByID((int)id);
		if (null == cfg)
		{
			return false;
		}
		
		// 升级的条件与状态
		if (info.state == WING_STATE.WING_STATE_UPGRADE)
		{
			// 升级需要材料
			int curNum = (null != UEGlobal.GetHostPackSet()) ? UEGlobal.GetHostPackSet().GetItemNum((uint)cfg.up_req_item[info.item_index].up_req_item_tid, true) : 0;
			int needNum = cfg.up_req_item[info.item_index].up_req_item_num;
			if (curNum < needNum)
			{
				return false;
			}
			
			return true;
		}
		// 兑换升级
		else if (info.state == WING_STATE.WING_STATE_BREAK)
		{
			// 升级需要材料
			int curNum = (null != UEGlobal.GetHostPackSet()) ? UEGlobal.GetHostPackSet().GetItemNum(cfg.active_need_item_id, true) : 0;
			int needNum = cfg.active_need_item_num;
			
			if (curNum >= needNum && null != UEGlobal.GetHostTreasure() && UEGlobal.GetHostTreasure().CheckMoney(cfg.active_need_money, false))
			{
				return true;
			}
		}
		
		return false;
	}

	public static string GetWingStageString(uint stage)
	{
		// stage is unsigned, so this branch only handles stage 0.
		if (stage <= 0)
		{
			return UEGlobal.GetString("WING_STAGE");
		}
		else
		{
			return string.Format(UEGlobal.GetString("WING_LEVEL_DES"), stage);
		}
	}

}
