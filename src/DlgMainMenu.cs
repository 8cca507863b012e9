/*
 * Drives the main menu panel. OnInit binds each button to a handler, and most handlers open one
 * dialog through the UI manager. Some handlers first refuse with an error notice when the host
 * player is in an instance, on the chaos maze map or at home. Tick adds frame time in milliseconds
 * to a counter; once it passes 500 it refreshes the experience dialog and the server-time label,
 * then resets the counter. OnShow refreshes the time label and the team-registration flags, and
 * OnHide hides the experience dialog that the refresh opened.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// class DlgMainMenu
/// </summary>
public class DlgMainMenu : DlgPanel
{
	// 背包
	public DlgButton	_invertoryButton;
	// 装备
	public DlgButton	_equipButton;
	// 地下城
	public DlgButton	_dungeonButton;
	// 技能
	public DlgButton	_skillButton;
	// 历险
	public DlgButton	_adventureButton;
	// 活动
	public DlgButton	_activeButton;
	// 任务
	public DlgButton	_dailyTaskButton;
    // 小弟
    public DlgButton _minionButton;
    // 小地图
    public DlgButton _mapButton;
	// 福利（3.5）
	public DlgButton	_welfareButton;

	// 幸运招募
	public  DlgButton   ButtonLottery;
	// 装扮
	public  DlgButton   ButtonSkin;

	// 公会
	public  DlgButton   ButtonLeague;
	// arena
	public DlgButton 	ButtonPVP;
	// 排行榜
	public DlgButton ButtonRanks;
	// 买卖
	public DlgButton ButtonAuction;
	// 兑换
	public DlgButton ButtonExchange;
	// 称号
	public DlgButton ButtonTitle;
	// 随机队伍
	public DlgButton ButtonRandom;
    // 一键匹配
    public DlgButton ButtonAutoMatch;
	//快速匹配标记
	public GameObject RegistRandomFlag;
	public GameObject UnRegistRandomFlag;

	// Exp 进度条
	public  UISlider _expProgress;
	// Exp 文字
	public  UILabel _expLabel;
	// 日常任务完成情况
	public UILabel _dailyTaskState;
	// 组队标志
	public GameObject TeamMatchFlag;
    // 服务器时间
    public UILabel ServerTimeLabel;

	/// <summary>
	/// Accumulates milliseconds between info refreshes in Tick; it is created in OnInit, so Tick
	/// does nothing until OnInit has run.
	/// </summary>
	private UECounter mCntFreshInfo = null;

    /// <summary>
    /// Last server time written to the label; it starts at the default DateTime, so the first call
    /// that reaches the comparison always writes the label.
    /// </summary>
    private DateTime mServerTime;

	// constructed
	public DlgMainMenu() : base()
	{
	}

	public override void OnInit()
	{
		base.OnInit();

		// The counter must exist before Tick uses it, and it starts from a reset state so the
		// first refresh waits a full interval.
		mCntFreshInfo = new UECounter();
		mCntFreshInfo.Reset(false);

		// These bindings have no null check, so each of these buttons must be assigned in the
		// panel or OnInit throws NullReferenceException.
		_invertoryButton.SetOnClickCallback(InvertoryButtonOnClick);
		_equipButton.SetOnClickCallback(EquipButtonOnClick);
		_dungeonButton.SetOnClickCallback(DungeonButtonOnClick);
		_skillButton.SetOnClickCallback(SkillButtonOnClick);
		_adventureButton.SetOnClickCallback(AdventureOnClick);
		_activeButton.SetOnClickCallback(ActiveOnClick);
        _minionButton.SetOnClickCallback(MinionOnClick);
        _mapButton.SetOnClickCallback(MapOnClick);

		ButtonLottery.SetOnClickCallback(ButtonLotteryClick);
		ButtonSkin.SetOnClickCallback(ButtonSkinClick);
		ButtonLeague.SetOnClickCallback(ButtonLeagueClick);
		ButtonPVP.SetOnClickCallback(ButtonPVPClick);
		ButtonRanks.SetOnClickCallback(ButtonRanksClick);

		// Buttons from here on are null-checked, so a menu layout may leave them out.
		if (null != ButtonAuction)
		{
			ButtonAuction.SetOnClickCallback(ButtonAuctionClick);
		}

		if (_dailyTaskButton != null)
			_dailyTaskButton.SetOnClickCallback(DailyTaskOnClick);
		if (_welfareButton != null)
			_welfareButton.SetOnClickCallback(WelfareBtnOnClick);

		if (null != ButtonExchange) { ButtonExchange.SetOnClickCallback (ExchangeBtnOnClick); }

		if ( null != ButtonTitle ){ ButtonTitle.SetOnClickCallback(ButtonTitleClick); }

		if ( null != ButtonRandom ){ ButtonRandom.SetOnClickCallback(ButtonRandomClick); }

        if (null != ButtonAutoMatch)
        {
            ButtonAutoMatch.SetOnClickCallback(ButtonAutoMatchClick);
        }

		// Fills the daily task label once here; this class calls RefreshDailyTaskState nowhere
		// else.
		RefreshDailyTaskState();
        
        if (UEGlobal.GetLeagueMan() != null)
        {
            // Asks the league manager for the host player's league data when a manager exists;
            // ButtonLeagueClick makes the same request.
            UEGlobal.GetLeagueMan().RequestHostPlayerLeague();
        }
	}

	public override void OnShow()
	{
		base.OnShow();

        CheckShowTime();

		CheckTeamMatchFlag();
	}

	// Unity 生命周期
	protected override void Tick()
	{
		base.Tick();

		if (this.mCntFreshInfo != null)
		{
			// Frame time in seconds becomes whole milliseconds, truncated by the cast. At 60
			// frames per second each frame adds 16, so the counter passes 500 after 32 frames,
			// about twice a second.
			this.mCntFreshInfo.IncCounter((uint)(Time.deltaTime * 1000));

			if (this.mCntFreshInfo.counter > 500)
			{
				// DisplayExp runs on every refresh, not only when experience changes, and calls
				// OpenDialog for the experience dialog each time.
				this.DisplayExp();
				this.mCntFreshInfo.Reset(false);

                CheckShowTime();
			}	
		}
	}

    //check show time
    private void CheckShowTime()
    {
        // With no game object there is no server time to show, so the label keeps its last text.
        if (UEGlobal.GetGame() == null)
        {
            return;
        }

        // When the district config turns off time-zone display, the label is cleared on every
        // call.
        if (UEDistrictConf.IsShowTimeZonesDiff() == false)
        {
            if (ServerTimeLabel != null)
            {
                ServerTimeLabel.text = string.Empty;
            }

            return;
        }

        DateTime serverTime = UEGlobal.GetGame().GetServLocalTime();

        // Seconds are ignored, so the label is rewritten at most once per minute of server time.
        if (serverTime.Year != mServerTime.Year
            || serverTime.Month != mServerTime.Month
            || serverTime.Day != mServerTime.Day
            || serverTime.Hour != mServerTime.Hour
            || serverTime.Minute != mServerTime.Minute)
        {
            mServerTime = serverTime;
            //set label
            TimeSpan ts = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
            int serverTimeZoneBias = UEGlobal.GetGame().TimeZonebias;
            // The offset shown is the local UTC offset in whole hours plus the server bias divided
            // by 60, both truncated. Local +8 h with bias -480 gives 8 + (-8) = 0; a bias of 90
            // adds only 1, and a local +5:30 counts as 5.
            int nGmtTime = (int)ts.TotalHours + serverTimeZoneBias / 60;
            if (ServerTimeLabel != null)
            {
                // The format string receives month, day, the HH:mm time and that offset as
                // arguments 0 to 3.
                ServerTimeLabel.text = string.Format(UEGlobal.GetString("SERVER_TIME"), mServerTime.Month, mServerTime.Day, mServerTime.ToString("HH:mm"), nGmtTime);
            }
        }
    }

	// 更新 Exp
	public void DisplayExp()
	{
		// Sets Once to false and calls ShowLabelInMain(false) on the experience dialog at every
		// refresh; OnHide hides this dialog again.
		var dep = UEGlobal.GetUIMan().OpenDialog<DlgExpProgress>(false);
		if (dep != null)
		{
			dep.Once = false;
			dep.ShowLabelInMain(false);
		}
	}

	private void InvertoryButtonOnClick()
	{
		UEGlobal.GetUIMan().OpenDialog<DlgInventory>(false);
	}

	private void EquipButtonOnClick()
	{
		UEGlobal.GetUIMan().OpenDialog<DlgEquipMain>(false);
	}

	private void DungeonButtonOnClick()
	{
		// The dungeon list refuses to open inside an instance or on the chaos maze map, each case
		// with its own message.
		if (UEPlayerUtil.IsHostInInstance())
		{
			UEGlobal.ShowNotify(UEGlobal.GetString("CAN_NOT_OPEN_INSTANCE"), DlgTipMan.MessageType.ERROR, false);
			return;
		}

		if(UEPlayerUtil.IsHostInChaosMazeMap())
		{
			UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_CAN_NOT_INSTANCE"), DlgTipMan.MessageType.ERROR, false);
			return ;
		}

		UEGlobal.GetUIMan().OpenDialog<DlgDungeon>(false);
	}
		
	private void SkillButtonOnClick()
	{
		UEGlobal.GetUIMan().OpenDialog<DlgSkillMain>(false);
	}

	private void AdventureOnClick()
	{
		UEGlobal.GetUIMan().OpenDialog<DlgAdventureMain>(false);
	}

	private void ActiveOnClick()
	{
        // Inside an instance the activity dialog opens only when the dungeon is known and is not
        // an apocalypse maze; outside any instance it always opens.
        if(UEPlayerUtil.IsHostInInstance())
        {
            UEDungeon dungeon = UEGlobal.GetDungeon();
            if(dungeon == null || dungeon.GetDungeonType() == UEDungeon.DUNGEON_TYPE.APOCALYPSE_MAZE)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("APOCALYPSE_MAZE_CANNOT_OPENACTIVITY"), DlgTipMan.MessageType.ERROR, false);
                return;
            }
        }
        UEGlobal.GetUIMan().OpenDialog<DlgActivityMain>(false);
	}

	private void DailyTaskOnClick()
	{
		UEGlobal.GetUIMan().OpenDialog<DlgTaskMain>(false);
	}
		
	private void WelfareBtnOnClick()
	{
		var tab = UEGlobal.GetUIMan().OpenDialog<DlgChargeMain>(false);
		if(tab != null)
		{
			// Opens the charge dialog straight onto its welfare tab.
			tab.ClickTab(DlgChargeMain.ChargeTab.WELFARE, null);
		}
	}

	private void ExchangeBtnOnClick()
	{
		UEGlobal.GetUIMan().OpenDialog<DlgExchangeMain> (false);
	}

	private void ExChangeHandler()
	{
	}

    private void MinionOnClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgMinionMain>(false);
    }
    
	//展开小地图
    private void MapOnClick()
    {
        UEWorld world = UEGlobal.GetCurWorld();
        UEInstance insanceConf = UEGlobal.GetInsanceConf();
        // A missing world or instance config makes the click silently do nothing.
        if (world == null || insanceConf == null)
        {
            return;
        }
        InstanceInfo instanceInfo = insanceConf != null ? insanceConf.GetInstanceInfo(world.InstanceID) : null;
        
        UEHomeLandMan homelandMan = UEGlobal.GetHomelandMan();
        // The home check comes before the general instance check, so inside home the more specific
        // home message shows.
        if (homelandMan != null && homelandMan.IsInHomeInstance())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("CAN_NOT_OPEN_MAP_HOME"), DlgTipMan.MessageType.ERROR, false);
            return;
        }
	
        if (UEPlayerUtil.IsHostInInstance())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("CAN_NOT_OPEN_MAP"), DlgTipMan.MessageType.ERROR, false);
            return;
        }
        UEGlobal.GetUIMan().OpenDialog<DlgMap>(false);
    }

	private void ButtonLotteryClick()
	{
		// Lucky draw data is requested from the server before the dialog opens on the luck type.
		UEC2SCmd.CmdQueryLuckyDrawData();

		var dlg = UEGlobal.GetUIMan().OpenDialog<DlgLottery>(false);
		if(dlg != null)
			dlg.ShowLotteryType(DlgLottery.SHOW_LOTTERY_TYPE.LUCK);
	}

	private void ButtonSkinClick()
	{
		UEGlobal.GetUIMan().OpenDialog<DlgSkinMain>(false);
	}

	private void ButtonLeagueClick()
	{
        // The central server and the chaos maze map each block the league button with an error
        // notice.
        if(UEGlobal.IsServerCentral())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR, false);
            return;
        }
        if(UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR, false);
            return;
        }
        
		// A host with no league gets the join-or-create dialog instead of the league main dialog.
		if(UEGlobal.GetHostPlayer().GetLeague() == null)
		{
			UEGlobal.GetUIMan().OpenDialog<DlgLeagueJoinOrCreate>(false);
		}
		else
		{
            UELeague league = UEGlobal.GetHostLeague();
            // A league on the player with no league detail is logged as an error, and the click
            // ends there.
            if (league == null || league.GetDetail() == null)
            {
                BelraVex.UELogMan.LogError("league.GetDetail() == null", BelraVex.LoggerFile.LF_DEFAULT);
                return;
            }

            LEAGUE_CASTES caste = league.GetDetail().GetCaste(UEGlobal.GetHostPlayerID());
            // The dialog goes straight to the application tabs only when the host can recruit, at
            // least one application is pending and the league button shows a shown 'New' red
            // point. Otherwise the league main dialog opens normally and league data is requested
            // again.
            if (UELeagueUtils.DoHostHaveRight(LEAGUE_RIGHTS.LEAGUE_PR_RECRUIT) &&  
                league.GetDetail().GetLeagueApplyList().Count > 0 && 
                ButtonLeague.GetRedPointType() == DlgButton.RedPointType.New && 
                ButtonLeague.IsRedPointNodeShow())
            {
                var dialog = UEGlobal.GetUIMan().OpenDialog<DlgLeagueMain>(false);
                if (dialog != null)
			    {
			        // Selects cell 1 of the league main tab grid, then cell 1 of the member
			        // dialog's tab grid if that dialog exists.
			        dialog._gridViewTab.SelectCell(1, true);
                    DlgLeagueMemberMain dlgMemberMain = UEGlobal.GetUIMan().GetDialog<DlgLeagueMemberMain>();
                    if (dlgMemberMain != null)
                    {
                        dlgMemberMain._gridViewTab.SelectCell(1, true); 
                    }
			    }
			    
            }
            else
            {
                UEGlobal.GetUIMan().OpenDialog<DlgLeagueMain>(false);

                if (UEGlobal.GetLeagueMan() != null)
                {
                    UEGlobal.GetLeagueMan().RequestHostPlayerLeague();
                }
            }
        }
	}
	
	private void ButtonPVPClick()
	{
		UEGlobal.GetUIMan().OpenDialog<DlgArenaMain>(false);
	}

	private void ButtonRanksClick()
	{
		UEGlobal.GetUIMan().OpenDialog<DlgRanksMain>(false);
	}

	private void ButtonAuctionClick()
	{
		UEGlobal.GetUIMan().OpenDialog<DlgAuctionMain>(false);
	}

	private void ButtonTitleClick()
	{
		UEGlobal.GetUIMan().OpenDialog<DlgTitleMain>(false);
	}

	// OpenDlgRandom
	private void ButtonRandomClick()
	{
		// Random team and one-key match below share the same two refusals as the dungeon button.
		if (UEPlayerUtil.IsHostInInstance())
		{
			UEGlobal.ShowNotify(UEGlobal.GetString("CAN_NOT_OPEN_RANDOM"), DlgTipMan.MessageType.ERROR, false);
			return;
		}

		if(UEPlayerUtil.IsHostInChaosMazeMap())
		{
			UEGlobal.ShowNotify(UEGlobal.GetString("CAN_NOT_OPEN_RANDOM"), DlgTipMan.MessageType.ERROR, false);
			return ;
		}

		UEGlobal.GetUIMan().OpenDialog<DlgDungeonRandom>(false);
	}

    // OpenDlgOneKeyAutoMatch
    private void ButtonAutoMatchClick()
    {
        if (UEPlayerUtil.IsHostInInstance())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("CAN_NOT_OPEN_AUTOMATCH"), DlgTipMan.MessageType.ERROR, false);
            return;
        }

        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("CAN_NOT_OPEN_AUTOMATCH"), DlgTipMan.MessageType.ERROR, false);
            return;
        }

        UEGlobal.GetUIMan().OpenDialog<DlgOneKeyAutoMatch>(false);
    }

	public void RefreshDailyTaskState()
	{
		string pStr = string.Empty;
		var task = UEGlobal.GetHostTaskMan();
		if(task != null)
		{
			// The result text comes back by ref; with no task manager it stays empty and the label
			// is cleared.
			task.GetDailyTaskCompleteResult(ref pStr, UETaskUIMan.TASK_DATELY_TYPE.ALL);
		}

		if(_dailyTaskState != null)
			_dailyTaskState.text = pStr;
	}

	/// <summary>
	/// check组队
	/// </summary>
	private void CheckTeamMatchFlag()
	{
		if (UEGlobal.GetTeamDungeonMan() != null)
		{
			List<UETeamPlatformBaseMan.RegisterInfo> list = UEGlobal.GetTeamDungeonMan().RegisterInfoList;

			bool show = false;
			bool registRandom = false;
			// Only the first registration that is not expired decides both flags, because the loop
			// breaks after it. Example: entries [expired, random instance, team leader] give
			// registRandom true and show false.
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].state != UETeamPlatformBaseMan.RegistState.OUT_TIME)
				{
					if(list[i].type == UETeamPlatformBaseMan.ClientPlatformType.RANDOM_INSTANCE)
					{
						registRandom	= true;
					}
					if (list[i].type == UETeamPlatformBaseMan.ClientPlatformType.TEAMLEADER)
					{
						show = true;
					}
					break;
				}
			}
			if (TeamMatchFlag != null)
			{
				TeamMatchFlag.SetActive(show);
			}
			if(RegistRandomFlag != null)
			{
				RegistRandomFlag.SetActive(registRandom);
			}
			if(UnRegistRandomFlag != null)
			{
				// The two random-registration flags are always set to opposite states.
				UnRegistRandomFlag.SetActive(!registRandom);
			}
		}
	}

	public override void OnHide()
	{
		base.OnHide();
		// Hides the experience dialog that DisplayExp keeps opening while the menu is shown.
		UEGlobal.GetUIMan().HideDialog<DlgExpProgress>();
	}
}
