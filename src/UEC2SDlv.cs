/*
 * Builds client-to-server protocol objects from the GNET library and sends them through the
 * session that UEGlobal currently holds. Most methods fetch the session and return silently when
 * it is missing. They fill the role id from the session's CharacterID or from the host player, set
 * uclient_sid to 0 where the protocol has one, and hand the object to SendNetData or to the
 * private _SendDlvProtocol wrapper. SelectRole writes the CharacterID that StartGame and most
 * later requests read, so it has to run first in a login. A few methods answer server-initiated
 * RPCs by handle, and some check local state and show a notification instead of sending.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using GNET;
using GNET.IO;
using GNET.Common;
using GNET.Rpcdata;

// 网络协议C2S相关对应的接口

public class UEC2SDlv
{
    /// <summary>
    /// Central send path for methods that skip their own session check. When UEGlobal has no
    /// session the protocol is simply not sent: nothing is queued, logged or thrown, so the caller
    /// cannot tell that the message was lost.
    /// </summary>
    private static void _SendDlvProtocol(GNET.Protocol protocol)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession != null)
            sSession.SendNetData(protocol);
    }


    /// <summary>
    /// Chooses the role to play. The id is stored in two places before the SelectRole protocol goes
    /// out. The session's CharacterID becomes the roleid of later requests such as StartGame and
    /// LoadGameConfig. The game's reconnectInfo.roleId is read back by Key_Establish. With no
    /// session nothing is stored or sent. A missing game only skips the reconnect copy. flag
    /// defaults to 0 and is passed through unchanged.
    /// </summary>
    public static void SelectRole(long cid, int idLine, byte flag = 0)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        // Set before sending so that any request built after this call, even before the server
        // answers, already carries the chosen role id.
        sSession.CharacterID = cid;

        SyraTix game = UEGlobal.GetGame();
        if(game != null)
        game.reconnectInfo.roleId = cid;


        // line_id and flag are taken from the caller as they are, with no range check here.
        GNET.SelectRole role = new GNET.SelectRole();
        role.roleid = cid;
        role.line_id = idLine;
        role.flag = flag;
        _SendDlvProtocol(role);
    }

    /// <summary>
    /// Two unrelated paths chosen by selRole. With true, the session's net manager is moved to
    /// State_SelectRoleClient and a RoleList request for the current account is sent, so the player
    /// returns to role selection without dropping the connection. With false, the session is closed
    /// and the cached role info in UELogin is cleared, if UELogin exists.
    /// </summary>
    public static void ReLogin(bool selRole)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        if (selRole)
        {
             // The state change happens before the RoleList request is sent, on the same session
             // object that then sends it.
             sSession.NetManager.ChangeState(sSession.NetManager.session, StateDef.State_SelectRoleClient);
             GNET.RoleList sel = new GNET.RoleList();
             // The account id string is wrapped in Octets. uclient_sid 0 and handle -1 are fixed
             // values for this request.
             sel.accountid = new Octets(sSession.AccountID);
             sel.uclient_sid = 0;
             sel.handle = -1;
             sSession.SendNetData(sel);
        }
        else
        {
            // Closing the session comes first. Clearing role info is skipped, not failed, when
            // UELogin.Get() returns null.
            sSession.Close();
			if (UELogin.Get() != null)
				UELogin.Get().ClearRoleInfo();
        }
    }

    /// <summary>
    /// Overload that asks the server to move the current login to roleId on lineId. After sending,
    /// the host player, if one exists, is flagged as transporting. With no session nothing is sent
    /// and the flag is not touched.
    /// </summary>
    public static void ReLogin(long roleId, int lineId)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;
        ReLogin relogin = new ReLogin();
        relogin.roleid = roleId;
        relogin.line_id = lineId;
        sSession.SendNetData(relogin);

        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer != null)
            hostPlayer.SetTransporting(true);
    }

    /// <summary>
    /// Builds the CreateRole request from the caller's role info. The account id is filled only
    /// when a session exists. Without one the object is still built, and _SendDlvProtocol then
    /// drops it.
    /// </summary>
    public static void CreateRole(GNET.Rpcdata.CreateRoleInfo info)
    {
        GNET.CreateRole cr = new GNET.CreateRole();
        cr.roleinfo = info;
        UESession session = UEGlobal.GetSession();
        if (session != null)
            cr.accountid = new GNET.Common.Octets(session.AccountID);
        _SendDlvProtocol(cr);
    }

    /// <summary>
    /// Requests deletion of roleid. UndoDeleteRole below sends the same two fields to reverse it.
    /// </summary>
    public static void DeleteRole(long roleid)
    {
        GNET.DeleteRole dr = new GNET.DeleteRole();
        dr.roleid = roleid;
        dr.uclient_sid = 0;
        _SendDlvProtocol(dr);
    }

    /// <summary>
    /// Counterpart of DeleteRole: same role id and a uclient_sid of 0 in a different protocol type.
    /// </summary>
    public static void UndoDeleteRole(long roleid)
    {
        GNET.UndoDeleteRole rec = new GNET.UndoDeleteRole();
        rec.roleid = roleid;
        rec.uclient_sid = 0;
        _SendDlvProtocol(rec);
    }
    
    /// <summary>
    /// Enters the world with the role picked by SelectRole. The order is: switch the net manager to
    /// State_DataExchgClient, send EnterWorld with the session's CharacterID, then start the
    /// session's overtime check. If SelectRole never ran, EnterWorld carries whatever CharacterID
    /// the session already held.
    /// </summary>
    public static void StartGame()
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        // The state switch uses the same net-manager call as ReLogin, only with the data-exchange
        // state.
        sSession.NetManager.ChangeState(sSession.NetManager.session, StateDef.State_DataExchgClient);

        GNET.EnterWorld spl = new EnterWorld();
        spl.roleid = sSession.CharacterID;
        _SendDlvProtocol(spl);

        // 限时协议超时检测
        sSession.DoOvertimeCheck(true, 1, 40000);
    }

    /// <summary>
    /// Asks for the saved game configuration of the current character. SetGameConfig below writes
    /// it back.
    /// </summary>
    public static void LoadGameConfig()
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GetGameConfig cm = new GetGameConfig();
        cm.roleid = sSession.CharacterID;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Sends the caller's config stream as it is. The caller must already have marshalled the data
    /// into os, because nothing here inspects or copies it.
    /// </summary>
    public static void SetGameConfig(OctetsStreamLE os)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        SetGameConfig cm = new SetGameConfig();
        cm.roleid = sSession.CharacterID;
        cm.game_config = os;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Asks for base info on a list of players. A null or empty list returns after the session
    /// check, so no request is sent. For example, a list of three ids sends one request with all
    /// three.
    /// </summary>
    public static void GetPlayerBaseInfo(GNET.Common.LongVector aIDs)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        if (aIDs == null || aIDs.Count == 0)
            return;

        GetPlayerBaseInfo task = new GetPlayerBaseInfo();
        task.roleid = sSession.CharacterID;
        task.playerlist = aIDs;
        sSession.SendNetData(task);
    }

    /// <summary>
    /// Same guards and shape as GetPlayerBaseInfo, using the brief-info protocol.
    /// </summary>
    public static void GetPlayerBriefInfo(GNET.Common.LongVector aIDs)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        if (aIDs == null || aIDs.Count == 0)
            return;

        GetPlayerBriefInfo task = new GetPlayerBriefInfo();
        task.roleid = sSession.CharacterID;
        task.playerlist = aIDs;
        sSession.SendNetData(task);
    }

    /// <summary>
    /// Applies to join the team of playerID after two local checks, each of which shows an error
    /// notification and sends nothing. The first fails if the host is already in a team, the second
    /// if the host is in a chaos maze map. When there is no host player the team check is passed
    /// over and the apply is still sent.
    /// </summary>
    public static void TeamApply(long playerID)
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer != null && hostPlayer.Team != null)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("TEAM_APPLY_ERRO"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("CHAOSMAZE_TEAM_FORBID"), DlgTipMan.MessageType.ERROR); return;
        }
        GNET.TeamApply cr = new GNET.TeamApply();
        // The applicant id comes from UEGlobal, not from the host player object checked above.
        cr.applyer_id = UEGlobal.GetHostPlayerID();
        cr.dest_role_id = playerID;
        _SendDlvProtocol(cr);
    }

    /// <summary>
    /// Invites playerID to the host's team. It needs a host player. A team whose member list
    /// already has five or more entries is refused locally: with five members an error is shown and
    /// nothing is sent, with four the invite goes out. Inviting with no team at all passes this
    /// check.
    /// </summary>
    public static void TeamInvite(long playerID)
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null)
            return;

        if (hostPlayer.Team != null && hostPlayer.Team.memberList.Count >= 5)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("TEAM_MAX_MEMBER"), DlgTipMan.MessageType.ERROR);
            return;
        }
        // The chaos maze check runs only after the size check, so a full team in that map reports
        // the team-size error.
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("CHAOSMAZE_TEAM_FORBID"), DlgTipMan.MessageType.ERROR); return;
        }

        GNET.TeamInvite cr = new GNET.TeamInvite();
        cr.invitee_id = playerID;
        cr.inviter_id = UEGlobal.GetHostPlayerID();
        _SendDlvProtocol(cr);
        string sInvitedName = UEGlobal.GetPlayerName(playerID);
        string sInviter = UEGlobal.GetHostPlayerName();
        string inviteDlg = String.Format(UEGlobal.GetString("TEAM_INVITE1"), sInviter, sInvitedName);
        // Shown right after sending, before any server reply, so it confirms only that the invite
        // was sent.
        UEGlobal.ShowNotify(UEGlobal.GetString("TEAM_INVITE_SEND"), DlgTipMan.MessageType.ERROR);
    }

    /// <summary>
    /// Answers a team-invite RPC that the server started. The pending RPC is looked up by the
    /// handle hRpc. If it is missing or of another type, the method returns without reply.
    /// Otherwise iRet is written into the result's retcode, the same RPC object is sent back, and
    /// the handle is then removed from the session.
    /// </summary>
    public static void TeamInviteRqst(int iRet, int hRpc)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.IO.TeamInviteRqst obj = sSession.GetRPC(hRpc) as GNET.IO.TeamInviteRqst;
        if (obj == null)
            return;
        TeamInviteRqstRes res = obj.GetResult() as TeamInviteRqstRes;
        res.retcode = iRet;
        _SendDlvProtocol(obj);
        // Removal comes after sending, so the RPC object is still registered while it is being
        // sent.
        sSession.DeleteRPC(hRpc);
    }

    /// <summary>
    /// Same reply pattern as TeamInviteRqst for a team-apply RPC. This method does not call
    /// DeleteRPC, so the handle stays registered in the session after the reply.
    /// </summary>
    public static void TeamApplyRqst(int iRet, int hRpc)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.IO.TeamApplyRqst obj = sSession.GetRPC(hRpc) as GNET.IO.TeamApplyRqst;
        if (obj == null)
            return;
        TeamApplyRqstRes res = obj.GetResult() as TeamApplyRqstRes;
        res.retcode = iRet;
        _SendDlvProtocol(obj);
    }

    /// <summary>
    /// Same reply pattern for a team-invite notify RPC, including removing the handle after
    /// sending.
    /// </summary>
    public static void TeamInviteNotify(int iRet, int hRpc)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.IO.TeamInviteNotify obj = sSession.GetRPC(hRpc) as GNET.IO.TeamInviteNotify;
        if (obj == null)
            return;
        TeamInviteNotifyRes res = obj.GetResult() as TeamInviteNotifyRes;
        res.retcode = iRet;
        _SendDlvProtocol(obj);
        sSession.DeleteRPC(hRpc);
    }

    /// <summary>
    /// Leaves the current team. Nothing is sent when the host has no team. TeamLeave, TeamKickOut
    /// and TeamDismiss all send the same TeamLeave protocol and differ only in reason (0, 1, 2) and
    /// dest_role_id. Here dest_role_id is the host itself.
    /// </summary>
    public static void TeamLeave()
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer.Team == null)
            return;
        GNET.TeamLeave cr = new GNET.TeamLeave();
        cr.roleid = hostPlayer.CID;
        cr.team_id = hostPlayer.Team.GetTeamId();
        cr.reason = 0;
        cr.dest_role_id = hostPlayer.CID;
        cr.uclient_sid = 0;
        _SendDlvProtocol(cr);
    }

    /// <summary>
    /// Removes playerId from the team. Only the leader may do this: the request is sent only when a
    /// team exists and its leader id equals the host's CID. reason is 1 and dest_role_id is the
    /// target.
    /// </summary>
    public static void TeamKickOut(long playerId)
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer.Team == null || hostPlayer.Team.GetLeaderId() != hostPlayer.CID)
            return;
        GNET.TeamLeave cr = new GNET.TeamLeave();
        cr.roleid = hostPlayer.CID;
        cr.dest_role_id = playerId;
        cr.team_id = hostPlayer.Team.GetTeamId();
        cr.reason = 1;
        cr.uclient_sid = 0;
        _SendDlvProtocol(cr);
    }

    /// <summary>
    /// Dismisses the whole team, with the same leader-only guard as TeamKickOut. reason is 2 and
    /// dest_role_id is the host's own id.
    /// </summary>
    public static void TeamDismiss()
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer.Team == null || hostPlayer.Team.GetLeaderId() != hostPlayer.CID)
            return;
        GNET.TeamLeave cr = new GNET.TeamLeave();
        cr.roleid = hostPlayer.CID;
        cr.dest_role_id = hostPlayer.CID;
        cr.team_id = hostPlayer.Team.GetTeamId();
        cr.reason = 2;
        cr.uclient_sid = 0;
        _SendDlvProtocol(cr);
    }

    /// <summary>
    /// Hands leadership to playerId, with the same leader-only guard. It uses its own protocol,
    /// with the target in candidate_id.
    /// </summary>
    public static void TeamAbdicate(long playerId)
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer.Team == null || hostPlayer.Team.GetLeaderId() != hostPlayer.CID)
            return;
        GNET.TeamAbdicate cr = new GNET.TeamAbdicate();
        cr.roleid = hostPlayer.CID;
        cr.candidate_id = playerId;
        cr.team_id = hostPlayer.Team.GetTeamId();
        cr.uclient_sid = 0;
        _SendDlvProtocol(cr);
    }

    /// <summary>
    /// Registers on the team platform for a dungeon. Only a leader registers the team: when the
    /// host leads a team its id is sent, otherwise team_id is 0. For example, a member who is not
    /// the leader sends team_id 0. The dungeon id and platform type are cast to int, and
    /// randomRegiste is cast to sbyte (default 0).
    /// </summary>
    public static void TeamPlatformRegister(uint dungeonId, UETeamPlatformBaseMan.PlatformType playformType, int randomRegiste = 0)
    {
        GNET.PlatformRegister platformRegister = new GNET.PlatformRegister();
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        platformRegister.roleid = host.CID;
        if (host.Team != null && host.Team.GetLeaderId() == host.CID)
        {
            platformRegister.team_id = host.Team.GetTeamId();
        }
        else
        {
            platformRegister.team_id = 0;
        }
        platformRegister.platform_type = (int)playformType;
        platformRegister.tid = (int)dungeonId;
        platformRegister.random_register = (sbyte)randomRegiste;
        _SendDlvProtocol(platformRegister);
    }

    /// <summary>
    /// Cancels a platform registration. Only role, dungeon and platform type are sent, with no team
    /// id, unlike TeamPlatformRegister.
    /// </summary>
    public static void TeamPlatformCancel(uint dungeonId, UETeamPlatformBaseMan.PlatformType playformType)
    {
        GNET.PlatformCancel plat = new GNET.PlatformCancel();
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        plat.roleid = hostPlayer.CID;
        plat.tid = (int)dungeonId;
        plat.platform_type = (int)playformType;
        _SendDlvProtocol(plat);
    }

    /// <summary>
    /// Replies to a platform team invite. The waiting team id and pool id from the invite are sent
    /// back with retcode 0 for agree and 1 for refuse.
    /// </summary>
    public static void TeamPlatformEnter(bool isAgree, uint dungeonId, long teamId, UETeamPlatformBaseMan.PlatformType platType, int poolId)
    {
        PlatformTeamInvite_Re platformInvateRe = new PlatformTeamInvite_Re();
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        platformInvateRe.roleid = host.CID;
        platformInvateRe.tid = (int)dungeonId;
        platformInvateRe.wait_team_id = teamId;
        platformInvateRe.pool_id = poolId;
        if (isAgree)
        {
            platformInvateRe.retcode = 0;
        }
        else
        {
            platformInvateRe.retcode = 1;
        }
        platformInvateRe.platform_type = (int)platType;
        _SendDlvProtocol(platformInvateRe);
    }

    /// <summary>
    /// Asks for the current platform registration info. The protocol is sent with no fields set
    /// here, not even a role id.
    /// </summary>
    public static void TeamPlatformRegisterInfo()
    {
        PlatformRegisterInfo pf = new PlatformRegisterInfo();
        _SendDlvProtocol(pf);
    }

    /// <summary>
    /// Sends a public chat line. A null or empty msg returns before anything is built. Every
    /// message carries a ChatEquipItemC2S payload. If pack is zero or more, it has cmd_id 3 and an
    /// item reference (where = pack, index = slot). If pack is negative, it has cmd_id 2 and slot
    /// is ignored. Both carry the selected chat skin id. For example, pack 1 and slot 7 give cmd_id
    /// 3, where 1 and index 7, while pack -1 gives cmd_id 2.
    /// </summary>
    public static void SendChatData(byte channel, string msg, int pack, int slot)
    {
        UESession sSession = UEGlobal.GetSession();
        if (string.IsNullOrEmpty(msg))
            return;

        GNET.PublicChat chat = new GNET.PublicChat();
        chat.channel = channel;
        chat.roleid = sSession.CharacterID;
        // The emotion set is read from the host player, so this call needs a host player.
        chat.emotion = UEGlobal.GetHostPlayer().GetCurEmotionSet();

        if (pack >= 0)
        {
            ChatEquipItemC2S req = new ChatEquipItemC2S();
            req.cmd_id = 3;
            req.theEquip.where = (byte)pack;
            req.theEquip.index = (short)slot;
            // Stays -1 when UEGlobal has no chat skin manager, so the payload then carries skin_id
            // -1.
            int sSkinID = -1;
            if (UEGlobal.GetUserChatSkin() != null)
            {
                sSkinID = UEGlobal.GetUserChatSkin().CurSelectedSkinID();
            }

            req.theChatSkinID.skin_id = sSkinID;
            // The payload is marshalled into its own little-endian stream and stored in chat.data.
            // The text itself goes separately into chat.msg.
            OctetsStreamLE data = new OctetsStreamLE();
            req.Marshal(data);
            chat.data = data;
        }
        else
        {
            ChatEquipItemC2S req = new ChatEquipItemC2S();
            req.cmd_id = 2;
            int sSkinID = -1;
            if (UEGlobal.GetUserChatSkin() != null)
            {
                sSkinID = UEGlobal.GetUserChatSkin().CurSelectedSkinID();
            }
            req.theChatSkinID.skin_id = sSkinID;
            OctetsStreamLE data = new OctetsStreamLE();
            req.Marshal(data);
            chat.data = data;
        }

        chat.msg = UEDataUtil.MarshalString(msg);
        sSession.SendNetData(chat);
    }

    /// <summary>
    /// Private counterpart of SendChatData. It has the same empty-message guard and the same
    /// payload rules: cmd_id 3 with where/index when pack is zero or more, cmd_id 2 when pack is
    /// negative, skin id -1 without a skin manager. The message is addressed from the session's
    /// CharacterID to dst_roleid.
    /// </summary>
    public static void SendPrivateChatData(long dst_roleid,string msg, int pack, int slot)
    {
        UESession sSession = UEGlobal.GetSession();
        if (string.IsNullOrEmpty(msg))
            return;

        GNET.PrivateChat chat = new GNET.PrivateChat();
        chat.src_roleid = sSession.CharacterID;
        chat.dst_roleid = dst_roleid;
        // As in SendChatData, the emotion set is read from the host player.
        chat.emotion = UEGlobal.GetHostPlayer().GetCurEmotionSet();


        if (pack >= 0)
        {
            ChatEquipItemC2S req = new ChatEquipItemC2S();
            req.cmd_id = 3;
            req.theEquip.where = (byte)pack;
            req.theEquip.index = (short)slot;
            int sSkinID = -1;
            if (UEGlobal.GetUserChatSkin() != null)
            {
                sSkinID = UEGlobal.GetUserChatSkin().CurSelectedSkinID();
            }

            req.theChatSkinID.skin_id = sSkinID;
            OctetsStreamLE data = new OctetsStreamLE();
            req.Marshal(data);
            chat.data = data;
        }
        else
        {
            ChatEquipItemC2S req = new ChatEquipItemC2S();
            req.cmd_id = 2;
            int sSkinID = -1;
            if (UEGlobal.GetUserChatSkin() != null)
            {
                sSkinID = UEGlobal.GetUserChatSkin().CurSelectedSkinID();
            }
            req.theChatSkinID.skin_id = sSkinID;
            OctetsStreamLE data = new OctetsStreamLE();
            req.Marshal(data);
            chat.data = data;
        }

        chat.msg = UEDataUtil.MarshalString(msg);
        sSession.SendNetData(chat);
    }

    /// <summary>
    /// Asks for mail and friend data. It is sent only when a friend manager exists, and it carries
    /// that manager's FriendDataVersion along with the current character id.
    /// </summary>
    public static void GetMailAndFriendData()
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;
        if (UEGlobal.GetFriendMan() != null)
        {
            GNET.GetMailAndFriend cm = new GNET.GetMailAndFriend();
            cm.roleid = sSession.CharacterID;
            cm.uclient_sid = 0;
            cm.friend_ver = UEGlobal.GetFriendMan().FriendDataVersion;
            sSession.SendNetData(cm);
        }
    }

    /// <summary>
    /// Asks for role lists on the given account cluster entries. The accounts vector is passed
    /// through unchanged. It is sent only when there is a session and a friend manager.
    /// </summary>
    public static void GetKaKaoRoleInfoData(GNET.Common.RpcDataVector<GNET.Rpcdata.AccountClusterInfo> accounts)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        if (UEGlobal.GetFriendMan() != null)
        {
            GetClusterRoleList kakao = new GetClusterRoleList();
            kakao.roleid = session.CharacterID;
            kakao.uclient_sid = 0;
            kakao.accounts = accounts;
            session.SendNetData(kakao);
        }

    }

    /// <summary>
    /// Asks for account invite info for the current account. It has the same session and
    /// friend-manager guards as the neighbouring requests.
    /// </summary>
    public static void GetAccountInviteInfo()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        if (UEGlobal.GetFriendMan() != null)
        {
            GetAccountInviteInfo inviteInfo = new GetAccountInviteInfo();
            inviteInfo.roleid = session.CharacterID;
            inviteInfo.accountid = new Octets(session.AccountID);
            session.SendNetData(inviteInfo);
        }
    }

    /// <summary>
    /// Invites another account. Both the own account id and the target string are wrapped in
    /// Octets. It is sent only with a session and a friend manager.
    /// </summary>
    public static void SendInviteKakaoFriend(string accountid)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        if (UEGlobal.GetFriendMan() != null)
        {
            InviteAccountFriend arg = new InviteAccountFriend();
            arg.roleid = session.CharacterID;
            arg.src_aid = new Octets(session.AccountID);
            arg.dest_aid = new Octets(accountid);
            arg.uclient_sid = 0;
            session.SendNetData(arg);
        }
    }

    //获取订单流水号
    public static void GetLineShopOrderID(string userkey, string itemid)
    {
        // Needs a session for the account id, character id and zone (cluster) id. The goods and
        // account ids are marshalled as strings.
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        GetLineShopOrderID arg = new GetLineShopOrderID();
        arg.accountid = UEDataUtil.MarshalString(session.AccountID);
        arg.roleid = session.CharacterID;
        // int.Parse throws FormatException on an empty or non-numeric id and OverflowException
        // when the value is out of range. Either way the exception leaves before anything is sent.
        arg.game_id = int.Parse(SDKMan.GetInstance().GetGameID());
        arg.channel_id = int.Parse(SDKMan.GetInstance().GetChannelID());
        arg.cluster_id = session.NetManager.idZone;
        arg.goods_id = UEDataUtil.MarshalString(itemid);
        session.SendNetData(arg);
    }



    /// <summary>
    /// Adds a friend by name. dst_roleid is set to -1 and the target goes in name, while the id
    /// overload below sends the id with an empty name. It has none of the local checks of the id
    /// overload. A SEND_INVITE social event is reported before the request is sent.
    /// </summary>
    public static void AddFriend(string roleName)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.AddFriend cm = new GNET.AddFriend();
        cm.src_roleid = sSession.CharacterID;
        cm.dst_roleid = -1;
        cm.name = UEDataUtil.MarshalString(roleName);
        cm.uclient_sid = 0;

        UEGrowthyMan.SendGrowthySocialEvent(GROWTHY_SOCIAL_RSN.SEND_INVITE, string.Empty);

        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Adds a friend by role id after local checks, each of which returns early. An id of 0 or less
    /// returns silently. On a central server, or in a chaos maze map, an error notification is
    /// shown. If the friend manager already lists the id, an "already added" notification is shown.
    /// Only then is the session checked and the request sent with an empty name.
    /// </summary>
    public static void AddFriend(long roleID)
    {
        if (roleID <= 0)
            return;

        if (UEGlobal.IsServerCentral())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("FIREND_ADD_IN_ARENA_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR); return;
        }

        // Skipped, not failed, when there is no friend manager, so the request can still be sent
        // then.
        if (UEGlobal.GetFriendMan() != null && UEGlobal.GetFriendMan().GetFriendByID(roleID) != null)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("FIREND_ADD_ALREADY"), DlgTipMan.MessageType.ERROR);
            return;
        }

        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.AddFriend cm = new GNET.AddFriend();
        cm.src_roleid = sSession.CharacterID;
        cm.dst_roleid = roleID;
        cm.name = new Octets();
        cm.uclient_sid = 0;

     	// The social event is reported before sending, as in the name overload.
     	UEGrowthyMan.SendGrowthySocialEvent(GROWTHY_SOCIAL_RSN.SEND_INVITE, string.Empty);
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Removes dst_roleid from the current character's friends. DeleteTempFriend below sends the
    /// same fields through the temporary-friend protocol.
    /// </summary>
    public static void DeleteFriend(long dst_roleid)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.DelFriend cm = new GNET.DelFriend();
        cm.src_roleid = sSession.CharacterID;
        cm.dst_roleid = dst_roleid;
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Same source/destination shape as DeleteFriend, for the temporary friend list.
    /// </summary>
    public static void DeleteTempFriend(long dst_roleid)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.DelTempFriend cm = new GNET.DelTempFriend();
        cm.src_roleid = sSession.CharacterID;
        cm.dst_roleid = dst_roleid;
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Answers a friend request from dst_roleid. Only the two role ids are sent, with no accept or
    /// refuse flag.
    /// </summary>
    public static void AddFriendResponse(long dst_roleid)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.AddFriendResponse cm = new GNET.AddFriendResponse();
        cm.src_roleid = sSession.CharacterID;
        cm.dst_roleid = dst_roleid;
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Asks for the message history between the current character and dst_roleid. GetNewMessage
    /// below sends the same fields through its own protocol.
    /// </summary>
    public static void GetMessage(long dst_roleid)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.GetMessage cm = new GNET.GetMessage();
        cm.roleid = sSession.CharacterID;
        cm.opposite_roleid = dst_roleid;
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Unlike most requests here, the role id comes from the caller, not from the session's
    /// CharacterID.
    /// </summary>
    public static void GetEnemyInfo(long roleid)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GetEnemyList data = new GetEnemyList();
        data.roleid = roleid;

        sSession.SendNetData(data);
    }

    /// <summary>
    /// Takes the role id from the caller as GetEnemyInfo does. Nothing else is set on the request.
    /// </summary>
    public static void GetLineList(long roleid)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GetLineList data = new GetLineList();
        data.roleid = roleid;

        sSession.SendNetData(data);
    }

    /// <summary>
    /// Same fields as GetMessage, using the new-message protocol.
    /// </summary>
    public static void GetNewMessage(long dst_roleid)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GetNewMessage cm = new GetNewMessage();
        cm.roleid = sSession.CharacterID;
        cm.opposite_roleid = dst_roleid;
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Asks for the current character's black list, identified only by the session's CharacterID.
    /// </summary>
    public static void GetBlackList()
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.GetBlackList cm = new GNET.GetBlackList();
        cm.roleid = sSession.CharacterID;
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Adds dst_roleid to the black list. DelFromBlackList below removes it with the same fields.
    /// </summary>
    public static void AddToBlackList(long dst_roleid)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.AddToBlackList cm = new GNET.AddToBlackList();
        cm.src_roleid = sSession.CharacterID;
        cm.dst_roleid = dst_roleid;
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Counterpart of AddToBlackList with an identical field layout.
    /// </summary>
    public static void DelFromBlackList(long dst_roleid)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.DelFromBlackList cm = new GNET.DelFromBlackList();
        cm.src_roleid = sSession.CharacterID;
        cm.dst_roleid = dst_roleid;
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Asks for the temporary friend list of the current character.
    /// </summary>
    public static void GetTempFriendList()
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.GetTempFriends cm = new GNET.GetTempFriends();
        cm.roleid = sSession.CharacterID;
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Asks whether there are new notifications for the current character.
    /// </summary>
    public static void QueryNewNotify()
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.QueryNewNotify cm = new GNET.QueryNewNotify();
        cm.roleid = sSession.CharacterID;
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Asks for the current character's league data. Like the league requests that follow, it is
    /// sent only when a session exists and carries CharacterID with uclient_sid 0.
    /// </summary>
    public static void GetLeague()
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.LeagueGet cm = new GNET.LeagueGet();
        cm.roleid = sSession.CharacterID;
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Asks to upgrade the league. Nothing besides the requester's role id is sent.
    /// </summary>
    public static void LeagueLevelUp()
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.LeagueUpgrade cm = new GNET.LeagueUpgrade();
        cm.roleid = sSession.CharacterID;
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// pageNum is passed through unchanged. Any page limits are left to the server.
    /// </summary>
    public static void GetLeaguesList(uint pageNum)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.GetLeagueBasicInfoList cm = new GNET.GetLeagueBasicInfoList();
        cm.roleid = sSession.CharacterID;
        cm.page_num = pageNum;
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Same paging as GetLeaguesList, but this protocol names its field page.
    /// </summary>
    public static void GetLeagueMemberList(uint pageNum)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.GetLeagueMemberInfo cm = new GNET.GetLeagueMemberInfo();
        cm.roleid = sSession.CharacterID;
        cm.page = pageNum;
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// The announcement text is marshalled with UEDataUtil.MarshalString before it is sent. The
    /// client does not check its length.
    /// </summary>
    public static void RequestLeagueAnnouce(string content)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.ModifyLeagueAnnounce cm = new GNET.ModifyLeagueAnnounce();
        cm.roleid = sSession.CharacterID;
        cm.league_announce = UEDataUtil.MarshalString(content);
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Applies to join leagueID as the current character.
    /// </summary>
    public static void ApplyJoinLeague(long leagueID)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.ApplyJoinLeague cm = new GNET.ApplyJoinLeague();
        cm.roleid = sSession.CharacterID;
        cm.league_id = leagueID;
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Accepts or rejects one applicant. The bool becomes bAgree, 1 for true and 0 for false.
    /// </summary>
    public static void LeagueAuditApply(long apply_player_id, bool isAgree)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.LeagueAuditApply cm = new GNET.LeagueAuditApply();
        cm.roleid = sSession.CharacterID;
        cm.apply_player_id = apply_player_id;
        cm.bAgree = (byte)(isAgree ? 1 : 0);
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Pages through the league's pending applications, with page passed as it is.
    /// </summary>
    public static void GetLeagueApplyList(uint page)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.GetLeagueApplyList cm = new GNET.GetLeagueApplyList();
        cm.page_num = page;
        cm.roleid = sSession.CharacterID;
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Invites targetPlayerID to the current character's league.
    /// </summary>
    public static void LeagueInvite(long targetPlayerID)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.LeagueInvite cm = new GNET.LeagueInvite();
        cm.roleid = sSession.CharacterID;
        cm.target_player_id = targetPlayerID;
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Answers a league invite. The league and inviter ids are sent back, and the bool becomes
    /// agree, 1 or 0.
    /// </summary>
    public static void AgreeJoinLeague(long leagueID, long inviterID, bool isAgree)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.AgreeJoinLeague cm = new GNET.AgreeJoinLeague();
        cm.roleid = sSession.CharacterID;
        cm.league_id = leagueID;
        cm.inviter_id = inviterID;
        cm.agree = (byte)(isAgree ? 1 : 0);
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Leaves the league. This is a separate protocol from resigning a post.
    /// </summary>
    public static void WithdrawLeague()
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.WithdrawLeague cm = new GNET.WithdrawLeague();
        cm.roleid = sSession.CharacterID;
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Sends a LeagueResign protocol with the same fields as LeagueResign below, so the two methods
    /// produce identical requests.
    /// </summary>
    public static void ResignLeague()
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.LeagueResign cm = new GNET.LeagueResign();
        cm.roleid = sSession.CharacterID;
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    public static void GetLeagueBriefInfo(long leagueID) 
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.GetLeagueBriefInfo cm = new GNET.GetLeagueBriefInfo();
        cm.roleid = sSession.CharacterID;
        cm.league_id = leagueID;
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Dismisses the league. RecoverLeague below sends UndoDismissLeague to reverse it.
    /// </summary>
    public static void DismissLeague()
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.DismissLeague cm = new GNET.DismissLeague();
        cm.roleid = sSession.CharacterID;
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Despite its name, this sends UndoDismissLeague, the counterpart of DismissLeague.
    /// </summary>
    public static void RecoverLeague()
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.UndoDismissLeague cm = new GNET.UndoDismissLeague();
        cm.roleid = sSession.CharacterID;
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Gives targetPlayerID the rank given by caste, which is passed through unchanged.
    /// </summary>
    public static void LeagueCommission(long targetPlayerID, byte caste)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.LeagueCommission cm = new GNET.LeagueCommission();
        cm.roleid = sSession.CharacterID;
        cm.uclient_sid = 0;
        cm.target_player_id = targetPlayerID;
        cm.caste = caste;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Identical request to ResignLeague above.
    /// </summary>
    public static void LeagueResign()
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.LeagueResign cm = new GNET.LeagueResign();
        cm.roleid = sSession.CharacterID;
        cm.uclient_sid = 0;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Expels targetPlayerID from the league.
    /// </summary>
    public static void LeagueExpel(long targetPlayerID)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.LeagueExpel cm = new GNET.LeagueExpel();
        cm.roleid = sSession.CharacterID;
        cm.uclient_sid = 0;
        cm.target_player_id = targetPlayerID;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Hands the league over to targetPlayerID. The field layout is the same as LeagueExpel.
    /// </summary>
    public static void LeagueDemise(long targetPlayerID)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.LeagueDemise cm = new GNET.LeagueDemise();
        cm.roleid = sSession.CharacterID;
        cm.uclient_sid = 0;
        cm.target_player_id = targetPlayerID;
        sSession.SendNetData(cm);
    }

    /// <summary>
    /// Sets the automatic join rule. The minimum level and the on/off switch are both single bytes
    /// taken from the caller without change.
    /// </summary>
    public static void LeagueAutoJoinLevelSet(byte level, byte auto_join_switch)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.SetAutoJoinLeagueCfg autoJoinLevel = new GNET.SetAutoJoinLeagueCfg();
        autoJoinLevel.roleid = sSession.CharacterID;
        autoJoinLevel.uclient_sid = 0;
        autoJoinLevel.level_min = level;
        autoJoinLevel.auto_join_switch = auto_join_switch;
        sSession.SendNetData(autoJoinLevel);
    }

    /// <summary>
    /// Refuses every pending application in a single request.
    /// </summary>
    public static void LeagueRefuseAllApply()
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.LeagueRefuseAllApply refuseApply = new GNET.LeagueRefuseAllApply();
        refuseApply.roleid = sSession.CharacterID;
        refuseApply.uclient_sid = 0;
        sSession.SendNetData(refuseApply);
    }

    /// <summary>
    /// Sends the caller's rights vector unchanged as the new league permissions.
    /// </summary>
    public static void LeaguePrivilege(GNET.Common.RpcDataVector<GNET.Rpcdata.LeagueRightsInfo> rights) 
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.LeagueModifyRights league = new GNET.LeagueModifyRights();
        league.roleid = sSession.CharacterID;
        league.uclient_sid = 0;
        league.rights = rights;
        sSession.SendNetData(league);
    }
    
    /// <summary>
    /// Asks for the PvP ladder record of the given role. The role id comes from the caller, not the
    /// session.
    /// </summary>
    public static void RequestCombatLog(long roldID)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.GetPvpladderRecord combatLogReq = new GetPvpladderRecord();
        combatLogReq.roleid = roldID;
        sSession.SendNetData(combatLogReq);
    }

    /// <summary>
    /// The feature switch is checked before the session. When FUNC_GRAB_RANKLIST is off, nothing is
    /// sent. The rank table id and page index are passed through unchanged.
    /// </summary>
    public static void RequestRankList(long roldID, int rankTID, int pageIndex)
    {
        // 判断功能开关是否开启
        if (false == UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_GRAB_RANKLIST))
            return;

        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GetIntimeTop rankReq = new GetIntimeTop();
        rankReq.roleid = roldID;
        rankReq.tid = rankTID;
        rankReq.pageid = pageIndex;
        sSession.SendNetData(rankReq);
    }

    /// <summary>
    /// Rebuilds the session key after a reconnect. The request uses the role id, flag, platform
    /// type and random value saved in the game's reconnectInfo (roleId is set by SelectRole), plus
    /// the session's zone id and account id. Nothing is sent when there is no session or no game.
    /// </summary>
    public static void Key_Establish()
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        SyraTix tInfo = UEGlobal.GetGame();
        if (tInfo != null)
        {
            GNET.KeyReestablish krs = new GNET.KeyReestablish();
            krs.roleid = tInfo.reconnectInfo.roleId;
            krs.flag = tInfo.reconnectInfo.flag;
            krs.platform_type = tInfo.reconnectInfo.platform_type;
            krs.src_cluster_id = sSession.NetManager.idZone;
            krs.accountid = new Octets(sSession.AccountID);
            krs.random = tInfo.reconnectInfo.random;
            sSession.SendNetData(krs);


        }
    }

    /// <summary>
    /// The role id comes from the host player id, not from the session's CharacterID.
    /// </summary>
    public static void GetArenaInfo()
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

	    GNET.GetArenaInfo getInfo = new GNET.GetArenaInfo();
		getInfo.roleid = UEGlobal.GetHostPlayerID();
        sSession.SendNetData(getInfo);
    }
    
    /// <summary>
    /// Sends Unity's Time.time, the seconds since the game started, as the ping counter value.
    /// </summary>
    public static void SendPingInfo()
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.PingCounter ping = new GNET.PingCounter();
        ping.counter = UnityEngine.Time.time;
        sSession.SendNetData(ping);
    }
    
    /// <summary>
    /// Auction requests from here on have no session check of their own and rely on
    /// _SendDlvProtocol to drop them when there is no session.
    /// </summary>
    public static void AuctionOpenSelfShop()
    {
        GNET.AuctionOpenSelfShop cmd = new GNET.AuctionOpenSelfShop();
        cmd.roleid = UEGlobal.GetHostPlayerID();
        _SendDlvProtocol(cmd);
    }


    /// <summary>
    /// The caller builds the whole filter protocol. It is forwarded without any change.
    /// </summary>
    public static void AuctionGetListWithFilters(GNET.AuctionListWithFilters filters)
    {
        _SendDlvProtocol(filters);
    }
    
    /// <summary>
    /// Asks for one auction by id, on behalf of the host player.
    /// </summary>
    public static void AuctionGetInfoById(long auctionid)
    {
        GNET.AuctionGet cmd = new GNET.AuctionGet();
        cmd.roleid = UEGlobal.GetHostPlayerID();
        cmd.auctionid = auctionid;

        _SendDlvProtocol(cmd);
    }
    

    /// <summary>
    /// Closes auctionId with reason fixed at 0.
    /// </summary>
    public static void AucionClose(uint auctionId)
    {
        GNET.AuctionClose cmd = new GNET.AuctionClose();
        cmd.roleid = UEGlobal.GetHostPlayerID();
        cmd.auction_id = auctionId;
        cmd.reason = 0;
        _SendDlvProtocol(cmd);
    }

    // 客户端日志汇报
    public static void ClientLogReport(List<string> lstLog)
    {
        // A null or empty list returns at once, so no empty report is ever sent.
        if (lstLog == null || lstLog.Count <= 0)
            return;

        ClientLogReport report = new ClientLogReport();
        OctetsStream data = new OctetsStream();
        // The count is written before the entries, so the stream holds the count followed by each
        // string in list order. For example, three lines give the count 3 and then the three
        // strings.
        data.marshal(lstLog.Count);
        for (int i = 0; i < lstLog.Count; i++)
        {
            data.marshal(lstLog[i]);
        }
        
        // Uses 0 as the role id when there is no session. In that case _SendDlvProtocol does not
        // send the report anyway.
        report.roleid = UEGlobal.GetSession() != null ? UEGlobal.GetSession().CharacterID : 0;
        report.data = data;
        _SendDlvProtocol(report);
    }

    /// <summary>
    /// The protocol is created before the session check, but it is sent only when a session exists.
    /// The role id comes from the host player and the account id from the session.
    /// </summary>
    public static void GetChargeAwardInfo()
    {
        GetChargeAwardInfo cmd = new GetChargeAwardInfo();
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;
        cmd.roleid = UEGlobal.GetHostPlayerID();
        cmd.accountid = new Octets(sSession.AccountID);
        cmd.uclient_sid = 0;
        _SendDlvProtocol(cmd);
    }

    /// <summary>
    /// The activity type enum is cast to a byte for the protocol field.
    /// </summary>
    public static void GetLeagueActivity(UELeagueActivityMan.LeagueActivityType activityType)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;
        GNET.GetLeagueActivity cmd = new GetLeagueActivity();
        cmd.roleid = UEGlobal.GetHostPlayerID();
        cmd.activity_type = (byte)activityType;
        cmd.uclient_sid = 0;
        _SendDlvProtocol(cmd);
    }

    /// <summary>
    /// Same byte cast as GetLeagueActivity. The line and map ids are cast from int to uint.
    /// </summary>
    public static void SetLeagueActivity(UELeagueActivityMan.LeagueActivityType activityType, int line, int mapID)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;
        GNET.SetLeagueActivity cmd = new SetLeagueActivity();
        cmd.roleid = UEGlobal.GetHostPlayerID();
        cmd.activity_type = (byte)activityType;
        cmd.uclient_sid = 0;
        cmd.line_id = (uint)line;
        cmd.map_id = (uint)mapID;
        _SendDlvProtocol(cmd);
    }

    /// <summary>
    /// Reports dst_roleid for world chat, with the host player as the source.
    /// </summary>
    public static void WorldChatReport(long destRoleID)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.WorldChatReport cmd = new GNET.WorldChatReport();
        cmd.src_roleid = UEGlobal.GetHostPlayerID();
        cmd.dst_roleid = destRoleID;
        cmd.uclient_sid = 0;
        _SendDlvProtocol(cmd);
    }

    /// <summary>
    /// The session is fetched again from UEGlobal for the role id, not taken from sSession.
    /// </summary>
    public static void GetAllMapOwnerLeagueID()
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;
        GetAllMapOwnerLeague cmd = new GetAllMapOwnerLeague();
        cmd.roleid = UEGlobal.GetSession().CharacterID;
        cmd.uclient_sid = 0;
        _SendDlvProtocol(cmd);
    }

    /// <summary>
    /// actType is already a uint, so the cast leaves it unchanged.
    /// </summary>
    public static void GetLeagueActivityConfig(uint actType)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;
        GetLeagueActivityCfg cmd = new GetLeagueActivityCfg();
        cmd.roleid = UEGlobal.GetSession().CharacterID;
        cmd.uclient_sid = 0;
        cmd.act_type = (uint)actType;
        _SendDlvProtocol(cmd);
    }

    /// <summary>
    /// Asks for the league war map list for the current character.
    /// </summary>
    public static void GetLeagueWarMapList()
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;
        GetLeagueWarMapList cmd = new GetLeagueWarMapList();
        cmd.roleid = UEGlobal.GetSession().CharacterID;
        cmd.uclient_sid = 0;
        _SendDlvProtocol(cmd);
    }

    /// <summary>
    /// Asks for spread info. Only the character's role id is sent.
    /// </summary>
    public static void GetSpreadInfo()
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;
        GetSpreadInfo cmd = new GetSpreadInfo();
        cmd.roleid = UEGlobal.GetSession().CharacterID;
        _SendDlvProtocol(cmd);
    }

    /// <summary>
    /// only_query becomes 1 or 0. With the default false, the request is sent as a real help
    /// action, not a query. The token is passed through unchanged.
    /// </summary>
    public static void HelpSacrifice(long targetId, int token, bool only_query = false)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;
        HelpSacrifice cmd = new HelpSacrifice();
        cmd.roleid = UEGlobal.GetHostPlayerID();
        cmd.target_rid = targetId;
        cmd.token = token;
        cmd.only_query = (byte)(only_query ? 1 : 0);
        _SendDlvProtocol(cmd);
    }

    /// <summary>
    /// Replies to an engagement RPC the same way TeamApplyRqst does: look it up by handle, return
    /// when it is missing, set retcode to iRet and send it back. DeleteRPC is not called.
    /// </summary>
    public static void EngagedRqst(int iRet, int hRpc)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.IO.GetEngagedNotify obj = sSession.GetRPC(hRpc) as GNET.IO.GetEngagedNotify;
        if (obj == null)
            return;
        GetEngagedNotifyRes res = obj.GetResult() as GetEngagedNotifyRes;
        res.retcode = iRet;
        _SendDlvProtocol(obj);
    }

    /// <summary>
    /// Same reply pattern for a marriage RPC, also without DeleteRPC.
    /// </summary>
    public static void MarryRqset(int iRet, int hRpc)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;

        GNET.IO.GetMarriedNotify obj = sSession.GetRPC(hRpc) as GNET.IO.GetMarriedNotify;
        if (obj == null)
            return;
        GetMarriedNotifyRes res = obj.GetResult() as GetMarriedNotifyRes;
        res.retcode = iRet;
        _SendDlvProtocol(obj);
    }

    /// <summary>
    /// operate is sent unchanged as the flag of the RemoveEngagement protocol.
    /// </summary>
    public static void RemoveEngagedMent(int operate)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;
        RemoveEngagement cmd = new RemoveEngagement();
        cmd.roleid = UEGlobal.GetHostPlayerID();
        cmd.flag = operate;
        _SendDlvProtocol(cmd);
    }

    /// <summary>
    /// Same shape as RemoveEngagedMent, using the Divorce protocol.
    /// </summary>
    public static void DivorceOper(int operate)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;
        Divorce cmd = new Divorce();
        cmd.roleid = UEGlobal.GetHostPlayerID();
        cmd.flag = operate;
        _SendDlvProtocol(cmd);
    }

    /// <summary>
    /// Asks for all camp info on behalf of the host player.
    /// </summary>
    public static void GetAllCampBoomInfo()
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;
        GetAllCampInfo cmd = new GetAllCampInfo();
        cmd.roleid = UEGlobal.GetHostPlayerID();
        _SendDlvProtocol(cmd);
    }

    /// <summary>
    /// The camp enum is cast to a byte for camp_id.
    /// </summary>
    public static void JoinCamp(UECampBattleMan.CAMP_ENUM camp)
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;
        JoinCamp cmd = new JoinCamp();
        cmd.roleid = UEGlobal.GetHostPlayerID();
        cmd.camp_id = (byte)camp;
        _SendDlvProtocol(cmd);
    }

    /// <summary>
    /// Asks for the camp role ranking on behalf of the host player.
    /// </summary>
    public static void GetCampRoleRank()
    {
        UESession sSession = UEGlobal.GetSession();
        if (sSession == null)
            return;
        GetCampRoleRank cmd = new GetCampRoleRank();
        cmd.roleid = UEGlobal.GetHostPlayerID();
        _SendDlvProtocol(cmd);
    }

    /// <summary>
    /// Home requests from here on take their ids from the caller or the host player and do no
    /// session check of their own.
    /// </summary>
    public static void AskNormalHouseList(int worldid, long roleid)
    {
        NormalHouseListGet cmd = new NormalHouseListGet();
        cmd.world_id = worldid;
        cmd.roleid = roleid;
        _SendDlvProtocol(cmd);
    }

    /// <summary>
    /// The board text is marshalled with UEDataUtil.MarshalString, and roleid is taken from the
    /// caller.
    /// </summary>
    public static void UpdateHomeBoard(long roleid, string content)
    {
        HomeAnnouncementUpdate cmd = new HomeAnnouncementUpdate();
        if (cmd != null)
        {
            cmd.data = UEDataUtil.MarshalString(content);
            cmd.roleid = roleid;
        }
        _SendDlvProtocol(cmd);
    }

    /// <summary>
    /// Asks for the home world opening countdown for the host player.
    /// </summary>
    public static void QueryOpenWorldCountDown()
    {
        HomeWorldOpenCountDown cmd = new HomeWorldOpenCountDown();
        if (cmd != null)
            cmd.roleid = UEGlobal.GetHostPlayerID();
        _SendDlvProtocol(cmd);
    }

    /// <summary>
    /// Sends both ids as given: the role that raises the query and the role whose board is queried.
    /// </summary>
    public static void QueryHomeBoard(long role_raise, long role_query)
    {
        HomeAnnouncementQuery cmd = new HomeAnnouncementQuery();
        cmd.roleid_Raise = role_raise;
        cmd.roleid_Query = role_query;
        _SendDlvProtocol(cmd);
    }

    public static void QueryHomeAccessControl()
    {
        HomeAccessQuery cmd = new HomeAccessQuery();
        cmd.roleid = UEGlobal.GetHostPlayerID();
        _SendDlvProtocol(cmd);
    }

    /// <summary>
    /// Writes the home access rules. is_couple is always 1, and each bool becomes 1 or 0 in its
    /// field. For example, (true, false, true, false) gives friend 1, team 0, league 1, strange 0,
    /// with couple still 1.
    /// </summary>
    public static void UpdateHomeAccessControl(bool isfriend, bool isteammber, bool isleague, bool isother)
    {
        HomeAccessUpdate cmd = new HomeAccessUpdate();
        cmd.roleid = UEGlobal.GetHostPlayerID();
        cmd.is_couple = 1;
        if (isfriend)
        {
            cmd.is_friend = 1;
        }
        else
        {
            cmd.is_friend = 0;
        }
        if (isteammber)
        {
            cmd.is_team = 1;
        }
        else
        {
            cmd.is_team = 0;
        }
        if (isleague)
        {
            cmd.is_league = 1;
        }
        else
        {
            cmd.is_league = 0;
        }
        if (isother)
        {
            cmd.is_strange = 1;
        }
        else
        {
            cmd.is_strange = 0;
        }
        _SendDlvProtocol(cmd);
    }

    /// <summary>
    /// Asks for home maintenance info on behalf of the host player.
    /// </summary>
    public static void RequestMainTainInfo()
    {
        HomeMaintainQuery cmd = new HomeMaintainQuery();
        cmd.roleid = UEGlobal.GetHostPlayerID();
        _SendDlvProtocol(cmd);
    }

    // 联盟弹劾信息获取
    public static void GetLeagueAccuseInfo()
    {
        // Uses the same protocol as ApplyLeagueAccuse below. option 0 here fetches the impeachment
        // info.
        LeagueImpeachApply cmd  = new LeagueImpeachApply();
        cmd.roleid = UEGlobal.GetHostPlayerID();
        cmd.option = 0;
        _SendDlvProtocol(cmd);
    }

    // 发起弹劾
    public static void ApplyLeagueAccuse()
    {
        // option 1 starts an impeachment. Only the option differs from GetLeagueAccuseInfo.
        LeagueImpeachApply cmd  = new LeagueImpeachApply();
        cmd.roleid = UEGlobal.GetHostPlayerID();
        cmd.option = 1;
        _SendDlvProtocol(cmd);        
    }

    // 获取房屋留言信息
    public static void GetHomeVisitorMessage(long owner_id, long visitor_id)
    {
        // Both the owner and visitor ids come from the caller.
        HomeGetVisitorMessage cmd = new HomeGetVisitorMessage();
        cmd.owner_id = owner_id;
        cmd.visitor_id = visitor_id;
        _SendDlvProtocol(cmd);        
    }

    // 设置房屋留言信息
    public static void SetHomeVisitorMessage(long owner_id, long visitor_id, string msg, int type)
    {
        // The message text is marshalled with UEDataUtil.MarshalString, and type is sent unchanged
        // as trigger_type.
        HomeSetVisitorMessage cmd = new HomeSetVisitorMessage();
        cmd.owner_id = owner_id;
        cmd.visitor_id = visitor_id;
        cmd.content = UEDataUtil.MarshalString(msg);
        cmd.trigger_type = type;
        _SendDlvProtocol(cmd);        
    }

    /// <summary>
    /// Asks the server for a random name for the given gender byte.
    /// </summary>
    public static void GetRandomRoleName(long roleId, byte gender)
    {
        GetRandomRoleName cmd = new GetRandomRoleName();
        cmd.roleid = roleId;
        cmd.gender = gender;
        _SendDlvProtocol(cmd);
    }

    // 查询红包汇总信息
    public static void QueryRedPacketBriefInfo(long RoleID,byte PacketType)
    {
        // The packet type byte is passed through unchanged.
        QueryRedPacketBrief cmd = new QueryRedPacketBrief();
        cmd.roleid = RoleID;
        cmd.packet_type = PacketType;
        _SendDlvProtocol(cmd);
    }

    // 查询红包详细信息
    public static void QueryRedPacketDetailInfo(long RoleID,uint PacketID)
    {
        // Asks for the details of one red packet by its id.
        QueryRedPacketDetail cmd = new QueryRedPacketDetail();
        cmd.roleid = RoleID;
        cmd.packet_id = PacketID;
        _SendDlvProtocol(cmd);        
    }
    
    public static void GetRoleBindInfo(long roleId)
    {
        // Asks for the bind info of roleId. The role id comes from the caller.
        GetRoleBindInfo cmd = new GetRoleBindInfo();
        cmd.roleid = roleId;
        _SendDlvProtocol(cmd);
    }
    
}
