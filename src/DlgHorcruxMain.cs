/*
 * A two-level tab dialog: two first-level tabs pick a HorcruxUIType, and four second-level tabs
 * each open a child dialog through the UI manager for that type. Before a new child opens, the
 * previous one is closed and cleared from childs. The current choice is held in selectIndex, and
 * isFirstlevelTabChanged makes the next second-level select run even when its index has not
 * changed. Tick accumulates frame time and, about every 500 ms, recomputes red points. For each
 * type, the tab buttons are gathered, the matching checks are run, and the results are merged into
 * mBtnDic before being pushed to the buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgHorcruxMain : DlgPanel
{
	//第一级
	public enum FirstLevelTab
	{
		Horcrux = 0,
		GodHorcrux = 1,
		Count,
	}
	/// <summary>
	/// Values are second-level cell indices and also index childs; Tab_Count is the number of cells
	/// handed to _secondLevelView.Init.
	/// </summary>
	public enum TaskTab
	{
		Tab_Horcrux = 0,
		Tab_HorcruxLattice = 1,
		Tab_HorcruxCommonCultivate = 2,
		Tab_HorcruxCommonCultivate1 = 3,
		Tab_Count,
	}

	public DlgScrollView _firstLevelView = null;
	public DlgScrollView _secondLevelView = null;
	/// <summary>
	/// Number of first-level cells, also the exclusive upper bound for the first index accepted by
	/// OperateCall.
	/// </summary>
	const int indexLevelNum = 2;

	/// <summary>
	/// Slot 0 holds the first-level selection and slot 1 the second-level one; -1 means none, so
	/// the first select on either level never matches the early-return guards.
	/// </summary>
	int[] selectIndex = new int[] { -1, -1 };
	/// <summary>
	/// Set after a reset or a first-level change so that the next OnSecondLevelTabCellSelect
	/// reopens a child even if the index equals the old selectIndex[1]; e.g. switching from Horcrux
	/// to GodHorcrux while on second tab 0 still reopens DlgHorcrux for the new type.
	/// </summary>
	bool isFirstlevelTabChanged = true;
	/// <summary>
	/// Indexed by TaskTab value; since every open is preceded by ReleaseChildPanel, at most one
	/// slot is filled at a time.
	/// </summary>
	DlgPanel[] childs = new DlgPanel[10];
	/// <summary>
	/// Reset to 0 on each first-level change and passed to the child's HorScrollView.SelectCell
	/// when a horcrux or lattice child opens.
	/// </summary>
	public int curHorcIndex;
	public DlgButton HelpBtn;

	public override void OnPostInit()
	{
		base.OnPostInit();
		curHorcIndex = 0;
		// Arms the red-point timer with a 500 ms period, unpaused, before the tabs are built.
		redPointRefreshCounter.period = redPointRefreshPeriod;
		redPointRefreshCounter.Reset(false);
		redPointRefreshCounter.pause = false;
		InitPanel();

		if(HelpBtn != null)
		{
			HelpBtn.SetOnClickCallback(()=>{
				UEGlobal.GetUIMan().OpenDialog<DlgHorcruxHelp>();
			});
		}
	}

	/// <summary>
	/// Children are closed and selection reset to -1 before the first-level view is rebuilt, so the
	/// select guard in OnFirstLevelTabCellSelect cannot skip the new selection; the default
	/// branches of both select callbacks also land here to rebuild the whole panel.
	/// </summary>
	void InitPanel()
	{
		InitEmpty();

		if (_firstLevelView != null)
		{
			_firstLevelView.Init(indexLevelNum, OnFirstLevelTabCellCreate, OnFirstLevelTabCellSelect);
			_firstLevelView.UpdateView(0);
		}

		UpdateUnlockState();
	}

	void UpdateUnlockState()
	{
		UIUnlockMan uiUnlockMan = UIUnlockMan.GetInstance();
		if (uiUnlockMan != null)
		{
			uiUnlockMan.CheckLock(this);
		}
	}
	
	void InitEmpty()
	{
		ReleaseChildPanel();
		ResetSelectState();
	}

	/// <summary>
	/// Closes each open child and nulls its slot, so a second call finds nothing to close.
	/// </summary>
	void ReleaseChildPanel()
	{
		for (int iChild = 0; iChild < childs.Length; ++iChild)
		{
			if (childs[iChild] != null)
			{
				childs[iChild].Close();
				childs[iChild] = null;
			}
		}	
	}

	void ResetSelectState()
	{
		if (selectIndex != null)
		{
			for (int i = 0, count = selectIndex.Length; i < count; ++i)
			{
				selectIndex[i] = -1;
			}
		}

		isFirstlevelTabChanged = true;
	}

	/// <summary>
	/// Out-of-range slots are ignored; only a changed value in slot 0 raises
	/// isFirstlevelTabChanged, and writing slot 1 never clears it.
	/// </summary>
	void SetSelectIndex(int Index, int IndexValue)
	{
		if (selectIndex != null && Index >= 0 && Index < selectIndex.Length)
		{
			if (Index == 0)
			{
				if (selectIndex[0] != IndexValue)
				{
					isFirstlevelTabChanged = true;
				}
				selectIndex[0] = IndexValue;
			}
			else if (Index == 1)
			{
				selectIndex[1] = IndexValue;
			}
		}
	}

	
	/// <summary>
	/// Labels the two first-level cells; other indices get no label.
	/// </summary>
	void OnFirstLevelTabCellCreate(DlgGridCell item, int index)
	{
		DlgTabCell cell = item as DlgTabCell;
		if (cell != null)
		{
			switch ((FirstLevelTab)index)
			{
			case FirstLevelTab.Horcrux:
				cell.Init(UEGlobal.GetString("HORCRUX_TAB_FIRSTLEVEL_1"));
				break;

			case FirstLevelTab.GodHorcrux:
				cell.Init(UEGlobal.GetString("HORCRUX_TAB_FIRSTLEVEL_2"));
				break;
			}
		}
	}

	/// <summary>
	/// Reselecting the current first-level tab does nothing. Otherwise selectIndex[0] is stored
	/// before _secondLevelView.Init, because the second-level create and select callbacks read
	/// selectIndex[0] to pick the HorcruxUIType.
	/// </summary>
	void OnFirstLevelTabCellSelect(DlgGridCell item, int index)
	{
		FirstLevelTab tab = (FirstLevelTab)index;
		if (index == selectIndex[0])
			return;

		curHorcIndex = 0;
		switch (tab)
		{
		case FirstLevelTab.Horcrux:
			SetSelectIndex(0, 0);
			if (_secondLevelView != null)
			{
				_secondLevelView.Init((int)(TaskTab.Tab_Count), OnSecondLevelTabCellCreate, OnSecondLevelTabCellSelect);
				_secondLevelView.UpdateView(0);
			}
			break;
		case FirstLevelTab.GodHorcrux:
			SetSelectIndex(0, 1);
			if (_secondLevelView != null)
			{
				_secondLevelView.Init((int)(TaskTab.Tab_Count), OnSecondLevelTabCellCreate, OnSecondLevelTabCellSelect);
				_secondLevelView.UpdateView(0);
			}
			break;
			
		// An index outside FirstLevelTab rebuilds the panel from scratch.
		default:
			InitPanel();
			break;
		}
		// The unlock state is rechecked after the second-level tabs have been recreated.
		UpdateUnlockState();
	}
	
	/// <summary>
	/// Both first-level tabs give the second-level cells the same four labels. With no first-level
	/// selection (-1), children are closed and the selection is cleared instead of labelling the
	/// cell.
	/// </summary>
	void OnSecondLevelTabCellCreate(DlgGridCell item, int index)
	{
		DlgTabCell cell = item as DlgTabCell;
		if (cell != null)
		{
			if (selectIndex[0] == (int)FirstLevelTab.Horcrux)
			{
				switch ((TaskTab)index)
				{
				case TaskTab.Tab_Horcrux:
					cell.Init(UEGlobal.GetString("Horcrux_Tab1"));
					break;
				case TaskTab.Tab_HorcruxLattice:
					cell.Init(UEGlobal.GetString("Horcrux_Tab2"));
					break;
				case TaskTab.Tab_HorcruxCommonCultivate:
					cell.Init(UEGlobal.GetString("Horcrux_Tab3"));
					break;
				case TaskTab.Tab_HorcruxCommonCultivate1:
					cell.Init(UEGlobal.GetString("Horcrux_Tab4"));
					break;
				}
			}
			else if (selectIndex[0] == (int)FirstLevelTab.GodHorcrux)
			{
				switch ((TaskTab)index)
				{
				case TaskTab.Tab_Horcrux:
					cell.Init(UEGlobal.GetString("Horcrux_Tab1"));
					break;
				case TaskTab.Tab_HorcruxLattice:
					cell.Init(UEGlobal.GetString("Horcrux_Tab2"));
					break;
				case TaskTab.Tab_HorcruxCommonCultivate:
					cell.Init(UEGlobal.GetString("Horcrux_Tab3"));
					break;
				case TaskTab.Tab_HorcruxCommonCultivate1:
					cell.Init(UEGlobal.GetString("Horcrux_Tab4"));
					break;
				}
			}
			else
			{
				InitEmpty();
				return;
			}
		}
	}

	/// <summary>
	/// After a first-level change the flag is consumed here, so only the first second-level select
	/// after it bypasses the same-index guard.
	/// </summary>
	void OnSecondLevelTabCellSelect(DlgGridCell item, int index)
	{
		if (!isFirstlevelTabChanged)
		{
			if (index == selectIndex[1])
				return;
		}
		else
		{
			isFirstlevelTabChanged = false;
		}
		
		// Each case closes the old child, records slot 1, opens the dialog for that tab,
		// initialises it for HorcruxUIType.Horcrux, stores it in childs[index], and for the
		// horcrux and lattice tabs selects curHorcIndex in its list.
		if (selectIndex[0] == (int)FirstLevelTab.Horcrux)
		{
			switch ((TaskTab)index)
			{
			case TaskTab.Tab_Horcrux:
				ReleaseChildPanel();
				SetSelectIndex(1, 0);
				DlgHorcrux name = UEGlobal.GetUIMan().OpenDialog<DlgHorcrux>();
				if (name != null)
                {
					name.InitDisPlayDataAndPanel(HorcruxUIType.Horcrux);
                    childs[index] = name;
                    name.HorScrollView.SelectCell(curHorcIndex, true);
				}
                break;
			case TaskTab.Tab_HorcruxLattice:
				ReleaseChildPanel();
				SetSelectIndex(1, 1);
				DlgHorcruxLattice name1 = UEGlobal.GetUIMan().OpenDialog<DlgHorcruxLattice>();
				if (name1 != null)
                {
					name1.InitDisPlayDataAndPanel(HorcruxUIType.Horcrux);
                    childs[index] = name1;
                    name1.HorScrollView.SelectCell(curHorcIndex, true);
				}
                break;
			case TaskTab.Tab_HorcruxCommonCultivate:
				ReleaseChildPanel();
				DlgCommonCultivate cultivate = UEGlobal.GetUIMan().OpenDialog<DlgCommonCultivate>();
				SetSelectIndex(1, 2);
				// Unlike the first two tabs, the cultivate child is stored before its null check,
				// so the slot may hold null.
				childs[index] = cultivate;
				if (cultivate != null)
				{
					// The storage type picks which cultivate set is shown (HORCRUX here, HORCRUX1
					// for the next tab), and the UI type is passed as an int.
					cultivate.Init(UECommonCultivateDef.CultivateStorageType.HORCRUX, (int)HorcruxUIType.Horcrux);
				}
				break;
			case TaskTab.Tab_HorcruxCommonCultivate1:
				ReleaseChildPanel();
				DlgCommonCultivate cultivate1 = UEGlobal.GetUIMan().OpenDialog<DlgCommonCultivate>();
				SetSelectIndex(1, 3);
				childs[index] = cultivate1;
				if (cultivate1 != null)
				{
					cultivate1.Init(UECommonCultivateDef.CultivateStorageType.HORCRUX1, (int)HorcruxUIType.Horcrux);
				}
				break;
			default:
				InitPanel();
				break;
			}
		}
		else if (selectIndex[0] == (int)FirstLevelTab.GodHorcrux)
		{
			// Mirrors the Horcrux branch, but every child is initialised with
			// HorcruxUIType.GodHorcrux.
			switch ((TaskTab)index)
			{
			case TaskTab.Tab_Horcrux:
				ReleaseChildPanel();
				SetSelectIndex(1, 0);
				DlgHorcrux name = UEGlobal.GetUIMan().OpenDialog<DlgHorcrux>();
				if (name != null)
				{
					name.InitDisPlayDataAndPanel(HorcruxUIType.GodHorcrux);
					childs[index] = name;
					name.HorScrollView.SelectCell(curHorcIndex, true);
				}
				break;
			case TaskTab.Tab_HorcruxLattice:
				ReleaseChildPanel();
				SetSelectIndex(1, 1);
				DlgHorcruxLattice name1 = UEGlobal.GetUIMan().OpenDialog<DlgHorcruxLattice>();
				if (name1 != null)
				{
					name1.InitDisPlayDataAndPanel(HorcruxUIType.GodHorcrux);
					childs[index] = name1;
					name1.HorScrollView.SelectCell(curHorcIndex, true);
				}
				break;
			case TaskTab.Tab_HorcruxCommonCultivate:
				ReleaseChildPanel();
				DlgCommonCultivate cultivate = UEGlobal.GetUIMan().OpenDialog<DlgCommonCultivate>();
				SetSelectIndex(1, 2);
				childs[index] = cultivate;
				if (cultivate != null)
				{
					cultivate.Init(UECommonCultivateDef.CultivateStorageType.HORCRUX, (int)HorcruxUIType.GodHorcrux);
				}
				break;
			case TaskTab.Tab_HorcruxCommonCultivate1:
				ReleaseChildPanel();
				DlgCommonCultivate cultivate1 = UEGlobal.GetUIMan().OpenDialog<DlgCommonCultivate>();
				SetSelectIndex(1, 3);
				childs[index] = cultivate1;
				if (cultivate1 != null)
				{
					cultivate1.Init(UECommonCultivateDef.CultivateStorageType.HORCRUX1, (int)HorcruxUIType.GodHorcrux);
				}
				break;
			default:
				InitPanel();
				break;
			}
		}
		else
		{
			// No first-level tab is selected, so the panel is rebuilt.
			InitPanel();
		}
	}
	
	/// <summary>
	/// Selects the first-level cell before the second-level one, since second-level cells belong to
	/// whichever first-level tab is selected. The second level is touched only when the first-level
	/// view exists.
	/// </summary>
	public void SelectPanel(int FirstLevelIndex, int SecondLevelIndex)
	{
		if (_firstLevelView != null)
		{
			_firstLevelView.SelectAndScrollToCell(FirstLevelIndex, false, true);
			if (_secondLevelView != null)
			{
				_secondLevelView.SelectAndScrollToCell(SecondLevelIndex, false, true);
			}
		}
	}

	/// <summary>
	/// Returns null when the first-level view is absent.
	/// </summary>
	public DlgGridCell GetFirstLevelTabByIndex(int firstLeveIndex)
	{
		if (_firstLevelView != null)
		{
			return _firstLevelView.GetCell(firstLeveIndex);
		}
		return null;	
	}
	
	
	/// <summary>
	/// Returns a cell only when firstLevelSelectState is the first-level tab currently selected.
	/// During RefreshRedPoint, the unselected type therefore gets a null second-level button, which
	/// SetRedPointDic skips.
	/// </summary>
	public DlgGridCell GetSecondLevelTabByIndex(int firstLevelSelectState, int secondLevelIndex)
	{
		if (_firstLevelView != null && _firstLevelView.CurSelectlIndex == firstLevelSelectState)
		{
			if (_secondLevelView != null)
			{
				return _secondLevelView.GetCell(secondLevelIndex);
			}
		}
		return null;	
	}	

	#region RedPoint
	private const int redPointRefreshPeriod = 500;
	UECounter redPointRefreshCounter = new UECounter();
	List<DlgButton> tempBtns = new List<DlgButton>();

	/// <summary>
	/// Time.deltaTime is in seconds and is converted to whole milliseconds, e.g. 0.0167 s becomes
	/// 16 ms; once the counter is full the red points refresh and the counter restarts.
	/// </summary>
	protected override void Tick()
	{
		base.Tick();
		if (redPointRefreshCounter != null)
		{
			int tc = (int)(Time.deltaTime * 1000);
			redPointRefreshCounter.IncCounter((uint)tc);
			if (redPointRefreshCounter.IsFull())
			{
				RefreshRedPoint();
				redPointRefreshCounter.Reset(false);
			}
		}
	}
	
	/// <summary>
	/// Merged red-point state per button for one refresh; cleared at the start of each
	/// RefreshRedPoint.
	/// </summary>
	Dictionary<DlgButton, UERedPointMan.BtnState> mBtnDic = new Dictionary<DlgButton, UERedPointMan.BtnState>();
	void RefreshRedPoint()
	{
		mBtnDic.Clear();

		// HorcruxUIType values 0 and 1 are visited, matching the two first-level tabs.
		int typeCount = (int)FirstLevelTab.Count;

		for (int i = 0; i < typeCount; i++)
		{
			HorcruxUIType type = (HorcruxUIType)i;

			//Horcrux
			SetRedPointHorcruxBtns(type);
			// Each check first loads tempBtns with this type's first-level tab and the matching
			// second-level tab, then merges its result for those buttons.
			SetRedPointDic(CanShowRedPointHorcrux(type), GetHorcruxRedPointType());

			//HorcruxYellow
			SetRedPointHorcruxYellowBtns(type);
			SetRedPointDic(CanShowRedPointHorcruxYellow(type), GetHorcruxYellowRedPointType());

			//HorcruxLattice
			SetRedPointHorcruxLatticeBtns(type);
			SetRedPointDic(CanShowRedPointHorcruxLattice(type), GetHorcruxLatticeRedPointType());

			//一键培养
			SetRedPointHorcruxCommonCultivateBtns(type);
			SetRedPointDic(CanShowRedPointHorcruxCommonCultivate(type), GetHorcruxCommonCultivateRedPointType());

			//一键培养1
			SetRedPointHorcruxCommonCultivate1Btns(type);
			SetRedPointDic(CanShowRedPointHorcruxCommonCultivate1(type), GetHorcruxCommonCultivate1RedPointType());

			// Runs inside the loop, so after each type every button merged so far is pushed again;
			// after the last type all buttons have their final state.
			ShowRedPoint();
		}
	}

	void ShowRedPoint()
	{
		Dictionary<DlgButton, UERedPointMan.BtnState>.Enumerator dictEnum = mBtnDic.GetEnumerator();
		while(dictEnum.MoveNext())
		{
			if(dictEnum.Current.Key!=null)
				dictEnum.Current.Key.ShowRedPoint(dictEnum.Current.Value.isShow, dictEnum.Current.Value.redPointType);
		}
	}

	/// <summary>
	/// For a button not yet in mBtnDic, the result is added as given, even when hidden. For a
	/// button already present, a false result changes nothing. A true result sets isShow on the
	/// fetched state, and its redPointType becomes the new type if it was hidden; if it was already
	/// shown, it keeps whichever type has the larger enum value.
	/// </summary>
	void SetRedPointDic(bool isShow, DlgButton.RedPointType type)
	{
		if (tempBtns != null)
		{
            for (int i = 0; i < tempBtns.Count; i++)
			{
				if (tempBtns[i] != null)
				{
					UERedPointMan.BtnState tempState;
					if (mBtnDic.TryGetValue(tempBtns[i], out tempState))
					{
						if (isShow)
						{
							if (tempState.isShow)
							{
								if (type > tempState.redPointType)
								{
									tempState.redPointType = type;
								}
							}
							else
							{
								tempState.redPointType = type;
							}
							tempState.isShow = isShow;
						}
					}
					else
					{
						tempState = new UERedPointMan.BtnState();
						tempState.isShow = isShow;
						tempState.redPointType = type;
						mBtnDic.Add(tempBtns[i], tempState);
					}
				}
			}
		}
	}

	#region Horcrux
	/// <summary>
	/// Scans unlocked horcruxes and returns true at the first one that can upgrade or break.
	/// HorcruxUIType.All accepts every entry; other types require a UI entry whose displayType
	/// matches.
	/// </summary>
	bool CanShowRedPointHorcrux(HorcruxUIType type)
	{
		UEHostHorcrux horcruxMan = UEGlobal.GetHostHorcruxMan();
		if (horcruxMan != null)
		{
			for (int i = 0; i < horcruxMan.UnlockHorList.Count; i++)
			{
				if (horcruxMan.UnlockHorList[i] != null)
				{
					UIDataHorcrux uiData = horcruxMan.GetHorcruxUIData(horcruxMan.UnlockHorList[i].HorcruxId);
					if (type == HorcruxUIType.All)
					{
						if(horcruxMan.UnlockHorList[i].CheckUpgrade(false)
						|| horcruxMan.UnlockHorList[i].CheckBreak(false))
						{
							return true;
						}
					}
					else
					{
						if (uiData != null && uiData.displayType == (int)type)
						{
							if(horcruxMan.UnlockHorList[i].CheckUpgrade(false)
								|| horcruxMan.UnlockHorList[i].CheckBreak(false))
							{
								return true;
							}	
						}
					}
				}
			}
		}
		return false;
	}
	void SetRedPointHorcruxBtns(HorcruxUIType type)
	{
		tempBtns.Clear();
		tempBtns.Add((DlgButton)GetFirstLevelTabByIndex((int)type));
		tempBtns.Add((DlgButton)GetSecondLevelTabByIndex((int)type, (int)TaskTab.Tab_Horcrux));
	}
	DlgButton.RedPointType GetHorcruxRedPointType()
	{
		return DlgButton.RedPointType.Red;
	}
	#endregion
		 
	#region HorcruxYellow
	/// <summary>
	/// Yellow means a horcrux of this type is still locked and every one of its unlock conditions
	/// can be met. An empty condition list counts as unlockable, and horcruxes that already have
	/// unlock info are skipped.
	/// </summary>
	bool CanShowRedPointHorcruxYellow(HorcruxUIType type)
	{
		UEHostHorcrux horcruxMan = UEGlobal.GetHostHorcruxMan();
		if (horcruxMan == null)
			return false;
		List<UIDataHorcrux> list = UIDataUtil.GetLstHorcrux();
		if(list == null)
			return false;

		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] != null)
			{
				bool isMatched = false;
				if(type == HorcruxUIType.All) 
				{
					isMatched = true;
				}
				else
				{
					if(list[i].displayType == (int)type)
					{
						isMatched = true;
					}
				}

				if (isMatched)
				{
					UnlockHorInfo unlockInfo = horcruxMan.GetUnlockHorInfoById(list[i].tid);
					if (unlockInfo != null) 
						continue;
					List<UnLockCondition> condList = horcruxMan.GetUnlockCondition(list[i].tid);
					bool canUnlock = true;
					for (int j = 0; j < condList.Count; j++)
					{
						if(!condList[j].CanActive())
						{
							canUnlock = false;
							break;
						}
					}
					if (canUnlock)
					{
						return true;
					}
				}
			}
		}
		return false;
	}
	void SetRedPointHorcruxYellowBtns(HorcruxUIType type)
	{
		tempBtns.Clear();
		tempBtns.Add((DlgButton)GetFirstLevelTabByIndex((int)type));
		tempBtns.Add((DlgButton)GetSecondLevelTabByIndex((int)type, (int)TaskTab.Tab_Horcrux));
	}
	DlgButton.RedPointType GetHorcruxYellowRedPointType()
	{
		return DlgButton.RedPointType.Yellow;
	}
	#endregion
		 
	#region HorcruxLattice
	bool CanShowRedPointHorcruxLattice(HorcruxUIType type)
	{
		UEHostHorcruxLattice latticeMan = UEGlobal.GetHostHorcruxLatticeMan();
		if (latticeMan != null)
		{
			List<UIDataHorcrux> list = UIDataUtil.GetLstHorcrux();
			if (list != null)
			{
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i] != null)
					{
						bool isMatched = false;
						if(type == HorcruxUIType.All) 
						{
							isMatched = true;
						}
						else
						{
							if(list[i].displayType == (int)type)
							{
								isMatched = true;
							}
						}
					
						if(isMatched)
						{
							// Node indices 0 through 7 are probed per matching horcrux; the first
							// that can be unlocked or upgraded returns true.
							for(int j = 0; j < 8; j++)
							{
								if(latticeMan.CanUnlockNode((int)list[i].tid, j)
									|| latticeMan.CanUpgradeNode((int)list[i].tid, j))
								{
									return true;
								}
							}
						}
					}
				}
			}
		}
		return false;
	}
	void SetRedPointHorcruxLatticeBtns(HorcruxUIType type)
	{
		tempBtns.Clear();
		tempBtns.Add((DlgButton)GetFirstLevelTabByIndex((int)type));
		tempBtns.Add((DlgButton)GetSecondLevelTabByIndex((int)type, (int)TaskTab.Tab_HorcruxLattice));
	}
	DlgButton.RedPointType GetHorcruxLatticeRedPointType()
	{
		return DlgButton.RedPointType.Red;
	}
	#endregion
		 
	#region HorcruxCommonCultivate
	/// <summary>
	/// latticeMan only gates the check here. For HorcruxUIType.All the display type passed is
	/// Horcrux; otherwise it is the entry's own displayType, for entries matching the type.
	/// </summary>
	bool CanShowRedPointHorcruxCommonCultivate(HorcruxUIType type)
	{
		UEHostHorcruxLattice latticeMan = UEGlobal.GetHostHorcruxLatticeMan();
		if (latticeMan != null)
		{
			List<UIDataHorcrux> list = UIDataUtil.GetLstHorcrux();
			if (list != null)
			{
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i] != null)
					{
						if(type == HorcruxUIType.All) 
						{
							if(UECommonCultivateUtil.GetCultivateInfoCanShowRed(UECommonCultivateDef.CultivateStorageType.HORCRUX, list[i].tid, (int)HorcruxUIType.Horcrux))
							{
								return true;
							}
						}
						else
						{
							if (list[i].displayType == (int)type) 
							{
								if(UECommonCultivateUtil.GetCultivateInfoCanShowRed(UECommonCultivateDef.CultivateStorageType.HORCRUX,list[i].tid,list[i].displayType))
								{
									return true;
								}
							}
						}
					}
				}
			}
		}
		return false;
	}
	void SetRedPointHorcruxCommonCultivateBtns(HorcruxUIType type)
	{
		tempBtns.Clear();
		tempBtns.Add((DlgButton)GetFirstLevelTabByIndex((int)type));
		tempBtns.Add((DlgButton)GetSecondLevelTabByIndex((int)type, (int)TaskTab.Tab_HorcruxCommonCultivate));
	}
	DlgButton.RedPointType GetHorcruxCommonCultivateRedPointType()
	{
		return DlgButton.RedPointType.Red;
	}
	#endregion
		 
	#region HorcruxCommonCultivate1
	/// <summary>
	/// Same rule as CanShowRedPointHorcruxCommonCultivate, but reads the HORCRUX1 cultivate
	/// storage.
	/// </summary>
	bool CanShowRedPointHorcruxCommonCultivate1(HorcruxUIType type)
	{
		UEHostHorcruxLattice latticeMan = UEGlobal.GetHostHorcruxLatticeMan();
		if (latticeMan != null)
		{
			List<UIDataHorcrux> list = UIDataUtil.GetLstHorcrux();
			if (list != null)
			{
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i] != null)
					{
						if(type == HorcruxUIType.All) 
						{
							if(UECommonCultivateUtil.GetCultivateInfoCanShowRed(UECommonCultivateDef.CultivateStorageType.HORCRUX1, list[i].tid, (int)HorcruxUIType.Horcrux))
							{
								return true;
							}
						}
						else
						{
							if (list[i].displayType == (int)type) 
							{
								if(UECommonCultivateUtil.GetCultivateInfoCanShowRed(UECommonCultivateDef.CultivateStorageType.HORCRUX1,list[i].tid,list[i].displayType))
								{
									return true;
								}
							}
						}
					}
				}
			}
		}
		return false;
	}
	void SetRedPointHorcruxCommonCultivate1Btns(HorcruxUIType type)
	{
		tempBtns.Clear();
		tempBtns.Add((DlgButton)GetFirstLevelTabByIndex((int)type));
		tempBtns.Add((DlgButton)GetSecondLevelTabByIndex((int)type, (int)TaskTab.Tab_HorcruxCommonCultivate1));
	}
	DlgButton.RedPointType GetHorcruxCommonCultivate1RedPointType()
	{
		return DlgButton.RedPointType.Red;
	}
	#endregion
		 
	#endregion

	/// <summary>
	/// Closing also closes every child and resets the selection; OnDestroy does the same.
	/// </summary>
	public override void Close()
	{
		base.Close();
		InitEmpty();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		InitEmpty();
	}

	/// <summary>
	/// Expects "first,second", e.g. "1,2" selects GodHorcrux and then Tab_HorcruxCommonCultivate.
	/// The first index must be 0 or 1, the second is only checked to be non-negative, and extra
	/// fields are ignored. Fewer than two fields does nothing, and a non-numeric field makes
	/// int.Parse throw.
	/// </summary>
	public override void OperateCall(string str)
	{
		base.OperateCall(str);
		string[] args = str.Split(',');

		if (args.Length >= 2)
		{
			int firstLevelIndex = int.Parse(args[0]);
			int secondLevelIndex = int.Parse(args[1]);
			if (firstLevelIndex < 0 || firstLevelIndex >= indexLevelNum)
			{
				return;
			}
			if (secondLevelIndex < 0)
			{
				return;
			}
			SelectPanel(firstLevelIndex, secondLevelIndex);
		}
	}
}
