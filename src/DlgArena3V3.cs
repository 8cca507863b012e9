/*
 * Runs the 3v3 arena panel. OnInit wires the buttons and fills a scroll view of arena titles,
 * preselecting the first one the player can use. OnShow requests arena info from the server.
 * UpdateArenaInfo fills the rank, win and fail counts and today's reward amounts from the arena
 * manager and the arena config, then RefreshRegisterState picks which of join, ticket or cancel is
 * shown. Register, cancel and reset each run their checks before sending anything, and register
 * and reset can ask for confirmation first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgArena3V3 : DlgPanel
{
    public DlgButton _returnBtn;
    public UILabel RankLabel;
    public UILabel WeekWinLabel;
    public UILabel WeekFailLabel;
    public UILabel WinTodayLabel;
	public DlgButton JoinBtn;
	public DlgButton CancelBtn;
	public DlgButton TicketBtn;
	public DlgButton HelpBtn;
	public GameObject[] TodayFailFlags;
	public DlgButton ResetButton;
    public DlgButton Awardbutton;
    public DlgScrollView TitleView;
    public DlgButton RankButton;
    public GameObject MailAwardFlag;
    public UILabel CashAwardLabel1;
    public UILabel CashAwardLabel2;
    public UILabel MoneyAwardLabel1;
    public UILabel MoneyAwardLabel2;

    /// <summary>
    /// Arena title configs, in the order shown in TitleView; cell indexes map straight onto this
    /// list.
    /// </summary>
    List<UIDataArena3v3Title> mTitleConfigs;
    public override void OnInit()
    {
        base.OnInit();
        if(JoinBtn != null)
        {
            JoinBtn.SetOnClickCallback(ArenaRegisterHandler);
        }
        if(CancelBtn != null)
        {
            CancelBtn.SetOnClickCallback(ArenaCancelHandler);
        }
        if(TicketBtn != null)
        {
            TicketBtn.SetOnClickCallback(ArenaTicketHandler);
        }
        if(HelpBtn != null)
        {
            HelpBtn.SetOnClickCallback(HelpBtnHandler);
        }
        if (_returnBtn != null)
        {
            _returnBtn.SetOnClickCallback(BackToArena);
        }
        if(ResetButton != null)
        {
            ResetButton.SetOnClickCallback(ResetHandler);
        }
        if (Awardbutton != null)
        {
            Awardbutton.SetOnClickCallback(AwardHandler);
        }
        if(RankButton != null)
        {
            RankButton.SetOnClickCallback(RankHandler);
        }

        UETitleMan titleMan = UEGlobal.GetTitleMan();
        mTitleConfigs = UIDataUtil.GetLstArena3v3Title();
        // The player's titles are scanned in order, and the first usable one found in the configs
        // chooses the selected row. For example, titles [A unusable, B usable and at config index
        // 2] select row 2. The inner break leaves only the config loop, and the check below ends
        // the outer loop.
        int select = -1;
        if (titleMan != null && titleMan.titleInfo != null && mTitleConfigs != null)
        {
            
            for (int i = 0; i < titleMan.titleInfo.Count; ++i)
            {
                if (titleMan.titleInfo[i].CanUse)
                {
                    for (int j = 0; j < mTitleConfigs.Count; ++j)
                    {
                        if (titleMan.titleInfo[i].id == mTitleConfigs[j].titleId)
                        {
                            select = j;
                            break;
                        }

                    }
                }
                if (select != -1)
                    break;
            }           
        }
        if (select == -1)
        {
            // With no usable arena title, the last config entry is selected.
            select = mTitleConfigs.Count - 1;
        }

        if(TitleView != null)
        {
            TitleView.Init(mTitleConfigs.Count, CreateTitleCell, SelectTitleCell);
            TitleView.UpdateView(select);
        }
    }

    void CreateTitleCell(DlgGridCell cell, int index)
    {
        DlgArena3V3TitleCell c = cell.GetComponent<DlgArena3V3TitleCell>();
        if(c != null)
        {
            c.SetInfo(mTitleConfigs[index]);
        }
    }

    void SelectTitleCell(DlgGridCell cell, int index)
    {
    }

    void BackToArena()
    {
        // The arena main dialog is opened before this panel closes itself.
        UEGlobal.GetUIMan().OpenDialog<DlgArenaMain>(false);
        Close();
    }

	void HelpBtnHandler()
	{
		UEGlobal.GetUIMan().OpenDialog<DlgArena3V3Help>(false);
	}

    public override void OnShow()
    {
        base.OnShow();
        // Fresh counts come from the server, so the labels are not filled here.
        UEC2SDlv.GetArenaInfo();
    }

    /// <summary>
    /// 更新竞技场信息（得到排名，今日战胜数，失败数，胜利数，参赛令状态）
    /// </summary>
    public void UpdateArenaInfo()
    {
        UEArenaMan mArenaMan = UEGlobal.GetArenaMan();
        if (mArenaMan != null)
        {
            if (this.RankLabel != null)
            {
                // A rank of 0 is shown as the NO_RANK text, not as a number.
                if (mArenaMan.MyRank == 0)
                {
                    RankLabel.text = UEGlobal.GetString("NO_RANK");
                }
                else
                {
                    RankLabel.text = mArenaMan.MyRank.ToString();
                }
                    
            }
            if (this.WeekWinLabel != null)
            {
                this.WeekWinLabel.text = mArenaMan.WeekWinNum.ToString();
            }
            if (this.WeekFailLabel != null)
            {
                this.WeekFailLabel.text = mArenaMan.WeekFailNum.ToString();
            }
            if (this.WinTodayLabel != null)
            {
                this.WinTodayLabel.text = mArenaMan.TodayWinNum.ToString();
            }
            if (TodayFailFlags != null)
            {
                for (int i = 0; i < TodayFailFlags.Length; ++i)
                {
                    if (TodayFailFlags[i] == null)
                        continue;

                    // The first TodayFailNum flags are turned on: with three flags and two fails,
                    // flags 0 and 1 show and flag 2 is hidden.
                    if (i < mArenaMan.TodayFailNum)
                    {
                        TodayFailFlags[i].SetActive(true);
                    }
                    else
                    {
                        TodayFailFlags[i].SetActive(false);
                    }
                }                
            }

			ARENA_CONFIG config = UEDataUtil.GetArenaConfig();
			if (config != null)
			{
				int money1 = 0;
				int money2 = 0;
				int cash1 = 0;
				int cash2 = 0;
				// Without a ticket and before any match today, every reward reads 0.
				if (mArenaMan.ArenaTicketStatus == (uint)ARENA_TICKET_STATUS.OUT &&
					mArenaMan.TodayWinNum == 0 && mArenaMan.TodayFailNum == 0)
				{
					money1 = 0;
					money2 = 0;
					cash1 = 0;
					cash2 = 0;
				}
				else
				{
					// TodayWinNum indexes both award tables, and only the first two awards of an
					// entry are read. For example, with two wins, money1 and money2 take the
					// amounts of moneyAwards[2].awards[0] and [1]. A win count beyond the table,
					// or a missing award, leaves 0.
					if (mArenaMan.TodayWinNum < config.moneyAwards.Length)
					{
						if (config.moneyAwards[mArenaMan.TodayWinNum].awards.Length > 0)
						{
							money1 = config.moneyAwards[mArenaMan.TodayWinNum].awards[0].mount;
						}
						if (config.moneyAwards[mArenaMan.TodayWinNum].awards.Length > 1)
						{
							money2 = config.moneyAwards[mArenaMan.TodayWinNum].awards[1].mount;
						}
					}
					if (mArenaMan.TodayWinNum < config.cashAwards.Length)
					{
						if (config.cashAwards[mArenaMan.TodayWinNum].awards.Length > 0)
						{
							cash1 = config.cashAwards[mArenaMan.TodayWinNum].awards[0].mount;
						}
						if (config.cashAwards[mArenaMan.TodayWinNum].awards.Length > 1)
						{
							cash2 = config.cashAwards[mArenaMan.TodayWinNum].awards[1].mount;
						}
					}
				}


				if (MoneyAwardLabel1 != null)
				{
					MoneyAwardLabel1.text = money1.ToString();
				}
				if (MoneyAwardLabel2 != null)
				{
					MoneyAwardLabel2.text = money2.ToString();
				}
				if (CashAwardLabel1 != null)
				{
					CashAwardLabel1.text = cash1.ToString();
				}
				if (CashAwardLabel2 != null)
				{
					CashAwardLabel2.text = cash2.ToString();
				}
			}
			


			if (MailAwardFlag != null)
			{
				// The mail flag shows only when the ticket status is not OUT and today's wins
				// equal 5 or today's fails equal 3.
				if (mArenaMan.ArenaTicketStatus != (uint)ARENA_TICKET_STATUS.OUT &&
						(mArenaMan.TodayWinNum == 5 || mArenaMan.TodayFailNum == 3))
				{
					MailAwardFlag.SetActive(true);
				}
				else
				{
					MailAwardFlag.SetActive(false);
				}

			}
        }

        // Runs even when there is no arena manager; it checks for one itself.
        RefreshRegisterState();
    }

    public void RefreshRegisterState()
    {
        // In the None state, join shows when the ticket status is not OUT and the ticket button
        // shows when it is, with cancel hidden. In any other state only cancel shows.
        if (UEGlobal.GetArenaMan() != null && UEGlobal.GetArenaMan().GetArenaState() == UETeamPlatformBaseMan.TeamPlatform_STATE.None)
        {//显示报名相关按钮
            if (UEGlobal.GetArenaMan().ArenaTicketStatus == (uint)ARENA_TICKET_STATUS.OUT)
            {
                if (JoinBtn != null)
                {
                    JoinBtn.Show(false);
                }
                if (TicketBtn != null)
                {
                    TicketBtn.Show(true);
                }
            }
            else
            {
                if (JoinBtn != null)
                {
                    JoinBtn.Show(true);
                }
                if (TicketBtn != null)
                {
                    TicketBtn.Show(false);
                }
            }
            if (CancelBtn != null)
            {
                CancelBtn.Show(false);
            }
        }
        else
        {//显示取消相关按钮
            if (JoinBtn != null)
            {
                JoinBtn.Show(false);
            }
            if (TicketBtn != null)
            {
                TicketBtn.Show(false);
            }
            if (CancelBtn != null)
            {
                CancelBtn.Show(true);
            }
        }
    }

    void ArenaRegisterHandler()
    {
        // Registration proceeds only when CheckCanRegister(4301) returns true.
        if (UEGlobal.GetArenaMan() != null && UEGlobal.GetArenaMan().CheckCanRegister(4301) == true)
        {//判断报名->网络选择确认框
            if (UEGlobal.GetGame() != null)
            {
                UELocalInfo localInfo = UEGlobal.GetGame().LocalInfo;
                // Starts as GOOD, so a missing LocalInfo registers without the network warning.
                PING_STATE state = PING_STATE.GOOD;
                if (localInfo != null)
                {
                    float per = 0.0F;
                    state = localInfo.GetPingPercent(ref per);
                }
                if (state >= PING_STATE.BAD)
                {
                    UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL,UEGlobal.GetString("ARENA_LOW_NET"), UEGlobal.GetString("ARENA_3V3"),
                                          new DlgMsgBox.DelegateMsgBox(RegisterConfirm));
                }
                else
                {
                    DoRegishter();
                }
            }
        }
    }
    void RegisterConfirm(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK){
            // The check is repeated because the arena state can change while the confirmation box
            // is open.
            if(UEGlobal.GetArenaMan() != null && UEGlobal.GetArenaMan().CheckCanRegister(4301) == true)
            {
                DoRegishter();
            }
        }
    }
    void DoRegishter()
    {
        if (UEGlobal.GetArenaMan() != null)
        {
            UEGlobal.GetArenaMan().DoRegister();
        }
    }

    void ArenaCancelHandler()
    {
        if (UEGlobal.GetArenaMan() != null)
        {
			// Cancelling is refused once a match is found or the ready phase has started.
			if( UEGlobal.GetArenaMan().GetArenaState() == UETeamPlatformBaseMan.TeamPlatform_STATE.MatchOk ||
				UEGlobal.GetArenaMan().GetArenaState() == UETeamPlatformBaseMan.TeamPlatform_STATE.Ready ||
                UEGlobal.GetArenaMan().GetArenaState() == UETeamPlatformBaseMan.TeamPlatform_STATE.AllReady)
            {
                //是否在匹配阶段
				UEGlobal.ShowNotify(UEGlobal.GetString("TEAM_MATCH_CANCEL_ERRO"), DlgTipMan.MessageType.ERROR, false);
                return;
            }
			
			// In the None state there is nothing to cancel, so it returns without a message.
			if (UEGlobal.GetArenaMan().GetArenaState() == UETeamPlatformBaseMan.TeamPlatform_STATE.None)
			{
				return;
			}

			//如果是组队状态，判断是否是队长。
			UEHostPlayer player = UEGlobal.GetHostPlayer();
			// A player in a team may cancel only as its leader; a player with no team skips this
			// check.
			if (player != null && player.Team != null && player.Team.GetLeaderId() != player.CID)
			{
				UEGlobal.ShowNotify(UEGlobal.GetString("TEAM_MATCH_ONLY_LEADER"), DlgTipMan.MessageType.ERROR, false);
				return;
			}
		
            UEGlobal.GetArenaMan().DoRegisterCancel();
        }
    }

    void ArenaTicketHandler()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgArena3V3Ticket>(false);
    }

    void ResetHandler()
    {
        ARENA_CONFIG config = UEDataUtil.GetArenaConfig();
        if (config != null)
        {
            DATA_TYPE eType;
            DUNGEON_TIMES_PRICE_CONFIG priceConfig = UEGlobal.GetDataMan().GetData((uint)config.cash_reset_tid, ID_SPACE.ID_SPACE_CONFIG, out eType)
                                                     as DUNGEON_TIMES_PRICE_CONFIG;
            if (priceConfig != null && UEGlobal.GetArenaMan() != null)
            {
                // ResetTimes indexes the price table, so its length caps the number of resets.
                // With prices [10, 20, 40], ResetTimes 1 costs 20, and ResetTimes 3 shows the
                // no-times notice.
                if(UEGlobal.GetArenaMan().ResetTimes >= priceConfig.price_conf.Length)
                {//判断重置次数
                    UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_RESETRECORD_NO_TIMES"), DlgTipMan.MessageType.ERROR, false);
                    return;
                }
                int resetPrise = priceConfig.price_conf[UEGlobal.GetArenaMan().ResetTimes];
                UEHostTreasure treasure = UEGlobal.GetHostTreasure();
                long remain = 0;
                // The confirmation box opens only when CheckCash passes. It receives the remain
                // value and the difference between the price and remain as extra info.
                if (treasure != null && treasure.CheckCash(resetPrise, ref remain,true,true))
                {
                    UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, String.Format(UEGlobal.GetString("ARENA_RESETRECORD_PRICE"),resetPrise) ,UEGlobal.GetString("AREAN_RESETRECORD_TITLE"),
                                          new DlgMsgBox.DelegateMsgBox(ResetConfirm), remain, resetPrise - remain);
                }
            }


        }
    }

    void AwardHandler()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgArena3V3Award>(false);
    }

    void ResetConfirm(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            UEC2SCmd.Arena3V3ResetRecord();
        }
    }
    
    void RankHandler()
    {
        DlgRanksMain ranksMain = UEGlobal.GetUIMan().OpenDialog<DlgRanksMain>(false);
        if (ranksMain != null)
        {
            // The rank list is looked up after opening the ranks main dialog and is switched to
            // the 3v3 arena rank only if it exists.
            DlgRanksList listUi = UEGlobal.GetUIMan().GetDialog<DlgRanksList>();
            if (listUi != null)
            {
                listUi.SelectRank(DlgRanksList.RankType.ARENA3V3_RANK, 0);
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Drops the config list reference when the panel is destroyed.
        mTitleConfigs = null;
    }
}
