/*
 * Handles client-side team protocols. RegisterPrtclTeam binds each protocol id to a static
 * handler. Each handler reads the payload, updates UETeam objects obtained from the team manager's
 * GetTeam, sets Team on matching UEPlayer objects, and reports the outcome through TEAM or SYSTEM
 * chat lines or pop-up notifications. The apply, invite and invite-notify requests are first
 * registered with the session through AddRPC, and the returned id goes to the team manager along
 * with the request data. Return codes in use are 0 for handled, 1 for a failed reply or missing
 * state, 2 when an invitee name can't be resolved, and UECommandGraph.PENDING on the request and
 * join paths.
 */
using System;
using BelraVex;
using UnityEngine;
using GNET;

public class UEPrtclTeam
{
    #region handler
    private static PrtclHandler ms_protoclTeamApply = null;
    private static PrtclHandler ms_protoclTeamInvite = null;
    private static PrtclHandler ms_protoclTeamApplyRqst = null;
    private static PrtclHandler ms_protoclTeamInvite_Rqst = null;
    private static PrtclHandler ms_TeamJoinMember = null;
    private static PrtclHandler ms_protoclTeamLeave = null;
    private static PrtclHandler ms_protoclTeamAbdicate = null;
    private static PrtclHandler ms_protoclTeamMemberInfoNotify = null;
    private static PrtclHandler ms_protoclTeamMemberNotify = null;
    private static PrtclHandler ms_protoclTeamPickup = null;
    private static PrtclHandler ms_protoclTeamLineNotify = null;
    private static PrtclHandler ms_protoclTeamInviteNotify = null;
    private static PrtclHandler ms_protoclTeamInstanceReset = null;
    private static PrtclHandler ms_protoclTeamListNotify = null;
    private static PrtclHandler ms_protoclTeamMessageNotify = null;
    private static PrtclHandler ms_protoclTeamNotifyAddVital = null;
    private static PrtclHandler ms_protoclResetInstanceTimes = null;
    #endregion

