/*
 * Runs tutorial hints one at a time. TrigHelpHint (often reached through OnHelpEvent) checks
 * profession, level and per-hint trigger counts, then makes a hint current. Tick advances it in
 * deltime units: through the start delay, finding the target dialog and widget, showing the hint
 * dialog, auto-click and timeout. While a hint is shown, UIManager gesture events routed to
 * UIGestureInput can end it. EndCurHelpHint tears down dialogs and state and may chain to
 * NextHelp. Tick also uses a periodic counter to re-fire task events, and trigger counts are
 * marshaled with the character.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using BelraVex;
using GNET.Common;


// 新手引导管理器，注意命名规范为：新手引导+类型+Info/Conf/Man
public class UEHelpHintMan
{
	#region variables
	private UEHelpInfoConf mHelpInfoConf = null;
	private UEHelpEventConf mHelpEventConf = null;
	/// <summary>
	/// Help id to number of times that hint was triggered; GetHelpTriTimes also inserts zero
	/// entries, and Marshal/UnMarshal persist the whole map.
	/// </summary>
	public Dictionary<uint, uint> 		mHelpTimes;		//与角色相关的提示及次数
	private HelpInfo 					mCurHelpHint;	//当前提示
	/// <summary>
	/// False during the start delay; Tick and TrigHelpHint call StartCurHelpHint to set it, and
	/// EndCurHelpHint clears it.
	/// </summary>
	private bool 						mCurHelpStarted;//当前提示是否已经触发
	/// <summary>
	/// Set once the target dialog is showing and alignment has been tried, or the move guide is
	/// open; UIGestureInput ignores all gestures until then.
	/// </summary>
	bool 								mPanelOpened;
	/// <summary>
	/// Accumulates deltime; it measures the start delay and, after reset at start, the time checked
	/// against TimeOutCnt and waitPeroid.
	/// </summary>
	private uint                        mCurHintTickCount;
	
	public Transform AlignImg { get; set; }
	public DlgPanel AlignDlg { get; set; }
	/// <summary>
	/// Corners of the aligned hint region, copied from the hint or guide dialog and passed to
	/// SetHintCover as the uncovered area.
	/// </summary>
	private Vector3 topLeft = new Vector3(0, 0, 0);
	private Vector3 bottomRight = new Vector3(0, 0, 0);
	private bool 						mHintSetSucceed;
	/// <summary>
	/// These three flags make each show step run once per hint; StartCurHelpHint clears them.
	/// </summary>
	private bool mIsDlgHintShow;
	private bool mIsGuidMoving;
	private bool mIsGuidATK;
	public Transform CloseTrans { get; set; }
	/// <summary>
	/// Task event id to how many times that event fired a hint needing completion checks; compared
	/// with MaxTime in Tick.
	/// </summary>
	private Dictionary<int,int>         mRepeatEventDic = new Dictionary<int, int>();
	/// <summary>
	/// Task event id to counter periods elapsed since it last fired; Tick re-fires the event when
	/// this reaches tickSeconds.
	/// </summary>
	private Dictionary<int,int>         mRepeatEventTimeDic = new Dictionary<int, int>();
	private UECounter                   mRepeatCounter;
	private int mGuideSkillID = -1;
	/// <summary>
	/// Taps on CloseTrans counted toward the hint's ClickTime; reset when the threshold is reached.
	/// </summary>
	private int clickTime = 0;
	private bool mCanGuideSkill = true;
	/// <summary>
	/// Set after scrolling an activity list to the target cell; Tick then holds alignment until the
	/// tick count passes waitPeroid.
	/// </summary>
	private bool isNeedToWait = false;
	const int waitPeroid = 1000;
	#endregion

	#region accessor
	public void SetGuideSkill(int skillID)
	{
		mGuideSkillID = skillID;
	}
	
	public int GetGuideSkill()
	{
		return mGuideSkillID;
	}
	
	/// <summary>
	/// True only when the guided skill id is positive, equals skillID, equals the host's default
	/// skill on btnID, and btnID is 1 or 2. Example: guided 101 with default 101 on button 1 gives
	/// true; the same on button 3 gives false.
	/// </summary>
	public bool IsGuideSkill(int skillID, int btnID)
	{
		if (mGuideSkillID > 0 && UEGlobal.GetSkillRuneMan() != null && 
		    mGuideSkillID == UEGlobal.GetSkillRuneMan().GetDefaultSkillID(UEGlobal.GetHostPlayer().Branch, btnID) &&
		    mGuideSkillID == skillID)
		{
			if (btnID == 1 || btnID == 2)
			{
				return true;
			}
		}
		return false;
	}
	
	public bool CanGuideSkill
	{
		get { return mCanGuideSkill; }
		set { mCanGuideSkill = value; }
	}
	
	// 构造
	public UEHelpHintMan()
	{
		// Only the counter's period is set here; Tick feeds it deltime and handles one
		// repeat-event pass each time it reports a full period.
		mHelpTimes	 	= new Dictionary<uint, uint>();
		mCurHelpHint	= null;
		mCurHelpStarted	= false;
		mPanelOpened	= false;
		mCurHintTickCount = 0;
		AlignDlg		= null;
		AlignImg  		= null;
		mGuideSkillID   = -1;
		clickTime       = 0;
		mRepeatCounter = new UECounter();
		mRepeatCounter.period = 1000;
	}
	
	// 初始化
	public bool Init()
	{
		// Without a successful Init both configs stay null, so TrigHelpHint and OnHelpEvent return
		// immediately.
		if(null != UEXmlConfigMan.GetInstance())
		{
			mHelpInfoConf = UEXmlConfigMan.GetInstance().GetConfig<UEHelpInfoConf>(UEXmlConfigMan.ConfigType.HelpInfo);
			mHelpEventConf = UEXmlConfigMan.GetInstance().GetConfig<UEHelpEventConf>(UEXmlConfigMan.ConfigType.HelpEvent);
			return true;
		}
		
		return false;
	}
	#endregion
	
	#region operations
	// 获得当前提示
	public HelpInfo GetCurHelpInfo()
	{
		return mCurHelpHint; 
	}
	
	//获得当前提示次数
	public uint GetHelpTriTimes(int helpId)
	{
		uint res = 0;
		// Reading an unknown id inserts it with zero, so it is also written by Marshal.
		if(!mHelpTimes.TryGetValue((uint)helpId,out res))
		{
			mHelpTimes.Add((uint)helpId,0);
			return 0;
		}
		
		return res;
	}
	
	//设置提示次数  快捷键提示
	public void SetHelpTrigTimes(uint helpId, uint times)
	{
		// A zero help id is ignored; otherwise the count is inserted or overwritten.
		if(helpId <= 0 ||times < 0)
			return;
		
		if(!mHelpTimes.ContainsKey(helpId))
			mHelpTimes.Add(helpId,times);
		else
			mHelpTimes[helpId]=times;
	}
	
	/// <summary>
	/// Gates the hint on config, player and count, replaces any current hint, counts the trigger,
	/// and starts it at once when it has no delay.
	/// </summary>
	public void TrigHelpHint(int helpId)
	{
		if(null == mHelpInfoConf)
			return;
		
		HelpInfo helpinfo = mHelpInfoConf.GetHelpInfo(helpId);
		
		if(null == helpinfo)
			return;
		
		//满足触发条件
		UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
		// With no host player the level counts as 0, so any positive level minimum blocks the
		// hint.
		int Lv = null == hostPlayer? 0 : hostPlayer.Level;
		// A negative bound or non-positive ReqProf disables that check. Example: ReqLvlMin 10,
		// ReqLvlMax -1 and level 8 return here.
		if((helpinfo.ReqProf > 0 && (null == hostPlayer || helpinfo.ReqProf != hostPlayer.Profession)) || 
			(helpinfo.ReqLvlMin >= 0 && helpinfo.ReqLvlMin > Lv) ||
			(helpinfo.ReqLvlMax >= 0 && helpinfo.ReqLvlMax < Lv))
		{
			return;
		}
		
		
		//满足触发次数
		uint triTimes = GetHelpTriTimes(helpId);
		// TrigTimesMax of zero or less means unlimited. Example: max 1 after one trigger blocks
		// any further trigger.
		if (triTimes < 0 || ((triTimes >= helpinfo.TrigTimesMax)  && helpinfo.TrigTimesMax > 0))
		{
			return;
		}

		// Only one hint runs at a time; a new trigger ends the current one first, without its
		// NextHelp.
		if(null != mCurHelpHint)
		{
			EndCurHelpHint(false, false);
		}
		
		// The count rises before anything is shown, so a hint that later fails alignment still
		// uses up a trigger.
		SetHelpTrigTimes((uint)helpId,triTimes + 1);
		
		mCurHelpHint		= helpinfo;
		mCurHelpStarted 	= false;
		mCurHintTickCount 	= 0;
		
		if (mCurHelpHint.SkillUnFold)
		{
			hostPlayer.EnterPrepareFighting();
			DlgMainSkill dlgSkill = UEGlobal.GetUIMan().GetDialog<DlgMainSkill>();
			if (dlgSkill != null)
			{
				dlgSkill.Unfold(true);
			}
		}
		
		//延迟为0，立即触发
		if( 0 == mCurHelpHint.DelayStartCnt )
		{
			StartCurHelpHint();
			mCurHintTickCount = 0;
		}
		
		// The full-screen cover goes up at trigger time, before alignment; SetHintCover later cuts
		// the hint region out of it.
		if (mCurHelpHint.UseCover)
		{
			ShowHintCover();
		}
	}
	
	/// <summary>
	/// Marks the hint started, reports it and resets the per-hint show flags so Tick redoes its
	/// show steps.
	/// </summary>
	public void StartCurHelpHint()
	{
		if(null == mCurHelpHint)
			return;
		
		mCurHelpStarted 	= true;
		
		//上报数据断点统计
		SDKMan.GetInstance().DataBreakPoint("Game_Help_Hint_Start", string.Format("id:{0}", mCurHelpHint.HelpId));
		
		if (!string.IsNullOrEmpty(mCurHelpHint.AlignImg))
		{
			// The first backslash segment names the dialog. Example: "DlgBag\Grid\Icon" gives
			// AlignDlg "DlgBag".
			string[] names = mCurHelpHint.AlignImg.Split('\\');
			mCurHelpHint.AlignDlg = names[0];
		}
		
		mIsDlgHintShow = false;
		mIsGuidMoving = false;
		mIsGuidATK = false;
	}
	
	/// <summary>
	/// Picks CloseTrans, the object whose gesture ends the hint; intermission hints have none, and
	/// only press and click gestures search for one.
	/// </summary>
	public void GetCloseObj()
	{
		if (mCurHelpHint.CloseType == (int)HINT_CLOSE_TYPE.HINT_INTERMISSION)
		{
			CloseTrans = null;
			return;
		}
		
		if (mCurHelpHint.GestureType == (int)UIManager.UIGestureType.PressDown ||
		    mCurHelpHint.GestureType == (int)UIManager.UIGestureType.ClickDown ||
		    mCurHelpHint.GestureType == (int)UIManager.UIGestureType.PressUp)
		{
			if (mCurHelpHint.TrigItemId > -1)
			{
				CloseTrans = GetObjByItemID((uint)mCurHelpHint.TrigItemId);
			}

			if (mCurHelpHint.TrigCell > -1)
			{
				if (mCurHelpHint.TrigCloseImg != null)
				{
					CloseTrans = GetObjByCellID(mCurHelpHint.TrigCloseImg, mCurHelpHint.TrigCell);
				}
				else
				{
					CloseTrans = GetObjByCellID(mCurHelpHint.AlignImg, mCurHelpHint.TrigCell);
				}
			}
			else if (mCurHelpHint.TrigCloseImg != null)
			{
				CloseTrans = GetObjByObjPath(mCurHelpHint.TrigCloseImg);
			}
			else
			{
				CloseTrans = AlignImg;
			}
			
			// Climbs to the nearest ancestor with a BoxCollider, stopping at DlgRoot; a null
			// result logs the collider error below.
			while(null != CloseTrans && !CloseTrans.Equals(DlgRoot.Instance) && null == CloseTrans.GetComponent<BoxCollider>())
				CloseTrans = CloseTrans.parent;
			
			if(null != CloseTrans)
			{
				// A non-button target is only logged; CloseTrans is kept either way.
				DlgButton btn = CloseTrans.GetComponent<DlgButton>();
				//适配寻宝天赋按钮 以父级对象为按钮的
				if(null == btn)
				{
					if(null != mCurHelpHint.AlignImg)
					{
						BelraVex.UELogMan.LogError(mCurHelpHint.AlignImg+"xml配置错误 控件和父级控件都不是按钮", BelraVex.LoggerFile.LF_DEFAULT);
					}
				}
			}
			else
				BelraVex.UELogMan.LogError(mCurHelpHint.AlignImg + "没有碰撞域", BelraVex.LoggerFile.LF_DEFAULT);
		}
	}

	/// <summary>
	/// Subscribed while a hint is shown. A gesture must match the configured type and arrive after
	/// the panel opened; joystick and camera rotation end the hint on any occurrence.
	/// </summary>
	public void UIGestureInput(UIManager.UIGestureType type, GameObject go)
	{
		if( null == mCurHelpHint )
			return;
		
		if(type != (UIManager.UIGestureType)mCurHelpHint.GestureType || !mPanelOpened)
			return;
		
		if((type == UIManager.UIGestureType.PressDown ||
		    type == UIManager.UIGestureType.PressUp ||
		    type == UIManager.UIGestureType.ClickDown) && null == CloseTrans)
		    return;
		
		
		if(type == UIManager.UIGestureType.JoystickMove)
		{//遥感移动
			EndCurHelpHint();
		}
		else if(type == UIManager.UIGestureType.PressDown || type == UIManager.UIGestureType.PressUp || type == UIManager.UIGestureType.ClickDown)
		{
			if(null == CloseTrans)
				return;
			GameObject CloseObj = CloseTrans.gameObject;
			// Only gestures on CloseTrans count. Example: ClickTime 2 makes the first tap return
			// and the second end the hint and reset the counter.
			if (go.Equals(CloseObj))
			{
				clickTime++;
				if (clickTime >= mCurHelpHint.ClickTime)
				{
					EndCurHelpHint();	
					clickTime = 0;
				}
				else
				{
					return;
				}
			}
		}
		else if (type == UIManager.UIGestureType.CameraRotaion)
		{
			EndCurHelpHint();
		}
	}
	
	//根据itemid获得对象
	public Transform GetObjByItemID(uint id)
	{
		// Needs AlignDlg resolved; otherwise, or if no cell has the id, logs a config error and
		// returns null.
		if(null != AlignDlg)
		{
			//获得格子
			DlgCellBase item = AlignDlg.GetCellByID(id);
			if (null != item)
			{
				return item.transform;
			}
			
		}
		BelraVex.UELogMan.LogError("HelphintConfig  AlignItemId配置错误", BelraVex.LoggerFile.LF_DEFAULT);
		return null;
	}
	
	public Transform GetObjByCellID(string str, int index)
	{
		// Segment 0 is the dialog name, so the walk starts at segment 1 and descends until a node
		// has a grid view. Example: "DlgBag\Panel\Grid\Icon" with index 3 finds Panel, then Grid,
		// then Icon inside cell 3.
		string[] path = str.Split('\\');
		Transform align = AlignDlg.transform;
		int i = 1; 
		align = align.Find(path[i]);
		while(null != align && null == align.GetComponent<DlgGridViewBase>())
		{
			i++;
			align = align.Find(path[i]);
		}
		if (null == align)
		{
			BelraVex.UELogMan.LogError("HelphintConfig  CellID配置错误", BelraVex.LoggerFile.LF_DEFAULT);
			return null;
		}
		
		DlgGridViewBase gridView = align.GetComponent<DlgGridViewBase>();
		if (gridView != null)
		{
			return gridView.GetCell(index).transform.Find(path[path.Length - 1]);
		}
		else
		{
			BelraVex.UELogMan.LogError("HelphintConfig  CellID配置错误", BelraVex.LoggerFile.LF_DEFAULT);
			return null;
		}
	}



	public Transform GetObjByObjPath(string str)
	{
		// Segments after the dialog name are joined with '/' for Transform.Find relative to
		// AlignDlg. Example: "DlgMain\Top\BtnBag" becomes "Top/BtnBag".
		string[] path = str.Split('\\');
		if (null != AlignDlg)
		{
			string pathtemp = null;
			for(int i = 1; i < path.Length - 1; i++)
			{
				pathtemp = pathtemp + path[i] + "/";
			}
			pathtemp = pathtemp + path[path.Length - 1];
			
			return AlignDlg.transform.Find(pathtemp);
		}
		BelraVex.UELogMan.LogError("HelphintConfig 配置错误 AlignImg 未找到", BelraVex.LoggerFile.LF_DEFAULT);
		return null;
	}
	
	//关闭提示面板
	public void CloseHelphintDialog()
	{
		// Tick calls this on every tick while no hint is current.
		UEGlobal.GetUIMan().CloseDialog<DlgHelpHint>();
		UEGlobal.GetUIMan().CloseDialog<DlgGuidMoving>();
		UEGlobal.GetUIMan().CloseDialog<DlgHintCover>();
	}
	
	//END
	public void EndCurHelpHint(bool timeout = false, bool chain = true)
	{
		// timeout is only reported; chain false suppresses NextHelp. With a positive NextHelp the
		// dialogs are hidden rather than closed so the next hint can reuse them.
		if(null == mCurHelpHint)
			return;
		
		SDKMan.GetInstance().DataBreakPoint("Game_Help_Hint_End", string.Format("id:{0} timeout:{1}", mCurHelpHint.HelpId, timeout));
		
		if (mCurHelpHint.UseCover)
		{
			// Runs before mCurHelpHint is cleared because HideHintCover reads its CoverType.
			HideHintCover();
		}
		
		if (mCurHelpHint.FrameType == (int)HINT_FRAME_TYPE.FRAME_BUTTON && AlignImg != null)
		{
			DlgButton button = AlignImg.GetComponent<DlgButton>();
			if (button != null)
			{
				button.ShowSurroundEffect(false);
			}
		}
		
		DlgHelpHint helpInfo = UEGlobal.GetUIMan().GetDialog<DlgHelpHint>();
		//立即关闭
		if(null != helpInfo && helpInfo.gameObject.activeSelf)
		{
			if(mCurHelpHint.NextHelp <= 0 )
			{
				
				UEUITools.ResetTween(helpInfo.gameObject, 1, true);
				UEUITools.PlayTween(helpInfo, 1, false);
				helpInfo.Close();
			}
			else
				helpInfo.Hide();
		}
		
		DlgGuidMoving guidMoving = UEGlobal.GetUIMan().GetDialog<DlgGuidMoving>();
		if(null != guidMoving && guidMoving.gameObject.activeSelf)
		{
			if(mCurHelpHint.NextHelp <= 0)
				guidMoving.Close();
			else
				guidMoving.Hide();
		}
		//关闭对话
		if(null != mCurHelpHint && mCurHelpHint.TrigTalk > 0)
			UEGlobal.GetDialogMan().ShowTalk(mCurHelpHint.TrigTalk, UETalkType.NONE);

		// State is cleared before chaining so the chained TrigHelpHint sees no current hint and
		// does not end this one again.
		mCurHelpStarted = false;
		mCurHintTickCount = 0;
		int nextHelpId = mCurHelpHint.NextHelp;
		mCurHelpHint = null;
		AlignDlg = null;
		AlignImg = null;
		CloseTrans = null;
		mHintSetSucceed = false;
		mPanelOpened = false;
		
		if( nextHelpId > 0 && chain)
			TrigHelpHint(nextHelpId);
		
		UIManager uiMan = UEGlobal.GetUIMan();
		if (uiMan != null)
		{
			// Removes one gesture subscription; a chained hint subscribes again only when Tick
			// shows it.
			uiMan.UIGesture -= UIGestureInput;
		}
	}

	public void ShowHintCover()
	{
		// Stops the robot as a manual stop and covers the whole screen.
		DlgHintCover  cover = UEGlobal.GetUIMan().OpenDialog<DlgHintCover>(false);
		if(null == cover)
			return;
		UERobot robot = UEGlobal.GetRobot();
        if (robot != null)
        {
            robot.SetRun(false, UERobot.RobotSourceType.SOURCE_MANNUAL);
        }
		
		cover.ShowHintALL(mCurHelpHint.CoverType);
	}

	public void SetHintCover()
	{
		DlgHintCover  cover = UEGlobal.GetUIMan().OpenDialog<DlgHintCover>(false);
		if(null == cover)
			return;

		// Screen rectangle centered on the origin. Example: 1280x720 gives (-640, 360) and (640,
		// -360).
		Vector3 top_left = new Vector3(-Screen.width/2, Screen.height/2, 0);
		Vector3 bottom_right = new Vector3(Screen.width/2, -Screen.height/2, 0);
		if (Vector3.Distance(top_left, bottom_right) > 0 && Vector3.Distance(topLeft, bottomRight) >= 0)
		{
			// The cover is shown only when it accepts the screen and hint corners; otherwise it is
			// hidden.
			bool boo = cover.SetHintCover(top_left, bottom_right, topLeft, bottomRight, mCurHelpHint.CoverType);
			
			if (boo)
			{
				cover.Show();
			}
			else
			{
				cover.Hide();
			}
		}
		
		//禁用拖拽
		if(null != CloseTrans)
		{
			// Dragging on the close target is disabled while the cover is set; HideHintCover
			// re-enables it.
			UIDragScrollView widget = CloseTrans.GetComponent<UIDragScrollView>();
			if (widget != null)
			{
				widget.enabled =  false;
			}
		}
		
		
	}
	
	public void HideHintCover()
	{
		//启用拖拽
		if(null != CloseTrans)
		{
			// Must run while mCurHelpHint is set, since CoverType is read below.
			UIDragScrollView widget = CloseTrans.GetComponent<UIDragScrollView>();
			if (widget != null)
			{
				widget.enabled = true;
			}
		}
		
		DlgHintCover  cover = UEGlobal.GetUIMan().GetDialog<DlgHintCover>();
		if(null != cover && cover.active)
		{
			cover.ShowHintALL(mCurHelpHint.CoverType);

			cover.Hide();
		}
		
	}
	//update
	public void Tick(uint deltime)
	{
		if(null == mCurHelpHint)
		{
			CloseHelphintDialog();
		}
		else
		{
			// Advanced every tick, in the same units as DelayStartCnt, TimeOutCnt and waitPeroid.
			mCurHintTickCount += deltime;

			//还未开始
			if(!mCurHelpStarted)
			{
				if(mCurHintTickCount >= mCurHelpHint.DelayStartCnt)
				{
					StartCurHelpHint();
					mCurHintTickCount = 0;
				}
			}
			else
			{
				// Grid, rect and model hints work in two stages: find the dialog and align before
				// mPanelOpened, then show the hint dialog once.
				if(mCurHelpHint.HintType == (int)HINT_TYPE.HINT_GRID ||
				   mCurHelpHint.HintType == (int)HINT_TYPE.HINT_RECT ||
				   mCurHelpHint.HintType == (int)HINT_TYPE.HINT_MODEL)
				{
					if (!mPanelOpened)
					{
						if (AlignDlg == null)
						{
							// Resolved only while AlignDlg is null; a dungeon or activity dialog
							// found later in this block overrides the named dialog.
							if (!string.IsNullOrEmpty(mCurHelpHint.AlignDlg))
							{
								AlignDlg = UEGlobal.GetUIMan().GetDialog(mCurHelpHint.AlignDlg);
							}
							
							if (mCurHelpHint.DungeonId != -1)
							{
								DlgDungeon dialog = UEGlobal.GetUIMan().GetDialog<DlgDungeon>();
								if (dialog != null)
								{
									AlignDlg = dialog;
									DlgDungeonCell selCell = dialog.GetCurrentSelectCell();
									DlgDungeonCell dunCell = dialog.GetDungeonCell((uint)mCurHelpHint.DungeonId);
									// Scrolls only when the target cell is not already selected,
									// then selects it if it is folded so it opens.
									if (dunCell != null && (selCell == null || selCell.Index != dunCell.Index))
									{
										dialog.ScrollToDungeonCell((uint)mCurHelpHint.DungeonId);
									}
									DlgDungeonCell cell = dialog.GetDungeonCell((uint)mCurHelpHint.DungeonId);
									if (cell != null)
									{
										if (cell.IsFolding)
										{
											dialog.SelectDungeonCell((uint)mCurHelpHint.DungeonId);
										}
									}
								}
							}
							
							if (mCurHelpHint.ActivityId != -1)
							{
								UEActivityMan actMan = UEGlobal.GetActivityMan();
								if (actMan != null)
								{
									UEActivity activity = actMan.GetActivity(mCurHelpHint.ActivityId);
									if (activity != null)
									{
										// Normal activities live in DlgActivity and PVP ones in
										// DlgArenaChoice; scrolling sets isNeedToWait.
										switch(activity.GetParentType())
										{
										case ACTIVITY_PARENT_TYPE.NORMAL:
											DlgActivity dialogActivity = UEGlobal.GetUIMan().GetDialog<DlgActivity>();
											if (dialogActivity != null)
											{
												AlignDlg = dialogActivity;
												DlgActivityCell actCell = dialogActivity.GetActivityCellByID(mCurHelpHint.ActivityId);
												if (actCell != null)
												{
													dialogActivity.ActivityView.ScrollToCell(actCell.Index, false);
													isNeedToWait = true;
												}
											}
											break;
										case ACTIVITY_PARENT_TYPE.PVP:
											DlgArenaChoice dialogArena = UEGlobal.GetUIMan().GetDialog<DlgArenaChoice>();
											if (dialogArena != null)
											{
												AlignDlg = dialogArena;
												DlgActivityCell arenaCell = dialogArena.GetActivityCellByID(mCurHelpHint.ActivityId);
												if (arenaCell != null)
												{
													dialogArena.ActivityView.ScrollToCell(arenaCell.Index);
													isNeedToWait = true;
												}
											}
											break;
										}
									}
								}
							}
						}
						
						// While the target dialog is not showing, the cover is hidden.
						if (mCurHelpHint.UseCover && !coverCanshow())
						{
							HideHintCover();
						}
						
						// If the dialog never shows, this block falls through to the timeout
						// checks below, so the hint still ends on timeout.
						if (AlignDlg != null && AlignDlg.ShowState == UIShowState.Show)
						{
							//地牢
							if (mCurHelpHint.DungeonId != -1)
							{
								DlgDungeon dialog = UEGlobal.GetUIMan().GetDialog<DlgDungeon>();
								if (dialog != null)
								{
									DlgDungeonCell cell = dialog.GetCurrentSelectCell();
									if (cell == null)
										return;
									// Dungeon hints wait each tick until the selected cell exists
									// and has finished folding.
									if (!cell.isFoldFinish)
										return;
								}
							}
							//活动
							if (mCurHelpHint.ActivityId != -1)
							{
								UEActivityMan actMan = UEGlobal.GetActivityMan();
								if (actMan != null)
								{
									UEActivity activity = actMan.GetActivity(mCurHelpHint.ActivityId);
									if (activity != null)
									{
										switch(activity.GetParentType())
										{
										case ACTIVITY_PARENT_TYPE.NORMAL:
											DlgActivity dialogActivity = UEGlobal.GetUIMan().GetDialog<DlgActivity>();
											if (dialogActivity != null)
											{
												DlgActivityCell actCell = dialogActivity.GetActivityCellByID(mCurHelpHint.ActivityId);
												if (actCell == null)
													return;
											}
											break;
										case ACTIVITY_PARENT_TYPE.PVP:
											DlgArenaChoice dialogArena = UEGlobal.GetUIMan().GetDialog<DlgArenaChoice>();
											if (dialogArena != null)
											{
												DlgActivityCell arenaCell = dialogArena.GetActivityCellByID(mCurHelpHint.ActivityId);
												if (arenaCell == null)
													return;
											}
											break;
										}
									}
								}
							}

							if (isNeedToWait)
							{
								// Example: with 33 per tick, about 31 ticks pass before alignment;
								// the count then restarts for the timeout.
								if (mCurHintTickCount > waitPeroid)
								{
									isNeedToWait = false;
									mCurHintTickCount = 0;
								}
								else
								{
									return;
								}
							}
							
							// Set before aligning so the next tick moves to the show stage; a
							// failed alignment ends the hint.
							mPanelOpened = true;
							if (!AlignToObj())
							{
								EndCurHelpHint();
								return;
							}
						}
					}
					else
					{
						if (!mIsDlgHintShow)
						{
							if (!ShowHelpHintDlg())
							{
								EndCurHelpHint();
								return;
							}
						}
					}
				}
				else if(mCurHelpHint.HintType == (int)HINT_TYPE.HINT_GUID)
				{
					// The move guide opens once and the panel counts as open at once, so joystick
					// gestures can end it.
					if (!mIsGuidMoving)
					{
						ShowGuidMove();
						mPanelOpened = true;
					}
				}
				else if (mCurHelpHint.HintType == (int)HINT_TYPE.HINT_GUID_ATK)
				{
					// Attack hints re-open DlgTargetMain and re-fetch DlgMain every tick, then
					// align and show once like grid hints.
					UEGlobal.GetUIMan().OpenDialog<DlgTargetMain>(false);
					AlignDlg = UEGlobal.GetUIMan().GetDialog<DlgMain>();
					if(null == AlignDlg)
						AlignDlg = UEGlobal.GetUIMan().OpenDialog<DlgMain>(false);
					
					if (!mPanelOpened)
					{
						if (AlignDlg != null && AlignDlg.ShowState == UIShowState.Show)
						{
							mPanelOpened = true;
							if (!AlignToObj())
							{
								EndCurHelpHint();
								return;
							}
						}
					}
					else
					{
						if (!mIsGuidATK)
						{
							ShowGuidATK();
						}
					}
				}
				else if (mCurHelpHint.HintType == (int)HINT_TYPE.HINT_GUID_OPEN_DLG)
				{
					// Here AlignImg is a dialog name; the hint opens it and ends immediately,
					// first setting the guided skill for SkillBtnId.
					if (mCurHelpHint.AlignImg != null)
					{
						if (mCurHelpHint.SkillBtnId >= 0)
						{
							if (UEGlobal.GetSkillRuneMan() != null)
							{
								SetGuideSkill(UEGlobal.GetSkillRuneMan().GetDefaultSkillID(UEGlobal.GetHostPlayer().Branch, mCurHelpHint.SkillBtnId));
							}
							else
							{
								SetGuideSkill(-1);
							}
						}
						
						UEGlobal.GetUIMan().OpenDialog(mCurHelpHint.AlignImg, false);
						
						EndCurHelpHint();
						return;
					}
				}
				else
				{
					// Unknown hint types end immediately.
					EndCurHelpHint();
					return;
				}
				
				//引导超时 自动点击关闭按钮
				 if(mCurHintTickCount > mCurHelpHint.TimeOutCnt - 500 && 
					mCurHelpHint.CloseType == (int)HINT_CLOSE_TYPE.HINT_CLICK)
				{
					//自动关闭
					if(null != CloseTrans && mCurHelpHint.HintType == (int)HINT_TYPE.HINT_GRID)
					{
						DlgButton button = CloseTrans.GetComponent<DlgButton>();
						if(null != button)
						{
							button.SimulateClick();
							button.SimulatePressDown();
							button.SimulatePressUp();
						}
					}
				} 
				
				//引导超时
				if(null != mCurHelpHint && mCurHintTickCount > mCurHelpHint.TimeOutCnt)
				{
					EndCurHelpHint(true);
					return;
				}
			}
		}
		
		// Once per period: drops task events whose task is complete or whose fire count reached
		// MaxTime, picks at most one due event, and advances the others' timers.
		if (mRepeatCounter != null && mRepeatCounter.IncCounter((uint)deltime))
		{
			mRepeatCounter.Reset(false);
			if (mHelpEventConf != null)
			{
				// Changes are collected in lists because the dictionary cannot be modified while
				// it is being enumerated.
				List<int> removeList = new List<int>();
				List<int> addList = new List<int>();
				Dictionary<int, int>.Enumerator enumerator = mRepeatEventTimeDic.GetEnumerator();
				int HelpId = 0;
				while (enumerator.MoveNext())
				{
					UEHelpEventConf.TaskAcceptEventInfo eventInfo = mHelpEventConf.GetEventInfo(enumerator.Current.Key);
					UEHostTask taskMan = UEGlobal.GetHostTaskMan();
					if (eventInfo != null)
					{
						if (taskMan.IsTaskComplete((uint)eventInfo.TaskId, 1))
						{
							removeList.Add(enumerator.Current.Key);
							continue;
						}

						if (mRepeatEventDic.ContainsKey(enumerator.Current.Key)  && eventInfo.MaxTime > 0)
						{
							if (mRepeatEventDic[enumerator.Current.Key] >= eventInfo.MaxTime)
							{
								removeList.Add(enumerator.Current.Key);
								continue;
							}
						}
						
						// Only an event that is due while no hint is current is picked; with
						// several due the last one enumerated wins, and the others keep their
						// value and stay due.
						if (eventInfo.tickSeconds <= enumerator.Current.Value && mCurHelpHint == null)
						{
							HelpId = enumerator.Current.Key;
						}
						else
						{
							addList.Add(enumerator.Current.Key);
						}
					}
				}
				for(int i = 0; i < removeList.Count; i++)
				{
					if (mRepeatEventTimeDic.ContainsKey(removeList[i]))
					{
						mRepeatEventTimeDic.Remove(removeList[i]);
					}
					
					if (mRepeatEventDic.ContainsKey(removeList[i]))
					{
						mRepeatEventDic.Remove(removeList[i]);
					}
				}
				// The picked event's timer is dropped; OnHelpEvent adds it back at 0 only if it
				// maps to a hint that needs completion checks.
				if (mRepeatEventTimeDic.ContainsKey(HelpId))
				{
					mRepeatEventTimeDic.Remove(HelpId);
				}
				int curTime = 0;
				for(int i = 0; i < addList.Count; i++)
				{
					// Events with no config are neither removed nor advanced. Example: tickSeconds
					// 5 fires again after five periods.
					if (mRepeatEventTimeDic.ContainsKey(addList[i]))
					{
						curTime = mRepeatEventTimeDic[addList[i]]+1;
						mRepeatEventTimeDic[addList[i]] = curTime;
					}
				}
				if (HelpId > 0)
				{
					OnHelpEvent(1, HelpId, -1, null);
				}
			}
		}
	}
	
	private bool AlignToObj()
	{
		// Target priority: item id, cell, dungeon button, activity cell, then object path. With
		// none configured AlignImg is left unchanged and true is returned.
		if (mCurHelpHint.AlignItemId > 0)
		{
			AlignImg = GetObjByItemID((uint)mCurHelpHint.AlignItemId);
			if(AlignImg == null)
				return false;
		}
		else if(mCurHelpHint.CellID >= 0)
		{
			AlignImg = GetObjByCellID(mCurHelpHint.AlignImg, mCurHelpHint.CellID);
			if(AlignImg == null)
				return false;
		}
		else if (mCurHelpHint.DungeonId != -1 && mCurHelpHint.DungeonButton != -1)
		{
			DlgDungeon dialog = UEGlobal.GetUIMan().GetDialog<DlgDungeon>();
			if (dialog != null)
			{
				AlignImg = dialog.GetDungeonButton((uint)mCurHelpHint.DungeonId, mCurHelpHint.DungeonButton);
				if (AlignImg == null)
					return false;
			}
		}
		else if(mCurHelpHint.ActivityId != -1)
		{
			UEActivityMan actMan = UEGlobal.GetActivityMan();
			if (actMan != null)
			{
				UEActivity activity = actMan.GetActivity(mCurHelpHint.ActivityId);
				if (activity != null)
				{
					switch(activity.GetParentType())
					{
					case ACTIVITY_PARENT_TYPE.NORMAL:
						DlgActivity dialogActivity = UEGlobal.GetUIMan().GetDialog<DlgActivity>();
						if (dialogActivity != null)
						{
							AlignDlg = dialogActivity;
							DlgActivityCell actCell = dialogActivity.GetActivityCellByID(mCurHelpHint.ActivityId);
							if (actCell != null)
							{
								AlignImg = actCell.transform;
							}
							if (AlignImg == null)
								return false;
						}
						break;
					case ACTIVITY_PARENT_TYPE.PVP:
						DlgArenaChoice dialogArena = UEGlobal.GetUIMan().GetDialog<DlgArenaChoice>();
						if (dialogArena != null)
						{
							AlignDlg = dialogArena;
							DlgActivityCell arenaCell = dialogArena.GetActivityCellByID(mCurHelpHint.ActivityId);
							if (arenaCell != null)
							{
								AlignImg = arenaCell.transform;
							}
							if (AlignImg == null)
								return false;
						}
						break;
					}
				}
			}
		}
		else if(!string.IsNullOrEmpty(mCurHelpHint.AlignImg))
		{
			AlignImg = GetObjByObjPath(mCurHelpHint.AlignImg);
			if (AlignImg == null)
				return false;

		}
		
		GetCloseObj();
		return true;
	}
	
	private bool coverCanshow()
	{
		// True exactly when AlignDlg is non-null and showing; a valid AlignRect only selects which
		// branch checks it.
		int[] imgRect = mCurHelpHint.AlignRect;
		if (imgRect != null && AlignDlg != null && imgRect[2] - imgRect[0] >= 0 && imgRect[1] - imgRect[3] >= 0)
		{
			if (AlignDlg.IsShow())
			{
				return true;
			}
		}
		else if (AlignDlg != null && AlignDlg.IsShow())
		{
			return true;
		}
		return false;
	}
	
	//显示信息
	private bool ShowHelpHintDlg()
	{
		// AlignRect needs [2] >= [0] and [1] >= [3], e.g. {-100, 50, 100, -50}; a valid rectangle
		// takes priority over AlignImg.
		int[] imgRect = mCurHelpHint.AlignRect;
		DlgHelpHint helpInfo = UEGlobal.GetUIMan().OpenDialog<DlgHelpHint>(false);
		if(null != helpInfo)
		{
			helpInfo.HintType = mCurHelpHint.HintType;
			helpInfo.HintText = mCurHelpHint.HintText;
			helpInfo.FrameType = mCurHelpHint.FrameType;
			helpInfo.ModelID = mCurHelpHint.ModelID;
			helpInfo.ModelNameID = mCurHelpHint.ModelNameID;
			helpInfo.AudioID = mCurHelpHint.AudioID;
			
			if (imgRect != null && AlignDlg != null && imgRect[2] - imgRect[0] >= 0 && imgRect[1] - imgRect[3] >= 0)
			{
				mHintSetSucceed = helpInfo.AlignToRect(AlignDlg.transform, imgRect);
				// A failed alignment returns false, which makes Tick end the hint.
				if (!mHintSetSucceed)
				{
					return false;
				}
			}
			else if(AlignImg != null)
			{
				mHintSetSucceed = helpInfo.AlignToImage(AlignImg);
				if (!mHintSetSucceed)
				{
					return false;
				}
			}		
			
			// Corners 1 and 3 become the region passed to SetHintCover.
			topLeft = helpInfo.AlignCorners[1];
			bottomRight = helpInfo.AlignCorners[3];
			if (mCurHelpHint.UseCover && mHintSetSucceed)
			{
				SetHintCover();
			}
			helpInfo.ShowInfo();
			// If no alignment ran, mHintSetSucceed is still false from the last reset, so the
			// dialog hides but gestures stay hooked.
			if(mHintSetSucceed)
				UEUITools.PlayTween(helpInfo, 1, true);
			else
				helpInfo.Hide();
		}
		
		///添加手势统一屏蔽
		UIManager uiMan = UEGlobal.GetUIMan();
		if (uiMan != null)
		{
			uiMan.UIGesture += UIGestureInput;
		}
		
		mIsDlgHintShow = true;
		return true;
	}

	private void ShowGuidMove()
	{
		DlgGuidMoving guidMove = UEGlobal.GetUIMan().OpenDialog<DlgGuidMoving>(false);
		if (null != guidMove)
		{
			guidMove.HintText = mCurHelpHint.HintText;
			guidMove.HintType = mCurHelpHint.HintType;
			guidMove.ShowInfo();
			///添加手势统一屏蔽
			UIManager uiMan = UEGlobal.GetUIMan();
			if (uiMan != null)
			{
				uiMan.UIGesture += UIGestureInput;
			}
		}
		// Set even if the dialog fails to open, so it is not retried.
		mIsGuidMoving = true;
		
	}

	private void ShowGuidATK()
	{
		DlgGuidMoving guidMove = UEGlobal.GetUIMan().OpenDialog<DlgGuidMoving>(false);
		if (null != guidMove)
		{
			guidMove.HintText = mCurHelpHint.HintText;
			guidMove.HintType = mCurHelpHint.HintType;

			if (null != AlignImg)
			{
				mHintSetSucceed = guidMove.AlignToImage(AlignImg);
				// An alignment failure ends the hint immediately.
				if (!mHintSetSucceed)
				{
					EndCurHelpHint();
					return;
				}
				if (mHintSetSucceed)
				{
					topLeft = guidMove.toLeftUp;
					bottomRight = guidMove.toRightDown;
					
					if (mCurHelpHint.UseCover)
					{
						SetHintCover();
					}
			
					guidMove.ShowInfo();
				}
				else
				{
					guidMove.Hide();
				}
			}
			
			///添加手势统一屏蔽
			UIManager uiMan = UEGlobal.GetUIMan();
			if (uiMan != null)
			{
				uiMan.UIGesture += UIGestureInput;
			}
			// Set only when the dialog opened, so a failed open is retried on the next tick.
			mIsGuidATK = true;
		}
		
	}
	
	//新手引导事件触发
	public void OnHelpEvent(int type,int eventID,int param = -1,string strparam = null)
	{
		if(null == mHelpEventConf)
			return;
		
		// A non-negative id triggers that hint; a negative id ends the current hint with the
		// matching positive id. Example: -7 ends hint 7.
		int helpId = mHelpEventConf.GetEventHelpID(type, eventID, param, strparam);

		if(helpId >= 0)
		{
			TrigHelpHint(helpId);
			//引导检查
			if (type == 1) //task
			{
				UEHelpEventConf.TaskAcceptEventInfo eventInfo = mHelpEventConf.GetEventInfo(eventID);
				if (eventInfo != null && eventInfo.needCheckComplete)
				{
					// For task events needing completion checks, each fire adds one to the count
					// and restarts the event timer from 0 for Tick.
					if (mRepeatEventDic.ContainsKey(eventID))
					{
						mRepeatEventDic[eventID] = mRepeatEventDic[eventID] + 1;
					}
					else 
					{
						mRepeatEventDic[eventID] = 1;
					}

					mRepeatEventTimeDic[eventID] = 0;
				}
			}
			
			
		}
		else
		{
			//当前引导退出
			if(null != mCurHelpHint && mCurHelpHint.HelpId == -helpId)
				EndCurHelpHint();
		}
	}
	
	//重置
	public void ResetData()
	{
		// Only trigger counts are cleared; the current hint and repeat-event timers remain.
		mHelpTimes.Clear();
	}
	
	// 序列化
	public OctetsStreamLE Marshal(GNET.Common.OctetsStreamLE os)
	{
		// Writes the count, then each key and value pair in dictionary order; UnMarshal reads them
		// back in that layout.
		os.marshal(mHelpTimes.Count);
		Dictionary<uint, uint>.Enumerator enumerator = mHelpTimes.GetEnumerator();
		while (enumerator.MoveNext())
		{
			os.marshal(enumerator.Current.Key);
			os.marshal(enumerator.Current.Value);
		}
		
		return os;
	}

	// 反序列化
	public bool UnMarshal(GNET.Common.OctetsStreamLE os, int version)
	{
		// Streams older than version 2 carry no data, and the existing counts are left as they
		// are.
		if(version < 2)
		{
			return true;
		}
		
		uint cnt = os.unmarshal_uint();
		
		mHelpTimes.Clear();
		
		for(int i = 0; i < cnt; i++)
		{
			uint key = os.unmarshal_uint();
			uint value = os.unmarshal_uint();
			
			// With duplicate keys, the first value read is kept.
			if(!mHelpTimes.ContainsKey(key))
			{
				mHelpTimes.Add(key, value);
			}
		}
		
		return true;
	}
	#endregion
}
