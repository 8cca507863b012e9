/*
 * Client-side handling of team dungeon matchmaking, built on the shared platform manager and bound
 * to the TEAM_INSTANCE platform. Outgoing register and cancel requests are gated here, so that a
 * player in a team can only act as its leader, before they are passed to the base class. Server
 * replies go to the base handler first, which updates the shared RegisterInfoList. Each
 * registration is then sorted into the activity, random or team category, and every open
 * dungeon-related dialog is refreshed. Registration errors become notifications, team-chat lines
 * or message boxes whose callbacks open the stamina dialog or reset entry counts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using GNET;

public class UETeamDungeonMan : UETeamPlatformBaseMan
{
    /// <summary>
    /// 缓存注册数据,避免结构体中string类型被清空
    /// </summary>
    public PlatformRegister_Re pR;

    /// <summary>
    /// Passing TEAM_INSTANCE to the base constructor selects the platform whose replies this
    /// manager receives.
    /// </summary>
    public UETeamDungeonMan()
        : base(PlatformType.TEAM_INSTANCE)
    {

    }

    //组队副本匹配
    public void TeamMatch(bool b, System.Object obj)
    {

        // The check reads MatchOkInfo on the global team dungeon manager, not on this instance.
        // The match dialog opens only when a match result is present; otherwise a failure notice
        // is shown. The arguments b and obj are not read.
        if (UEGlobal.GetTeamDungeonMan() != null && UEGlobal.GetTeamDungeonMan().MatchOkInfo != null)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgTeamMatch>(false);
        }
        else
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("TEAM_MATCH_FAIL"), DlgTipMan.MessageType.ERROR,false);
        }
    }

    //注册返回
    public override void RegisterRe(PlatformRegister_Re p)
    {
        //cross register mod
        for (int i = 0; i < this.RegisterInfoList.Count; i++)
        {
            // Random and normal registrations are not kept side by side. Any entry whose
            // RandomType differs from the reply's random_register is cancelled locally first.
            // Example: a reply with random_register = 1 cancels an existing entry with RandomType
            // 0 through DungeonCancel(id, false).
            if (RegisterInfoList[i].RandomType != p.random_register)
            {
                this.DungeonCancel(RegisterInfoList[i].instanceId, false);
            }

        }
        base.RegisterRe(p);
        // The lookup comes after base.RegisterRe, so the category set below is written onto the
        // entry the base call has just handled; info is then used without a null check.
        RegisterInfo info = GetRegisterInfo((uint)p.tid);

        bool IsActivityDungeon = false;

        // 判断匹配类型 
        Dictionary<int, UIDataBase> activites = UEGlobal.GetUIDataMan().GetDataDic(UIDataType.ActivityInfo);
        // Activity membership wins over the random flag. If any ActivityInfo entry has
        // dungeonTeamID equal to p.tid, the registration becomes ACTIVITY_INSTANCE and the loop
        // stops at the first match.
        if (null != activites)
        {
            foreach (KeyValuePair<int, UIDataBase> pairs in activites)
            {
                UIDataActivityInfo data = pairs.Value as UIDataActivityInfo;
                if (data != null && data.dungeonTeamID == p.tid)
                {
                    info.type = UETeamPlatformBaseMan.ClientPlatformType.ACTIVITY_INSTANCE;
                    IsActivityDungeon = true;
                    break;
                }
            }
        }
        if (!IsActivityDungeon)
        {
            // Only RandomType 1 means random. Example: RandomType 0 for a tid not linked to any
            // activity gives TEAM_INSTANCE, and so does any other value.
            if (info.RandomType == 1)
            {
                info.type = UETeamPlatformBaseMan.ClientPlatformType.RANDOM_INSTANCE;
            }
            else
            {
                info.type = UETeamPlatformBaseMan.ClientPlatformType.TEAM_INSTANCE;
            }
        }

        // Dialogs are refreshed after the category is assigned, so anything that reads the entry's
        // type sees its final value.
        DlgDungeon matchDlg = UEGlobal.GetUIMan().GetDialog<DlgDungeon>();
        if (matchDlg != null && matchDlg.IsShow())            // 不直接打开并设置为注册状态，设为正在打开，若LIST刷新则渲染
        {
            DlgDungeonCell cell = matchDlg.GetDungeonCell((uint)p.tid);
            if (cell != null)
            {
                cell.RefreshTeamRegisterInfo();
            }
            matchDlg.CheckRegisterFlag();
        }

        // Unlike the dungeon and random dialogs, the activity dialog is refreshed whenever it
        // exists, even when it is not shown.
        DlgActivityInfo dla = UEGlobal.GetUIMan().GetDialog<DlgActivityInfo>();

        if (dla != null)
        {
            dla.CheckTeamRegiser();
        }

        //随机副本注册
        DlgDungeonRandom dlgRandom = UEGlobal.GetUIMan().GetDialog<DlgDungeonRandom>();
        if (dlgRandom != null && dlgRandom.IsShow())
        {
            dlgRandom.RefreshRegisterState();
        }
    }

    public override void DoRegisterCancel(uint dungeonId)
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        // A non-leader team member gets an error and the cancel request is never forwarded. Solo
        // players and leaders fall through to the base cancel.
        if (hostPlayer.Team != null)                // １．队伍里面有除自己以外的在队伍中
        {
            if (hostPlayer.Team.GetLeaderId() != hostPlayer.CID)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("TEAM_MATCH_ONLY_LEADER"), DlgTipMan.MessageType.ERROR,false);
                return;
            }
        }
        base.DoRegisterCancel(dungeonId);
    }

    public override void RegisterCancelRe(PlatformCancel_Re re)
    {
        // The base state is updated before any dialog reads it. Besides the refreshes shared with
        // RegisterRe, a confirmed cancel also closes the team match dialog if one exists.
        base.RegisterCancelRe(re);
        DlgDungeon matchDlg = UEGlobal.GetUIMan().GetDialog<DlgDungeon>();
        if (matchDlg != null && matchDlg.IsShow())
        {
            DlgDungeonCell cell = matchDlg.GetDungeonCell((uint)re.tid);
            if (cell != null)
            {
                cell.RefreshTeamRegisterInfo();
            }
            matchDlg.CheckRegisterFlag();
        }

        DlgActivityInfo dla = UEGlobal.GetUIMan().GetDialog<DlgActivityInfo>();

        if (dla != null)
        {
            dla.CheckTeamRegiser();
        }
        DlgTeamMatch teammatch = UEGlobal.GetUIMan().GetDialog<DlgTeamMatch>();
        if (teammatch != null)
        {
            teammatch.Close();
        }
        //随机副本注册
        DlgDungeonRandom dlgRandom = UEGlobal.GetUIMan().GetDialog<DlgDungeonRandom>();
        if (dlgRandom != null && dlgRandom.IsShow())
        {
            dlgRandom.RefreshRegisterState();
        }
    }

    public override void MatchOKRe(PlatformTeamInvite teamInvite)
    {
        base.MatchOKRe(teamInvite);
    }

    protected  override void DungeonCancel(uint tid, bool isRegist)
    {
        // This runs both for server-driven cancels and for the cross-mode cleanup in RegisterRe,
        // which passes isRegist = false.
        base.DungeonCancel(tid, isRegist); //通用代码,注销取消匹配
        DlgDungeon matchDlg = UEGlobal.GetUIMan().GetDialog<DlgDungeon>();
        if (matchDlg != null && matchDlg.IsShow())            // 不直接打开并设置为注册状态，设为正在打开，若LIST刷新则渲染
        {
            DlgDungeonCell cell = matchDlg.GetDungeonCell(tid);
            if (cell != null)
            {
                cell.RefreshTeamRegisterInfo();
            }
            matchDlg.CheckRegisterFlag();
        }

        DlgActivityInfo dla = UEGlobal.GetUIMan().GetDialog<DlgActivityInfo>();

        if (dla != null)
        {
            dla.CheckTeamRegiser();
        }
        DlgTeamWaiting dlgWait = UEGlobal.GetUIMan().GetDialog<DlgTeamWaiting>();
        if (dlgWait != null) 
        {
            dlgWait.UpdateTeamInfo();
        }


        // If the global manager still holds a match result after the cancel, the match dialog is
        // reopened and its dungeon info is reloaded. Otherwise it is closed, so a stale match is
        // never left on screen.
        if (UEGlobal.GetTeamDungeonMan() != null && UEGlobal.GetTeamDungeonMan().MatchOkInfo != null)
        {
            DlgTeamMatch dlg = UEGlobal.GetUIMan().OpenDialog<DlgTeamMatch>(false);
            if (dlg != null)
            {
                dlg.RefreshDungeonInfo();
            }
        }
        else
        {
            UEGlobal.GetUIMan().CloseDialog<DlgTeamMatch>();
        }

        //随机副本
        DlgDungeonRandom dlgRandom = UEGlobal.GetUIMan().GetDialog<DlgDungeonRandom>();
        if (dlgRandom != null && dlgRandom.IsShow())
        {
            dlgRandom.RefreshRegisterState();
        }
    }

    public override void MemberStatusRe(PlatformTeamInviteStatusNotify notify)
    {
        // After the base records a member's accept or refuse status, the match dialog redraws both
        // the member list and its buttons.
        base.MemberStatusRe(notify);

        DlgTeamMatch teamMatch = UEGlobal.GetUIMan().GetDialog<DlgTeamMatch>();
        if (teamMatch != null)
        {
            teamMatch.RefreshMemberState();
            teamMatch.RefreshBtnState();
        }
    }
    public override void ClearAllInfo()
    {
        base.ClearAllInfo();
        // Once the base state is cleared, the match dialog is closed so it no longer shows data
        // that has been discarded.
        UEGlobal.GetUIMan().CloseDialog<DlgTeamMatch>();
    }

    /// <summary>
    /// 副本注册时候队伍错误信息显示
    /// </summary>
    /// <param name="p"></param>
    public override void ReceiveError(PlatformRegister_Re p)
    {
        base.ReceiveError(p);
        // The reply is stored in pR before it is used. The isRandom flag and the config lookup
        // read from pR, and pR.tid is later boxed for the reset callback.
        pR = p;
        bool isRandom = pR.random_register == 1;
        DYNAMIC_INSTANCE_CONFIG dConfig = UEDataUtil.GetDungeonConfig((uint)pR.tid); //副本匹配正确后取副本配置表
        UEDungeon dungeon = UEGlobal.GetDungeon();
        string instanceName = string.Empty;


        // A random registration uses a fixed localized name and needs no config. A normal one
        // needs both the dungeon config and UEDungeon, and returns without any message if either
        // is missing.
        if (isRandom)
        {
            instanceName = UEGlobal.GetString("DUNGEON_RANDOM");
        }
        else
        {
            if (dConfig == null || dungeon == null)
            {
                return;
            }
            instanceName = dungeon.GetNameWithDiffculty(dConfig);
        }

        switch (p.retcode)
        {
            case (int)NET_ERROR.ERR_NO_VITALITY: //"{0}{1},无法申请匹配副本{2}" 体力不足
                string name =string.Empty;
                // The error is about the local player when err_role equals roleid. Only then, and
                // only for non-random dungeons, is the YES_NO box shown that leads to
                // CallbackVital.
                if(p.err_role == p.roleid)
                {//自己队长
                    name = UEGlobal.GetHostPlayerName();
                    if(!isRandom)
                    {
                        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, string.Format(UEGlobal.GetString("MESSAGEBOX_FAIL_DETAIL_VITAL"), instanceName), UEGlobal.GetString("TEAM_MATCH_FAIL"), CallbackVital);
                    }
                }
                else
                {//队长为其他玩家
                    name = UEGlobal.GetPlayerName(p.err_role, false);
                    // The name lookup falls back to the member record of p.team_id. If the team
                    // manager is absent the method returns, and neither the chat line nor the
                    // notice is shown.
                    if (string.IsNullOrEmpty(name))
                    {
                        if (UEGlobal.GetTeamMan() == null)
                        {
                            return;
                        }
                        UETeam team = UEGlobal.GetTeamMan().GetTeam(p.team_id);
                        if (team != null)
                        {
                            GNET.Rpcdata.TeamMember member = team.GetMemberById(p.err_role);
                            if (member != null)
                                name = member.name.getString();
                        }
                    }
                }
                // For low stamina, one formatted text is posted to team chat and shown as a
                // notice, whoever caused the error.
                string info = string.Format(UEGlobal.GetString("BROADCST_FAIL_DETAIL_MATCH"), name, UEGlobal.GetNetErrorMsg((NET_ERROR)p.retcode), instanceName);
                UEGlobal.AddChatMessage(info, UENetDef.ChatChannel.TEAM);
                UEGlobal.ShowNotify(info, DlgTipMan.MessageType.ERROR);

                break;
            case (int)NET_ERROR.ERR_COUNTER_LIMIT: //"{0}{1},无法申请匹配副本{2}" 进入次数不足
                name = string.Empty;
                if (p.err_role == p.roleid)
                {//自己队长
                    name =  UEGlobal.GetHostPlayerName();
                    if(!isRandom)
                    {
                        if (dConfig != null )
                        {
                            // Practice difficulty only explains that the entry count cannot be
                            // reset. Other difficulties offer a reset through CallbackReset.
                            if (dConfig.difficulty == (int)UEDungeon.DUNGEON_GRADE.PRACTICE)
                            {//练习副本不可重置
                                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("MESSAGEBOX_FAIL_DETAIL_MATCH_NORESET"), instanceName), DlgTipMan.MessageType.ERROR);
                            }
                            else
                            {
                                // The tid is boxed as uint because CallbackReset unboxes it with
                                // (uint). Boxing an int here would make that cast throw
                                // InvalidCastException.
                                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, string.Format(UEGlobal.GetString("MESSAGEBOX_FAIL_DETAIL_MATCH"), instanceName), UEGlobal.GetString("TEAM_MATCH_FAIL"), CallbackReset, (System.Object)(uint)pR.tid);
                            }
                        }
                    }
                    else
                    { 
                        //随机副本
                        UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("MESSAGEBOX_FAIL_DETAIL_MATCH_NORESET"), instanceName), DlgTipMan.MessageType.ERROR);
                    }
                }
                else
                {//队长为其他玩家
                    name = UEGlobal.GetPlayerName(p.err_role, false);
                    if (string.IsNullOrEmpty(name))
                    {
                        if (UEGlobal.GetTeamMan() == null)
                        {
                            return;
                        }
                        UETeam team = UEGlobal.GetTeamMan().GetTeam(p.team_id);
                        if (team != null)
                        {
                            GNET.Rpcdata.TeamMember member = team.GetMemberById(p.err_role);
                            if (member != null)
                                name = member.name.getString();
                        }
                    }
                    // Only the case where another player failed shows this text as a notice. The
                    // local leader has already seen a message box or a no-reset notice above.
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("BROADCST_FAIL_DETAIL_MATCH"), name, UEGlobal.GetNetErrorMsg((NET_ERROR)p.retcode), instanceName), DlgTipMan.MessageType.ERROR);
                }
                // The team-chat line is added in both the self and the other-player branches.
                string infoChat = string.Format(UEGlobal.GetString("BROADCST_FAIL_DETAIL_MATCH"), name, UEGlobal.GetNetErrorMsg((NET_ERROR)p.retcode), instanceName);
                UEGlobal.AddChatMessage(infoChat, UENetDef.ChatChannel.TEAM);
                break;
            case (int)NET_ERROR.ERR_NOT_ENOUGH_PREMISE: // 前提道具不足
                // Missing entry items are reported by PremiseNotEnough, which builds its own text
                // from the dungeon config.
                PremiseNotEnough((uint)p.tid, p.err_role);
                break;
            case (int)NET_ERROR.ERR_ROLE_NOT_LINED:                        // 对方未在线
                string who = UEGlobal.GetPlayerName(p.err_role, false);
                UEGlobal.ShowNotify(who + UEGlobal.GetString("ROLE_NOT_IN_LINE"), DlgTipMan.MessageType.ERROR);
                break;
            case (int)NET_ERROR.ERR_TWEEN_AREA_SERVER:
                UEGlobal.NotifyNetError((NET_ERROR)p.retcode);
                break;
            case (int)NET_ERROR.ERR_DungeonSolo_FIGHT_POWER:
                // The err_role value itself is the format argument for this text.
                string tips = string.Format(UEGlobal.GetString("DUNGEON_POWER_ERRO"), p.err_role);
                UEGlobal.ShowNotify(tips, DlgTipMan.MessageType.ERROR);
                break;
            // Any other code uses the same name resolution as above and sends one text to both the
            // notice and team chat.
            default:                                                       //默认,「你」「{0}」,无法申请匹配副本「{1}」
                name = string.Empty;
                if (p.err_role == p.roleid)
                {
                    name = UEGlobal.GetHostPlayerName();
                }
                else
                {
                    name = UEGlobal.GetPlayerName(p.err_role, false);
                    if (string.IsNullOrEmpty(name))
                    {
                        if (UEGlobal.GetTeamMan() == null)
                        {
                            return;
                        }
                        UETeam team = UEGlobal.GetTeamMan().GetTeam(p.team_id);
                        if (team != null)
                        {
                            GNET.Rpcdata.TeamMember member = team.GetMemberById(p.err_role);
                            if (member != null)
                                name = member.name.getString();
                        }
                    }
                }
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("BROADCST_FAIL_DETAIL_MATCH"), name, UEGlobal.GetNetErrorMsg((NET_ERROR)p.retcode), instanceName), DlgTipMan.MessageType.ERROR);
                UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("BROADCST_FAIL_DETAIL_MATCH"), name, UEGlobal.GetNetErrorMsg((NET_ERROR)p.retcode), instanceName), UENetDef.ChatChannel.TEAM);

                break;
        }
    }
    /// <summary>
    /// Only the OK button acts, opening the stamina dialog. The extra parameters exist to fit the
    /// message box callback signature.
    /// </summary>
    public void CallbackVital(DlgMsgBox.MB_BUTTON btn, System.Object info1 = null, System.Object info2 = null, System.Object info3 = null)
    {
        if (btn == DlgMsgBox.MB_BUTTON.OK)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgStrengthPoint>();
        }
    }

    public void CallbackReset(DlgMsgBox.MB_BUTTON btn, System.Object tid = null, System.Object info2 = null, System.Object info3 = null)
    {
        if (btn == DlgMsgBox.MB_BUTTON.OK)
        {
            // tid is the uint boxed in ReceiveError. It is read only after OK, so a cancelled box
            // never unboxes it.
            uint instanceID = (uint)tid;

            DYNAMIC_INSTANCE_CONFIG dConfig = UEDataUtil.GetDungeonConfig(instanceID);
            UEDungeon dungeon = UEGlobal.GetDungeon();
            if (dungeon == null || dConfig == null)
            {
                return;
            }
            if (dungeon.CheckDungeonReset(instanceID, true))
            {
                // The price is for the next reset, one more than the count already used. Example:
                // after 2 resets at this difficulty, the price for reset number 3 is quoted.
                long price = dungeon.GetResetPrice((UEDungeon.DUNGEON_GRADE)dConfig.difficulty, dungeon.GetDifficultyResetTime(dConfig.difficulty) + 1);
                // With the cash-pay double-check switch on, a second OK_CANCEL box shows the
                // price. Its lambda sends the reset command only on OK, using the instanceID
                // passed as param1. With the switch off, the command is sent at once.
                if (UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_CASHPAY_DOUBLECHECK))
                {
                    string priceConfirm = string.Format(UEGlobal.GetString("CASH_PAY_CONFIRM_DUNGEONRESET"), price);
                    UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, priceConfirm, string.Empty, (DlgMsgBox.MB_BUTTON whickBtn, System.Object param1, System.Object param2, System.Object param3)
                          => { if (whickBtn == DlgMsgBox.MB_BUTTON.OK) { UEC2SCmd.CmdResetInstanceTimes((uint)param1); } }, instanceID);
                }
                else
                {
                    UEC2SCmd.CmdResetInstanceTimes(instanceID);
                }
            }
        }
    }

    /// <summary>
    /// 副本的前提道具不足
    /// </summary>
    public void PremiseNotEnough(uint tid, long who)
    {
        // Nothing is shown unless the config names a premise item with id above 0 and UEDungeon
        // exists. The self-or-member choice compares who with the host player ID.
        DYNAMIC_INSTANCE_CONFIG dConfig = UEDataUtil.GetDungeonConfig(tid);
        UEDungeon dungeon = UEGlobal.GetDungeon();

        if (dConfig != null && dConfig.premise_item != null && dConfig.premise_item.id > 0 && dungeon != null)
        {
            string itemName = UEDataUtil.GetItemName((uint)dConfig.premise_item.id);
            if (who == UEGlobal.GetHostPlayerID())
            {
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("NOT_ENOUGH_PREMISE"), itemName, dConfig.premise_item.count, dungeon.GetNameWithDiffculty(dConfig)), DlgTipMan.MessageType.ERROR);
            }
            else
            {
                string name = UEGlobal.GetPlayerName(who, false);
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("DUNGEON_MEMBER_NOTENOUGH_PREMISE"), name, itemName, dConfig.premise_item.count, dungeon.GetNameWithDiffculty(dConfig)), DlgTipMan.MessageType.ERROR);
            }
        }
    }


    /// <summary>
    /// This matches on type alone, counting entries in any state, including RST_INVALID.
    /// </summary>
    public bool IsHaveRegistType(ClientPlatformType clientType)
    {
        for (int i = 0; i < this.RegisterInfoList.Count; i++)
        {
            if (RegisterInfoList[i].type == clientType)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// This is stricter than IsHaveRegistType. It needs the same type and instance id, and skips
    /// entries in RST_INVALID.
    /// </summary>
    public bool IsRegisteDungeon(int tid, ClientPlatformType type)
    {
        for (int i = 0; i < this.RegisterInfoList.Count; i++)
        {
            if (RegisterInfoList[i].type == type && RegisterInfoList[i].instanceId == tid && RegisterInfoList[i].state != RegisterStateType.RST_INVALID)
            {
                return true;
            }
        }
        return false;
    }

    public override  void DoRegister(uint instanceId, int randomRegiste = 0)
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        // Without a host player the request is dropped silently.
        if (hostPlayer == null)
        {
            return;
        }
        // The random check comes before the leader check, so any team member asking for a random
        // dungeon, leader or not, sees the random-team error.
        if (randomRegiste > 0 && hostPlayer.Team != null)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("DUNGEON_RANDOM_ERR_TEAM"), DlgTipMan.MessageType.ERROR);
            return;
        }

        if (hostPlayer.Team != null)                // １．队伍里面有除自己以外的在队伍中
        {
            // A non-leader is always blocked. The message naming the dungeon is shown only when
            // both the config and UEDungeon are available.
            if (hostPlayer.Team.GetLeaderId() != hostPlayer.CID)
            {
                DYNAMIC_INSTANCE_CONFIG dConfig = UEDataUtil.GetDungeonConfig(instanceId);
                if (dConfig != null && UEGlobal.GetDungeon() != null)
                {
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("DUNGEON_ERRO_LEADER_CAN"), UEGlobal.GetDungeon().GetNameWithDiffculty(dConfig)), DlgTipMan.MessageType.ERROR);
                }

                return;
            }
        }
        base.DoRegister(instanceId, randomRegiste);
    }
}