    #region protocal handler
    /// <summary>
    /// Handles the reply to an apply request. ERR_TEAM_ACCEPT_FAILED is reported only to the
    /// applicant and returns early, other errors show the generic network error text, and success
    /// posts a TEAM join line only when the host is the applicant.
    /// </summary>
    private static int On_Protocol_TeamApply_Re(Protocol protocol)
    {
        SyraTixRun gameRun = UEGlobal.GetGameRun();
        if (gameRun == null)
            return 1;
        TeamApply_Re re = protocol as TeamApply_Re;
        NET_ERROR errorCode = (NET_ERROR)re.retcode;
        if (errorCode != NET_ERROR.ERR_SUCCESS)
        {
            //申请入队被拒绝
            if (re.retcode == (Int32)NET_ERROR.ERR_TEAM_ACCEPT_FAILED)
            {
                if (re.applyer_id == UEGlobal.GetHostPlayerID())
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("TEAM_APPLE_REFUSE"),
                        DlgTipMan.MessageType.ERROR);
                }
                return 0;
            }
            UEGlobal.ShowNotify(UEGlobal.GetNetErrorMsg((NET_ERROR)re.retcode),
                        DlgTipMan.MessageType.ERROR);
        }
        else
        {
            if (UEGlobal.GetHostPlayerID() == re.applyer_id)
            {
                UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("TEAM_JOIN_TEAM")),
                        UENetDef.ChatChannel.TEAM, UENetDef.INVALIDE_ROLE_ID, null, 1, 0, null);
            }
        }
        return 0;
    }

    /// <summary>
    /// Handles the reply to an invite. A refusal tells the host either that the host refused or
    /// which invitee refused, other errors show the generic text, and success posts nothing.
    /// </summary>
    private static int On_Protocol_TeamInvite_Re(Protocol protocol)
    {
        SyraTixRun gameRun = UEGlobal.GetGameRun();
        if (gameRun == null)
            return 1;
        TeamInvite_Re re = protocol as TeamInvite_Re;
        if (re.retcode != (Int32)NET_ERROR.ERR_SUCCESS)
        {
            if (re.retcode == (Int32)NET_ERROR.ERR_TEAM_INVITE_FAILED)
            {
                if (re.invitee_id == UEGlobal.GetHostPlayerID())
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("TEAM_REFUSE_JOIN_SElF"),
                    DlgTipMan.MessageType.ERROR);
                }
                else
                {
                    string playerName = UEGlobal.GetPlayerName(re.invitee_id, true);
                    // When the invitee's name can't be resolved, 2 is returned and no notification
                    // is shown.
                    if (string.IsNullOrEmpty(playerName))
                        return 2;
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("TEAM_REFUSE_JOIN"), playerName),
                        DlgTipMan.MessageType.ERROR);
                }
                return 0;
            }
            UEGlobal.ShowNotify(UEGlobal.GetNetErrorMsg((NET_ERROR)re.retcode),
                        DlgTipMan.MessageType.ERROR);
        }
        return 0;
    }

    /// <summary>
    /// 入队申请消息
    /// </summary>
    /// <param name="protocol"></param>
    /// <returns></returns>
    private static int On_Protocol_TeamApplyRqst(Protocol protocol)
    {
        GNET.IO.TeamApplyRqst rqst = protocol as GNET.IO.TeamApplyRqst;
        // The request is registered with the session before the manager check, so its session id
        // exists even when no team manager is present; the manager gets this id together with the
        // request data.
        Int32 nSid = UEGlobal.GetSession().AddRPC(rqst);
        GNET.Rpcdata.TeamApplyRqstReq data = rqst.GetArgument() as GNET.Rpcdata.TeamApplyRqstReq;
        if (UEGlobal.GetTeamMan() != null)
        {
            UEGlobal.GetTeamMan().TeamApply(data, nSid);
        }
        // PENDING is returned whether or not a team manager took the request.
        return UECommandGraph.PENDING;
    }

    /// <summary>
    /// 组队邀请消息
    /// </summary>
    /// <param name="protocol"></param>
    /// <returns></returns>
    private static int On_Protocol_TeamInviteRqst(Protocol protocol)
    {
        GNET.IO.TeamInviteRqst rqst = protocol as GNET.IO.TeamInviteRqst;
        Int32 nSid = UEGlobal.GetSession().AddRPC(rqst);
        GNET.Rpcdata.TeamInviteRqstReq data = rqst.GetArgument() as GNET.Rpcdata.TeamInviteRqstReq;
        // A blacklisted inviter's request stays registered but never reaches the manager, so the
        // host is not prompted.
        if (UEGlobal.IsInBlackList((long)data.inviter_id))
            return UECommandGraph.PENDING;
        if (UEGlobal.GetTeamMan() != null)
        {
            UEGlobal.GetTeamMan().TeamInvited(data, nSid);
        }
        return UECommandGraph.PENDING;
    }
    /// <summary>
    /// 队员加入通知
    /// </summary>
    /// <param name="protocol"></param>
    /// <returns></returns>
    private static int On_Protocol_TeamJoinMember(Protocol protocol)
    {
        GNET.TeamJoinMember rqst = protocol as GNET.TeamJoinMember;
        if (UEGlobal.GetTeamMan() == null)
            return UECommandGraph.PENDING;

        UETeam team = UEGlobal.GetTeamMan().GetTeam(rqst.team_id, true);
        if (team == null)
            return UECommandGraph.PENDING;
        // Logged through LogError as a trace of the normal path, both before and after the add.
        UELogMan.LogError("team member join,member ==" + rqst.member.name.getString("UNICODE")
            + " teamId=" + rqst.team_id, LoggerFile.LF_DEFAULT);
        // Duplicate guard: a repeated join adds nothing and posts no chat line, but the player
        // tagging below still runs.
        if (!team.IsContainMember(rqst.member.roleid))
        {
            team.AddMember(rqst.member);
            UEGlobal.GetTeamMan().JoinMember(rqst.member);
            // The host gets TEAM_JOIN_TEAM and everyone else TEAM_JOIN_MEMBER, both formatted with
            // the member's decoded name.
            if (UEGlobal.GetHostPlayerID() == rqst.member.roleid)
            {
                UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("TEAM_JOIN_TEAM"),rqst.member.name.getString("UNICODE")),
                        UENetDef.ChatChannel.TEAM, UENetDef.INVALIDE_ROLE_ID, null, 1, 0, null);
            }
            else
            {
                UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("TEAM_JOIN_MEMBER"), rqst.member.name.getString("UNICODE")),
                        UENetDef.ChatChannel.TEAM, UENetDef.INVALIDE_ROLE_ID, null, 1, 0, null);
            }
            UELogMan.LogError("team member join ok----,member ==" + rqst.member.name.getString("UNICODE")
            + " teamId=" + rqst.team_id, LoggerFile.LF_DEFAULT);
        }
        // GetPlayer can return null; in that case only the team data above is changed.
        UEPlayer teamMember = UEGlobal.GetPlayer((long)rqst.member.roleid);
        if (teamMember != null)
        {
            teamMember.Team = team;
            // The head flag is refreshed after Team is assigned so that it reflects the new team.
            teamMember.UpdateHeadTeamFlag();
        }
        return 0;
    }

    /// <summary>
    /// Handles a member leaving, chosen by reason. Non-success replies and a missing manager return
    /// 1 before anything changes.
    /// </summary>
    private static int On_Protocol_TeamLeave_Re(Protocol protocol)
    {
        GNET.TeamLeave_Re rqst = protocol as GNET.TeamLeave_Re;
        if (rqst.retcode != (Int32)NET_ERROR.ERR_SUCCESS)
            return 1;
        if (UEGlobal.GetTeamMan() == null)
            return 1;
        UELogMan.LogError("TeamLeave,leaveId ==" + rqst.leaver_id + " teamid =" + rqst.team_id + "reason=" + rqst.reason, LoggerFile.LF_DEFAULT);
        // The team may be unknown, so each branch checks it before changing members; chat lines
        // are posted either way.
        UETeam team = UEGlobal.GetTeamMan().GetTeam(rqst.team_id, false);
        switch (rqst.reason)
        {
            case (Int32)UENetDef.TeamLeaveReasonIndex.TLRI_MemberLeave:
                if (team != null)
                {
                    // The leader id from the message is set before the leaver is removed, in the
                    // member-leave, kick and team-gone branches alike.
                    team.SetLeaderId(rqst.new_leader_id);
                    team.RemoveMember(rqst.leaver_id);
                }
                break;
            case (Int32)UENetDef.TeamLeaveReasonIndex.TLRI_TeamLeaderKickOff:
                {
                    if (team != null)
                    {
                        team.SetLeaderId(rqst.new_leader_id);
                        team.RemoveMember(rqst.leaver_id);
                    }
                    // The kicked member's name is looked up after removal and formatted into
                    // TEAM_KICKOUT_MEMBER.
                    string sMemberName = UEGlobal.GetPlayerName(rqst.leaver_id, false);
                    string kickoutNotenote = string.Format(UEGlobal.GetString("TEAM_KICKOUT_MEMBER"), sMemberName);
                    UEGlobal.AddChatMessage(kickoutNotenote, UENetDef.ChatChannel.TEAM, UENetDef.INVALIDE_ROLE_ID, null, 1, 0, null);
                }
                break;
            case (Int32)UENetDef.TeamLeaveReasonIndex.TLRI_TeamDiss:
                if (team != null)
                {
                    // Dismiss applies to the whole team, and TEAM_DISMISS is posted even when the
                    // team was unknown.
                    team.Dismiss();
                }
                UEGlobal.AddChatMessage(UEGlobal.GetString("TEAM_DISMISS"), UENetDef.ChatChannel.TEAM, UENetDef.INVALIDE_ROLE_ID, null, 1, 0, null);
                break;
            case (Int32)UENetDef.TeamLeaveReasonIndex.TLRI_TeamGone:
                if (team != null)
                {
                    team.SetLeaderId(rqst.new_leader_id);
                    team.RemoveMember(rqst.leaver_id);
                }
                break;
            // Unknown reasons change no team data, but the refresh below still runs.
            default:
                break;
        }
        // Runs for every successful reply that reaches the switch, whichever reason it carried.
        UEGlobal.GetTeamMan().TeamInfoUpdata();
        UELogMan.LogError("team member leave,leave ===" + rqst.leaver_id, LoggerFile.LF_DEFAULT);
        return 0;
    }

    /// <summary>
    /// Moves leadership to new_leader_id. An unknown team returns PENDING, and the manager is told
    /// only when the host is in that same team.
    /// </summary>
    private static int On_Protocol_TeamAbdicate_Re(Protocol protocol)
    {
        GNET.TeamAbdicate_Re rqst = protocol as GNET.TeamAbdicate_Re;
        if (rqst.retcode != (Int32)NET_ERROR.ERR_SUCCESS)
            return 1;


        if (UEGlobal.GetTeamMan() == null)
            return 1;

        UETeam team = UEGlobal.GetTeamMan().GetTeam(rqst.team_id, false);
        if (team == null)
            return UECommandGraph.PENDING;
        team.SetLeaderId(rqst.new_leader_id);
        UETeam hostTeam = UEGlobal.GetHostPlayer().Team;
        if (hostTeam != null && hostTeam.GetTeamId() == team.GetTeamId())
        {
            // The manager receives the leader id just stored on the team, which equals
            // new_leader_id.
            UEGlobal.GetTeamMan().TeamAbdicate(team.GetLeaderId());
        }
        return 0;
    }

    private static int On_Protocol_TeamMemberInfoNotify(Protocol protocol)
    {
        GNET.TeamMemberInfoNotify rqst = protocol as GNET.TeamMemberInfoNotify;
        if (UEGlobal.GetTeamMan() != null)
        {
            // The whole message is passed on; the manager reads the fields itself.
            UEGlobal.GetTeamMan().RefreshMemberInfo(rqst);
        }
        return 0;
    }

    private static int On_Protocol_TeamMemberNotify(Protocol protocol)
    {
        GNET.TeamMemberNotify rqst = protocol as GNET.TeamMemberNotify;
        // Only the host's own team is updated; with no team the message is ignored and 0 is
        // returned.
        UETeam team = UEGlobal.GetHostPlayer().Team;
        if (team != null)
        {
            // Level, league id and profession are written onto the member, and then the manager
            // refreshes that role id.
            team.RefreshMember(rqst.roleid, rqst.level, rqst.league_id, rqst.prof);
            if (UEGlobal.GetTeamMan() != null)
            {
                UEGlobal.GetTeamMan().RefreshMember(rqst.roleid);
            }
        }
        return 0;
    }


    private static int On_Protocol_TeamPickup(Protocol protocol)
    {
        GNET.TeamPickup rqst = protocol as GNET.TeamPickup;
        return 0;
    }

    /// <summary>
    /// Tracks a member's line: moving to INVALID_LINE_ID means offline, and moving off it means
    /// online.
    /// </summary>
    private static int On_Protocol_TeamLineNotify(Protocol protocol)
    {
        GNET.TeamLineNotify rqst = protocol as GNET.TeamLineNotify;
        if (UEGlobal.GetTeamMan() == null)
            return 0;
        // GetTeam with false may return null, in which case no member is looked up.
        UETeam team = UEGlobal.GetTeamMan().GetTeam(rqst.team_id, false);
        GNET.Rpcdata.TeamMember member = team != null ? team.GetMemberById(rqst.roleid) : null;
        if (member != null)
        {
            string sMemberName = member.name.getString("UNICODE");
            string szNote = String.Empty;
            // The new line is compared with the stored one. For example, stored INVALID and new 3
            // posts the online line, stored 3 and new INVALID posts the offline line, and 3 to 5
            // posts nothing.
            if (rqst.line_id == UEGlobal.INVALID_LINE_ID)
            {
                szNote = string.Format(UEGlobal.GetString("TEAM_MEMBER_OFFLINE"), sMemberName);
                UEGlobal.AddChatMessage(szNote, UENetDef.ChatChannel.SYSTEM, UENetDef.INVALIDE_ROLE_ID, null, 1, 0, null);
            }
            else if (member.line_id == UEGlobal.INVALID_LINE_ID)
            {
                szNote = string.Format(UEGlobal.GetString("TEAM_MEMBER_ONLINE"), sMemberName);
                UEGlobal.AddChatMessage(szNote, UENetDef.ChatChannel.SYSTEM, UENetDef.INVALIDE_ROLE_ID, null, 1, 0, null);
            }
            // The stored line is overwritten only after both comparisons, because they need the
            // old value.
            member.line_id = rqst.line_id;
        }
        // The manager is told about every message, even when the team or member is unknown.
        UEGlobal.GetTeamMan().TeamOnOffLine(rqst.roleid, rqst.line_id);
        return 0;
    }

    /// <summary>
    /// Handles an invite notification. Unlike the invite request, it returns 0 on every path, and
    /// with no manager it returns before any RPC is registered.
    /// </summary>
    private static int On_Protocol_TeamInviteNotify(Protocol protocol)
    {
        if (UEGlobal.GetTeamMan() == null)
            return 0;
        GNET.IO.TeamInviteNotify rqst = protocol as GNET.IO.TeamInviteNotify;
        Int32 nSid = UEGlobal.GetSession().AddRPC(rqst);
        GNET.Rpcdata.TeamInviteNotifyReq data = rqst.GetArgument() as GNET.Rpcdata.TeamInviteNotifyReq;
        // The RPC is already registered at this point, so an inviter that is not a player id or is
        // blacklisted leaves it registered without any prompt.
        if (!UENetDef.IsPlayerID(data.inviter_id))
            return 0;
        if (UEGlobal.IsInBlackList((long)data.inviter_id))
            return 0;
        UEGlobal.GetTeamMan().TeamRequireInvite(data, nSid);
        return 0;
    }

    /// <summary>
    /// Only separates failure (1) from success (0); no state changes in either case.
    /// </summary>
    private static int On_Protocol_TeamInstanceReset_Re(Protocol protocol)
    {
        GNET.TeamInstanceReset_Re rqst = protocol as GNET.TeamInstanceReset_Re;
        if (rqst.retcode != (Int32)NET_ERROR.ERR_SUCCESS)
            return 1;
        return 0;
    }

    /// <summary>
    /// Applies a full roster for a team. Announcements are decided against the old roster before
    /// TeamUpdata replaces it.
    /// </summary>
    private static int On_Protocol_TeamListNotify(Protocol protocol)
    {
        GNET.TeamListNotify rqst = protocol as GNET.TeamListNotify;
        if (UEGlobal.GetTeamMan() == null)
            return 0;
        UETeam team = UEGlobal.GetTeamMan().GetTeam(rqst.team_id, true);
        for (int i = 0; i < rqst.members.Count; i++)
        {
            GNET.Rpcdata.TeamMember member = rqst.members[i] as GNET.Rpcdata.TeamMember;
            // Each time the host appears in the list, the voice dialog switches to team mode, even
            // if the host is already a member.
            if (member.roleid == UEGlobal.GetHostPlayerID())
            {
                DlgMainSendVoice dlgDlgMainSendVoice = UEGlobal.GetUIMan().GetDialog<DlgMainSendVoice>();
                if (dlgDlgMainSendVoice != null)
                    dlgDlgMainSendVoice.SwitchToTeam();
            }
            // Members already in the team are skipped for the announcement; this check must run
            // before TeamUpdata, or every member would already be present.
            if (team.IsContainMember(member.roleid))
                continue;
            // Only newly seen members other than the host are announced on the TEAM channel.
            if (UEGlobal.GetHostPlayerID() != (rqst.members[i] as GNET.Rpcdata.TeamMember).roleid)
            {
                UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("TEAM_JOIN_MEMBER"), (rqst.members[i] as GNET.Rpcdata.TeamMember).name.getString("UNICODE")),
                        UENetDef.ChatChannel.TEAM, UENetDef.INVALIDE_ROLE_ID, null, 1, 0, null);
            }
        }
        // The team's id, leader, type and members are replaced from the message, with team_type
        // cast to UETeam.Team_Type.
        team.TeamUpdata(rqst.team_id, rqst.leader_id, (UETeam.Team_Type)rqst.team_type, rqst.members);
        // Each listed player that GetPlayer returns gets Team set and its head flag refreshed;
        // players it does not return are skipped.
        for (int i = 0; i < rqst.members.Count; i++)
        {
            UEPlayer player = UEGlobal.GetPlayer((long)(rqst.members[i] as GNET.Rpcdata.TeamMember).roleid);
            if (player == null)
                continue;
            player.Team = team;
            player.UpdateHeadTeamFlag();
        }
        UEGlobal.GetTeamMan().TeamInfoUpdata();
        UELogMan.LogError("TeamListNotify,notify member num ==" + rqst.members.Count + " teamid =" + rqst.team_id, LoggerFile.LF_DEFAULT);
        return 0;
    }

    /// <summary>
    /// The data bytes are an octet stream whose layout depends on message_type, and fields must be
    /// read in the order the case expects. Unknown types are ignored.
    /// </summary>
    private static int On_Protocol_TeamMsgNotify(Protocol protocol)
    {
        GNET.TeamMessageNotify rqst = protocol as GNET.TeamMessageNotify;
        GNET.Common.OctetsStream os = GNET.Common.OctetsStream.wrap(rqst.data);
        Int32 iNotifyType = (Int32)rqst.message_type;
        switch (iNotifyType)
        {
            //对方已经在队伍中
            case (Int32)UENetDef.TeamNotifyType.TNT_already_in_team:
                {
                    // already_in_team carries a single string, the member's name.
                    string sMemberName = os.unmarshal_String();
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("TEAM_ALREADY_IN_TEAM"), sMemberName),
                        DlgTipMan.MessageType.ERROR);
                }
                break;
            //队伍已满
            case (Int32)UENetDef.TeamNotifyType.TNT_team_is_full:
                // team_is_full reads nothing and shows nothing.
                break;
            case (Int32)UENetDef.TeamNotifyType.TNT_host_reply:
                {
                    // host_reply carries a boolean agree flag followed by a long member id; the
                    // name is then resolved from that id.
                    bool bIsAgree = os.unmarshal_boolean();
                    Int64 memberId = os.unmarshal_long();
                    string sMemberName = UEGlobal.GetPlayerName(memberId, false);
                    if (bIsAgree)
                    {
                        UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("TEAM_INVITE_OTHER_AGREE"), sMemberName),
                            DlgTipMan.MessageType.ERROR);
                    }
                    else
                    {
                        UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("TEAM_INVITE_OTHER_REFUSE"), sMemberName),
                            DlgTipMan.MessageType.ERROR);
                    }
                }
                break;
        }

        return 0;
    }
    #endregion

    /// <summary>
    /// Broadcasts a vital purchase to the team chat. Flag 0 posts the paid message with cost and
    /// vital, GVF_fix posts the free message, and any other flag posts nothing.
    /// </summary>
    private static int On_Protocol_TeamNotifyAddVital(GNET.Protocol protocol)
    {
        if (UEGlobal.GetTeamMan() == null)
            return 0;
        GNET.TeamNotifyAddVital rqst = protocol as GNET.TeamNotifyAddVital;
        UETeam team = UEGlobal.GetTeamMan().GetTeam(rqst.team_id, true);
        string szName = String.Empty;
        // The host's name comes from GetHostPlayerName, and other roles are resolved by id.
        if (rqst.roleid == UEGlobal.GetHostPlayerID())
        {
            szName = UEGlobal.GetHostPlayerName();
        }
        else
        {
            szName = UEGlobal.GetPlayerName(rqst.roleid, false);
        }

        if (rqst.flag == 0)
        {
            UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("STRENGTHPOINT_VITAL_BROADCST"), szName, rqst.cost, rqst.vital),
                UENetDef.ChatChannel.TEAM, UENetDef.INVALIDE_ROLE_ID, null, 0, 0, null);
        }
        else if (rqst.flag == (Int32)GroupVitalFlag.GVF_fix)
        {
            UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("STRENGTHPOINT_VITAL_BROADCST_FREE"), szName),
                UENetDef.ChatChannel.TEAM, UENetDef.INVALIDE_ROLE_ID, null, 0, 0, null);
        }
        return 0;
    }

    /// <summary>
    /// Announces an instance reset on the TEAM channel with the player's name, the cost and a
    /// dungeon name.
    /// </summary>
    private static int On_Protocol_ResetInstanceTimes(GNET.Protocol protocol)
    {
        GNET.TeamNotifyResetInstanceTimes rqst = protocol as GNET.TeamNotifyResetInstanceTimes;

        string szName = String.Empty;
        if (rqst.roleid == UEGlobal.GetHostPlayerID())
        {
            szName = UEGlobal.GetHostPlayerName();
        }
        else
        {
            szName = UEGlobal.GetPlayerName(rqst.roleid, false);
        }

        // tids needs at least one entry; only the first dungeon id is looked up and named.
        Int32 tid = (Int32)rqst.tids[0];
        DYNAMIC_INSTANCE_CONFIG config = UEDataUtil.GetDungeonConfig((UInt32)tid);

        UEGlobal.AddChatMessage(string.Format(UEGlobal.GetString("INSTANCE_REST_BROADCST"), szName, rqst.cost, config.name),
                        UENetDef.ChatChannel.TEAM, UENetDef.INVALIDE_ROLE_ID, null, 0, 0, null);

        return 0;
    }


    public static void RegisterPrtclTeam(ProtocolHandler handler)
    {
        // A null handler leaves every protocol unregistered; otherwise each of the 17 handlers
        // above is bound once.
        if (handler == null) return;

		handler.RegisterHandler( (int)ProtocolType.PRID_TEAMAPPLY_Re, new HandlerStub(On_Protocol_TeamApply_Re, HandlerStub.ProcessStage.DEFAULT) );
        handler.RegisterHandler((int)ProtocolType.PRID_TEAMAPPLYREQST, new HandlerStub(On_Protocol_TeamApplyRqst, HandlerStub.ProcessStage.DEFAULT));
		handler.RegisterHandler( (int)ProtocolType.PRID_TEAMINVITE_Re, new HandlerStub(On_Protocol_TeamInvite_Re, HandlerStub.ProcessStage.DEFAULT) );
		handler.RegisterHandler((int)ProtocolType.PRID_TEAMINVITEREQST, new HandlerStub(On_Protocol_TeamInviteRqst, HandlerStub.ProcessStage.DEFAULT));
        handler.RegisterHandler((int)ProtocolType.PRID_TEAMJOIN_MEMBER, new HandlerStub(On_Protocol_TeamJoinMember, HandlerStub.ProcessStage.DEFAULT));
		handler.RegisterHandler( (int)ProtocolType.PRID_TEAMLEAVE_Re, new HandlerStub(On_Protocol_TeamLeave_Re, HandlerStub.ProcessStage.DEFAULT) );
        handler.RegisterHandler((int)ProtocolType.PRID_TEAMABDICATE_Re, new HandlerStub(On_Protocol_TeamAbdicate_Re, HandlerStub.ProcessStage.DEFAULT));
		handler.RegisterHandler( (int)ProtocolType.PRID_TEAMMEMBER_INFONOTIFY, new HandlerStub(On_Protocol_TeamMemberInfoNotify, HandlerStub.ProcessStage.DEFAULT) );
		handler.RegisterHandler( (int)ProtocolType.PRID_TEAMMEMBERNOTIFY, new HandlerStub(On_Protocol_TeamMemberNotify, HandlerStub.ProcessStage.DEFAULT) );
		handler.RegisterHandler( (int)ProtocolType.PRID_TEAMPICKUP, new HandlerStub(On_Protocol_TeamPickup, HandlerStub.ProcessStage.DEFAULT) );
		handler.RegisterHandler( (int)ProtocolType.PRID_TEAMLINE_NOTIFY, new HandlerStub(On_Protocol_TeamLineNotify, HandlerStub.ProcessStage.DEFAULT) );
		handler.RegisterHandler( (int)ProtocolType.PRID_TEAMINVITE_NOTIFY, new HandlerStub(On_Protocol_TeamInviteNotify, HandlerStub.ProcessStage.DEFAULT) );
        handler.RegisterHandler((int)ProtocolType.PRID_TEAMINSTANCERESET_Re, new HandlerStub(On_Protocol_TeamInstanceReset_Re, HandlerStub.ProcessStage.DEFAULT));
		handler.RegisterHandler( (int)ProtocolType.PRID_TEAM_LISTNOTIFY, new HandlerStub(On_Protocol_TeamListNotify, HandlerStub.ProcessStage.DEFAULT) );
        handler.RegisterHandler((int)ProtocolType.PRID_TEAMMESSAGE_NOTIFY, new HandlerStub(On_Protocol_TeamMsgNotify, HandlerStub.ProcessStage.DEFAULT));
        handler.RegisterHandler((int)ProtocolType.PRID_STRENGTHPOINT_TEAMADDVITAL_NOTIFY, new HandlerStub(On_Protocol_TeamNotifyAddVital, HandlerStub.ProcessStage.DEFAULT));
        handler.RegisterHandler((int)ProtocolType.PRID_INSTANCE_TEAMRESET_NOTIFY, new HandlerStub(On_Protocol_ResetInstanceTimes, HandlerStub.ProcessStage.DEFAULT));
	}
}
