/*
 * Handles a group of unrelated server replies and notices for the client. Each static handler
 * casts the incoming GNET.Protocol to its concrete message type, checks a return code where there
 * is one, and pushes the payload into global managers reached through UEGlobal (session, config,
 * friend, chat, welfare, player cache) and into whichever dialogs the UI manager currently holds.
 * RegisterPrtclMisc binds the handlers to their protocol ids on a ProtocolHandler, so it must run
 * before these messages arrive. The class keeps no state of its own; every effect lands in global
 * objects, and each handler returns 0 whatever the outcome.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using GNET;
using Object = UnityEngine.Object;

/// <summary>
/// Static-only holder for the handlers; it has no fields. Most handlers are private and reachable
/// only through the registration below, but several are public static, so other code may also
/// invoke them with a protocol object.
/// </summary>
public class UEPrtclMisc
{

    //protocols
    static int On_Protocol_ErrorInfo(GNET.Protocol protocol)
    {
        // The whole protocol object is passed on unread; decoding and display of the error are
        // left to the session.
        UEGlobal.GetSession().OnPrtcErrorInfo(protocol);
        return 0;
    }

    static int On_Protocol_PlayerLogout(GNET.Protocol protocol)
    {
        // The as-cast gives null for any other protocol type, so logout is only triggered by a
        // genuine PlayerLogout; its integer result is cast straight to LOGOUT_TYPE, so server
        // codes must match that enum's numeric values.
        GNET.PlayerLogout logoutRes = protocol as GNET.PlayerLogout;
        if (logoutRes != null)
            UEGlobal.LogOut((UENetDef.LOGOUT_TYPE)logoutRes.result, false);
        return 0;
    }

    static int On_Protocol_PlayerBaseInfo_Re(GNET.Protocol pProtocol)
    {
        // Base info for the host player is ignored here, while info for other players is applied
        // to a live player object or, failing that, parked in the player info cache.
        GetPlayerBaseInfo_Re	pResp = pProtocol as GetPlayerBaseInfo_Re;

        GNET.Rpcdata.ElsePlayerBaseInfo pBaseInfo = pResp.player;

        // host player secret attributes
        if (pBaseInfo.id == UEGlobal.GetHostPlayerID())
        {
            return 0;
        }

        // else player
        UEElsePlayer	pPlayer = UEGlobal.GetElsePlayer(pBaseInfo.id, 0, false);
        // GetElsePlayer returns null when the player is not currently known to the client; in that
        // case the data is not lost but stored in the cache, provided the cache exists.
        if (null != pPlayer)
        {
            pPlayer.SetPlayerBaseInfo(pBaseInfo);
        }
        else
        {// cache player info
            if (null != UEGlobal.GetPlayerInfoCache())
                UEGlobal.GetPlayerInfoCache().CachePlayerInfo(pBaseInfo);
        }
        return 0;
	}

    static public int On_Protocol_PlayerBriefInfo_Re(GNET.Protocol protocol)
    {
        GetPlayerBriefInfo_Re pResp = protocol as GetPlayerBriefInfo_Re;

        // The retcode is cast to NET_ERROR; only ERR_SUCCESS caches the reply, passing the whole
        // response object rather than a nested player record, and any other code is shown through
        // NotifyNetError with nothing cached.
        NET_ERROR errInfo = (NET_ERROR)pResp.retcode;
        if (errInfo == NET_ERROR.ERR_SUCCESS)
        {
            if (null != UEGlobal.GetPlayerInfoCache())
                UEGlobal.GetPlayerInfoCache().CachePlayerInfo(pResp);
        }
        else
            UEGlobal.NotifyNetError(errInfo);
        return 0;
    }

    static public int On_Protocol_PlayerChangeLine_Re(GNET.Protocol protocol)
    {
        PlayerChangeLine_Re pResp = protocol as PlayerChangeLine_Re;
        UEHostPlayer pHost = UEGlobal.GetHostPlayer();
        // Success and failure take different paths: success moves the client to the new line and
        // repositions the host, while failure only clears the host's transporting flag.
        if (pResp.retcode == (int)NET_ERROR.ERR_SUCCESS)//if success, reset line id 
        {
            // The new line id and the CHANGE_LINE loading type are both recorded before
            // JumpToInstance is called for the reply's world id.
            UEGlobal.GetServerListMan().CurLineID = pResp.line_id;

            //base info
            UEGlobal.GetGame().LoadType = SyraTix.LOADING_TYPE.CHANGE_LINE;

            // The target position is built from the reply before the jump and applied to the host
            // afterwards, once the instance switch has been requested.
            Vector3 vecPos = new Vector3(pResp.world_pos.x, pResp.world_pos.y, pResp.world_pos.z);
            UEGlobal.GetGameRun().JumpToInstance(pResp.world_tid);
            if (UEPlayerUtil.IsDungeonInstanceId(pResp.world_tid) // 从幻境移动到换线, 必须刷新地图信息
                || UEPlayerUtil.IsSpecialMapNeedToClearPlatformInfoOnJumpTo(pResp.world_tid))
            {
                // Platform info is cleared when the target world id is a dungeon instance or one
                // of the special maps that demand it; other targets keep their platform info.
                UEGlobal.ClearAllPlatformInfo();
            }

            if (null != pHost)
            {
                pHost.ResetSanctuary();
                pHost.OnPlayerChangeLine_Re();
                // The host keeps its current facing; only position is replaced, and the reset
                // happens after the sanctuary reset and the change-line callback.
                pHost.OnResetHostPosDir(vecPos, pHost.GetDir(), true);
            }
        }
        else if (null != pHost)
        {
            // On failure the host is taken out of the transporting state so it does not stay
            // marked as moving between lines.
            pHost.SetTransporting(false);
        }
        return 0;
    }

    static public int On_Protocol_HostRename_Re(GNET.Protocol protocol)
    {
        RenameRole_Re pResp = protocol as RenameRole_Re;
        // Any failure code is shown as a localized error notice; on success nothing happens unless
        // the renamed role is the host player.
        if (pResp.retcode != (int)NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.ShowNotify(UEGlobal.GetNetErrorMsg((NET_ERROR)pResp.retcode), DlgTipMan.MessageType.ERROR, false);
        }
        else if (pResp.roleid == UEGlobal.GetHostPlayerID())
        {
            SyraTixRun  pGameRun = UEGlobal.GetGameRun();
            if (null != pGameRun)
            {
                // SelRoleInfo keeps the name in its marshalled form and counts renames, so each
                // successful rename adds one to rename_time.
                pGameRun.SelRoleInfo.name = pResp.new_name;
                pGameRun.SelRoleInfo.rename_time ++;
                // When a channel SDK is in use it is told about the change with INFO_CHANGE,
                // passing the unmarshalled new name, level and league id and two empty strings.
                if (UEGlobal.IsUseChannelSDK())
                {
                    SDKMan.GetInstance().LoginRoleInfo(
                        RoleInfoSendType.INFO_CHANGE,
                        pGameRun.SelRoleInfo.id,
                        UEDataUtil.UnmarshalString(pGameRun.SelRoleInfo.name),
                        pGameRun.SelRoleInfo.level,
                        pGameRun.SelRoleInfo.league_id,
                        string.Empty,
                        string.Empty);
                }
            }

            //reset player name
            UEHostPlayer hHostPlayer = UEGlobal.GetHostPlayer();
            if (null != hHostPlayer)
            {
                // The live host object holds the name as a decoded unicode string, unlike
                // SelRoleInfo, and its own rename counter is incremented separately.
                hHostPlayer.Name = pResp.new_name.getString(UEDataUtil.ENCODE_FMT_UNICODE);
                hHostPlayer.RenameTime++;

                GNET.Rpcdata.NetRoleInfo _roleinfo = UELogin.Get().GetRoleInfo(hHostPlayer.CID);
                // The role's local create-time notice is registered again under the new name, but
                // only when login data for this role id is available.
                if (_roleinfo != null)
                {
                    UELocalNotify.Get().AddRoleCreateTimeInfo(hHostPlayer.CID, hHostPlayer.Name, _roleinfo.create_time);
                }
            }

            //close dialogs
            DlgHostRename pDlg = UEGlobal.GetUIMan().GetDialog<DlgHostRename>();
            if (pDlg != null)
                pDlg.Close();

            //close change name dialog
            DlgChangeName pDlgChangeName = UEGlobal.GetUIMan().GetDialog<DlgChangeName>();
            if (pDlgChangeName != null)
                pDlgChangeName.Close();
        }
        return 0;
    }

    static public int On_Protocol_GetGameConfig_Re(GNET.Protocol protocol)
    {
        GetGameConfig_Re pResp = protocol as GetGameConfig_Re;
        // A non-null, non-empty config payload is unmarshalled; a null or empty payload falls to
        // the else branch.
        if (pResp.game_config != null && pResp.game_config.size() > 0)
        {
            try
            {
               UEGlobal.GetConfig().UnMarshalGameConfig(pResp.game_config);
               
               // The notice page dialog is considered only under the south-east mobile district
               // setting, and opens only when the SDK has at least one notice page, the always-pop
               // rule holds, the server is not central and the host is not in the chaos maze map;
               // otherwise a log line is written.
               if (UEDistrictConf.IsSouthEastMobileControl())
               {
                   if (SDKMan.GetInstance().NoticePage != null && SDKMan.GetInstance().NoticePage.Count > 0
                       && UEPageNoticeUtil.IsAlwaysPopPageNotice() && !UEGlobal.IsServerCentral() && !UEPlayerUtil.IsHostInChaosMazeMap())
                   {
                       UEGlobal.GetUIMan().OpenDialog<DlgLineNoticePage>();
                   }
                   else
                   {
                       BelraVex.UELogMan.LogMsg("cant show DlgLineNoticePage is the same day!", BelraVex.LoggerFile.LF_DEFAULT);
                   }
               }

            }
            catch (Exception)
            {
                // Any exception during unmarshalling or the notice check restores default game
                // configs and sets the default state to false, so a malformed payload leaves the
                // client on defaults.
                BelraVex.UELogMan.LogError("Game Setting UnMarshall Error!", BelraVex.LoggerFile.LF_DEFAULT);
                UEGlobal.GetConfig().DefaultGameConfigs();
                UEGlobal.GetConfig().SetDefaultState(false);
            }
        }
        else
        {
            // Both a null and an empty payload mark the world event record data as ready; for
            // example, a payload of size 0 also sets the default state to false, while a null
            // payload leaves that state unchanged.
            UEWorldEvent.EventRecord.DataReady = true;
            if (pResp.game_config != null && pResp.game_config.size() == 0)
                UEGlobal.GetConfig().SetDefaultState(false);
        }
        return 0;
    }

    static public int On_PROTOCOL_GETENEMYLIST_RE(GNET.Protocol protocol)
    {
        GetEnemyList_Re pBack = protocol as GetEnemyList_Re;
        // Only a successful reply is used; a failed one is silently ignored without any notice.
        if (pBack != null && pBack.retcode == (int)NET_ERROR.ERR_SUCCESS)
        {
            DlgMap dlg = UEGlobal.GetUIMan().GetDialog<DlgMap>();
            // The map dialog is refreshed only when it exists and is shown, while the chat dialogs
            // below are updated whenever they exist.
            if (null != dlg && dlg.IsShow())
            {
                dlg.RefreshEnemy(pBack.value);
            }

            UEFriendMan pFriendMan = UEGlobal.GetFriendMan();
            if (null != pFriendMan)
            {
                // The friend manager's enemy list is replaced before the friend and foe chat views
                // are updated.
                pFriendMan.ResetEnemyList(pBack.value);
            }

            DlgChatFriend dlgFriend = UEGlobal.GetUIMan().GetDialog<DlgChatFriend>();
            if (null != dlgFriend)
                dlgFriend.UpdateView();

            DlgChatFoe dlgFoe = UEGlobal.GetUIMan().GetDialog<DlgChatFoe>();
            if (null != dlgFoe)
                dlgFoe.UpdateView();
        }

        return 0;
    }

    static int On_Protocol_QueryNewNotify_Re(GNET.Protocol protocol)
    {
        QueryNewNotify_Re	pCtrl = protocol as GNET.QueryNewNotify_Re;
        // Only the FRIEND_CHAT_MSG bit of the flag is tested; a reply with any other bits set and
        // that one clear changes nothing.
        if (pCtrl != null && (pCtrl.flag & NEW_NOTIFY_FLAG.FRIEND_CHAT_MSG) > 0)
        {
            UEChatMan pChatMan = UEGlobal.GetChatMan();
            if (null != pChatMan)
            {
                // This handler only ever sets the flag to true; clearing it is left to other code.
                pChatMan.HaveNewMsg = true;
            }
        }

        return 0;
    }

    static int On_Protocol_QueryPVPTopSpec_Re(GNET.Protocol protocol)
    {
        GetPvpTopSpec_Re pRe = protocol as GetPvpTopSpec_Re;
        if (pRe != null)
        {
            // The whole reply is handed to the offline arena dialog, and only if that dialog
            // already exists.
            DlgArenaOffLine dlg = UEGlobal.GetUIMan().GetDialog<DlgArenaOffLine>();
            if (dlg != null)
                dlg.RefreshChallengePlayers(pRe);
        }

        return 0;
    }

    static int On_Protocol_PVP_COMBAT_LOG_RE(GNET.Protocol protocol)
    {
        GNET.GetPvpladderRecord_Re pRe = protocol as GNET.GetPvpladderRecord_Re;
        if (pRe != null)
        {
            // As with the arena list, the combat log reaches the dialog only when it exists;
            // otherwise the reply is dropped.
            DlgArenaCombatLog dlg = UEGlobal.GetUIMan().GetDialog<DlgArenaCombatLog>();
            if (dlg != null)
                dlg.RefreshUI(pRe);
        }

        return 0;
    }
    static int On_Protocol_RANKLIST_CONTENT_RE(GNET.Protocol protocol)
    {
        // The tid picks which ranking dialog receives the reply; a tid matching no branch is
        // ignored, and every branch delivers only when its dialog already exists.
        GNET.GetIntimeTop_Re pRe = protocol as GNET.GetIntimeTop_Re;
        if (pRe != null)
        {
            // This check stands alone, so an athletics-top reply goes to the arena rankings dialog
            // here and then also, through the chain that follows, to DlgRankPlayerArena.
            if (pRe.tid == (int)GNET.RANK_LIST_ID.RANKLIST_ATHLETICSTOP)
            {
                DlgArenaRankings dlg = UEGlobal.GetUIMan().GetDialog<DlgArenaRankings>();
                if (dlg != null)
                    dlg.HandleRankingData(pRe);
            }
            if (pRe.tid == (int)GNET.RANK_LIST_ID.RANKLIST_ATHLETICSTOP)
            {
                DlgRankPlayerArena dlg = UEGlobal.GetUIMan().GetDialog<DlgRankPlayerArena>();
                if (dlg != null)
                    dlg.HandleRankingData(pRe);
            }
            else if (pRe.tid == (int)GNET.RANK_LIST_ID.RANKLIST_PLAYERFIGHTPOINTTOP ||
                     pRe.tid == (int)GNET.RANK_LIST_ID.RANKLIST_PLAYERFIGHTPOINTTOP_WARRIOR ||
                     pRe.tid == (int)GNET.RANK_LIST_ID.RANKLIST_PLAYERFIGHTPOINTTOP_MAGE)
            {
                DlgRankPlayerFightPoint dlg = UEGlobal.GetUIMan().GetDialog<DlgRankPlayerFightPoint>();
                if (dlg != null)
                    dlg.HandleRankingData(pRe);
            }
            else if (pRe.tid == (int)GNET.RANK_LIST_ID.RANKLIST_MOUNTFIGHTPOINTTOP)
            {
                DlgRankMountFightPoint dlg = UEGlobal.GetUIMan().GetDialog<DlgRankMountFightPoint>();
                if (dlg != null)
                    dlg.HandleRankingData(pRe);
            }
            else if (pRe.tid == (int)GNET.RANK_LIST_ID.RANKLIST_WINGFIGHTPOINTTOP)
            {
                DlgRankWingFightPoint dlg = UEGlobal.GetUIMan().GetDialog<DlgRankWingFightPoint>();
                if (dlg != null)
                    dlg.HandleRankingData(pRe);
            }
            else if (pRe.tid == (int)GNET.RANK_LIST_ID.RANKLIST_FOLLOWFIGHTPOINTTOP)
            {
                DlgRankServentFightPoint dlg = UEGlobal.GetUIMan().GetDialog<DlgRankServentFightPoint>();
                if (dlg != null)
                    dlg.HandleRankingData(pRe);
            }
            else if (pRe.tid == (int)GNET.RANK_LIST_ID.RANKLIST_LEAGUELEVELTOP)
            {
                DlgRankLeague dlg = UEGlobal.GetUIMan().GetDialog<DlgRankLeague>();
                if (dlg != null)
                    dlg.HandleRankingData(pRe);
            }
            else if (pRe.tid == (int)GNET.RANK_LIST_ID.RANKLIST_BADMENTOP)
            {
                DlgRankBadmen dlg = UEGlobal.GetUIMan().GetDialog<DlgRankBadmen>();
                if (dlg != null)
                    dlg.HandleRankingData(pRe);
            }
            else if (pRe.tid == (int)GNET.RANK_LIST_ID.RANKLIST_FLOWERTOP)
            {
                DlgRankFlower dlg = UEGlobal.GetUIMan().GetDialog<DlgRankFlower>();
                if (dlg != null)
                    dlg.HandleRankingData(pRe);
            }
            else if (pRe.tid == (int)GNET.RANK_LIST_ID.RANKLIST_OCCUPATIONTOP ||
                     pRe.tid == (int)GNET.RANK_LIST_ID.RANKLIST_OCCUPATIONTOP_WARRIOR ||
                     pRe.tid == (int)GNET.RANK_LIST_ID.RANKLIST_OCCUPATIONTOP_MAGE ||
                     pRe.tid == (int)GNET.RANK_LIST_ID.RANKLIST_OCCUPATIONTOP_MAGE_FILSH ||
                     pRe.tid == (int)GNET.RANK_LIST_ID.RANKLIST_OCCUPATION_HORCRUX_LEVEL ||
                     pRe.tid == (int)GNET.RANK_LIST_ID.RANKLIST_OCCUPATIONTOP_PRIEST)
            {
                DlgRankOccupationLevel dlg = UEGlobal.GetUIMan().GetDialog<DlgRankOccupationLevel>();
                if (dlg != null)
                    dlg.HandleRankingData(pRe);
            }
            else if (pRe.tid == (int)GNET.RANK_LIST_ID.RANKLIST_PLAYERLEVELTOP)
            {
                DlgRankPlayerlevel dlg = UEGlobal.GetUIMan().GetDialog<DlgRankPlayerlevel>();
                if (dlg != null)
                    dlg.HandleRankingData(pRe);
            }
            else if (pRe.tid == (int)GNET.RANK_LIST_ID.RANKLIST_PK3V3)
            {
                DlgRank3V3 dlg = UEGlobal.GetUIMan().GetDialog<DlgRank3V3>();
                if (dlg != null)
                    dlg.HandleRankingData(pRe);
            }
            else if (pRe.tid == (int)GNET.RANK_LIST_ID.RANKLIST_FLOWER || pRe.tid == (int)GNET.RANK_LIST_ID.RANKLIST_FLOWER_WML)
            {
                // The flower lists also update the chat manager's top-rank data, whether or not
                // the rank dialog is open.
                DlgRankFlower dlg = UEGlobal.GetUIMan().GetDialog<DlgRankFlower>();
                if (dlg != null)
                    dlg.HandleRankingData(pRe);

                UEChatMan.SetTopRankData(pRe);
            }
            else if (pRe.tid == (int)RANK_LIST_ID.RANKLIST_ACHIEVEMENT)
            {
                DlgRankAchievement dlg = UEGlobal.GetUIMan().GetDialog<DlgRankAchievement>();
                if (dlg != null)
                    dlg.HandleRankingData(pRe);
            }
            else if (pRe.tid == (int)RANK_LIST_ID.RANKLIST_PRESTIGE)
            {
                DlgRankPretige dlg = UEGlobal.GetUIMan().GetDialog<DlgRankPretige>();
                if (dlg != null)
                    dlg.HandleRankingData(pRe);
            }
            else if (pRe.tid == (int)RANK_LIST_ID.RANKLIST_CAMP ||
                     pRe.tid == (int)RANK_LIST_ID.RANKLIST_CAMPGUILD)
            {
                DlgRankCampLeague dlg = UEGlobal.GetUIMan().GetDialog<DlgRankCampLeague>();
                if (dlg != null)
                    dlg.HandleRankingData(pRe);
            }
            else if (pRe.tid == (int)RANK_LIST_ID.RANKLIST_CAMP_STRONGHOLD)
            {
                DlgRankHomePoint dlg = UEGlobal.GetUIMan().GetDialog<DlgRankHomePoint>();
                if (dlg != null)
                    dlg.HandleRankingData(pRe);
            }
            else if (pRe.tid == (int)RANK_LIST_ID.RANKLIST_CAMPSCORE)
            {
                DlgRankCampPersonal dlg = UEGlobal.GetUIMan().GetDialog<DlgRankCampPersonal>();
                if (dlg != null)
                    dlg.HandleRankingData(pRe);
            }
            else if (pRe.tid >= (int)RANK_LIST_ID.RANKLIST_CHAOSFORCE_FAIRY && pRe.tid <= (int)RANK_LIST_ID.RANKLIST_CHAOSFORCE_CHENGTAI)
            {
                DlgRankHundredTower dlg = UEGlobal.GetUIMan().GetDialog<DlgRankHundredTower>();
                if (dlg != null)
                    dlg.HandleRankingData(pRe);
            }
            else if (pRe.tid == (int)RANK_LIST_ID.RANKLIST_HORCRUXFIGHTPOINTTOP)
            {
                DlgRankHorcruxFightPoint dlg = UEGlobal.GetUIMan().GetDialog<DlgRankHorcruxFightPoint>();
                if (dlg != null)
                    dlg.HandleRankingData(pRe);

            }
            else if (pRe.tid == (int)RANK_LIST_ID.RANKLIST_MILITARY_TITLE_FIGHTPOINTTOP)
            {
                DlgRankMilitaryTitleFightPoint dlg = UEGlobal.GetUIMan().GetDialog<DlgRankMilitaryTitleFightPoint>();
                if (dlg != null)
                    dlg.HandleRankingData(pRe);

            }
        }

        return 0;
    }

    static int On_Protocol_PING_CONTENT(GNET.Protocol protocol)
    {
        return 0;
    }


    static int On_Protocol_FunctionSwitchNotify(GNET.Protocol protocol)
    {
        FunctionSwitchNotify resp = protocol as FunctionSwitchNotify;
        // The server's mask replaces the previous one entirely after a cast to ulong; no bits are
        // merged with the old value.
        UEFunctionSwtich.Get().FuncMask = (ulong)resp.func_mask;
        return 0;
    }

    static int On_Protocol_AnnounceForbidInfo(GNET.Protocol pProtocol)
    {
        // A direct cast is used, so any protocol of another type throws here instead of being
        // skipped.
        AnnounceForbidInfo  pAnnounce = (AnnounceForbidInfo)pProtocol;
        GNET.Rpcdata.RoleForbid  pForbid = pAnnounce.forbid;

        // db will send this
        if ((int)Forbid.FORBID_TYPE.FBD_FORBID_CHANGE_TEAM == pForbid.type)
        {
            return 0;
        }

        string	sType, sReason, sRest, sMsg;
        sType = string.Empty;

        // Only login, talk, trade and sell bans get a label; any other type leaves sType empty, so
        // the message begins with a bare comma.
        switch ((Forbid.FORBID_TYPE)pForbid.type)
        {
            case Forbid.FORBID_TYPE.FBD_FORBID_LOGIN:
                sType = UEGlobal.GetString("FORBID_LOGIN");
                break;

            case Forbid.FORBID_TYPE.FBD_FORBID_TALK:
                sType = UEGlobal.GetString("FORBID_TALK");
                break;

            case Forbid.FORBID_TYPE.FBD_FORBID_TRADE:
                sType = UEGlobal.GetString("FORBID_TRADE");
                break;

            case Forbid.FORBID_TYPE.FBD_FORBID_SELL:
                sType = UEGlobal.GetString("FORBID_SELL");
                break;
        }

        sType += ",";

        // A reason is added only when the server sent a non-empty one, formatted into the
        // localized template with a trailing comma.
        if (0 != pForbid.reason.size())
        {
            sReason = UEDataUtil.UnmarshalString(pForbid.reason);
            sReason = string.Format(UEGlobal.GetString("FORBID_REASON"), sReason) + ",";
        }
        else
        {
            sReason = string.Empty;
        }

        int	iServTime = UEGlobal.GetGame().GetServGMTTime();
        // Remaining time is the ban length minus the time already elapsed since the ban was
        // created, measured against the server clock.
        int	iDeltaTime = pForbid.time - (iServTime - pForbid.create_time);

        // The remaining value is divided by 60 and rounded up: with time 600, create_time 1000 and
        // server time 1130, elapsed is 130, remaining 470, and (470 + 59) / 60 gives 8.
        sRest = string.Format(UEGlobal.GetString("FORBID_TIME"), (iDeltaTime + 59) / 60);

        // The message reads type, then reason, then remaining time, each part ending with the
        // separator its own step appended.
        sMsg = sType + sReason + sRest;

        //disconnect
        UESession	pSession = UEGlobal.GetSession();
        // The session is closed before the box is shown, so the player sees the notice while
        // already disconnected.
        if (null != pSession)
            pSession.Close();

        //show notify
        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, sMsg, string.Empty, delegate(DlgMsgBox.MB_BUTTON whichBtn, object info1, object info2, object info3)
        {
            if (null != pSession)
            {
                // The OK callback uses the session captured above to go back to the login screen;
                // without a session the box just closes.
                pSession.DoBackToLogin();
            }
        }, null,null,null,  false, true,false);

        return 0;
    }

    static int On_Protocol_ChargeAwardNotify(Protocol protocol)
    {
        ChargeAwardNotify pNotify = (ChargeAwardNotify)protocol;
        if (pNotify != null && pNotify.award != null)
        {
            // The array is sized to the award count so each server award lands at the same index
            // it had in the notice.
            UEWelfareActivity.ServerDataInfo[] pReceiveInfo = new UEWelfareActivity.ServerDataInfo[pNotify.award.Count];
            for (int i = 0; i < pNotify.award.Count; i++)
            {
                GNET.Rpcdata.ChargeAwardInfo pInfo = pNotify.award[i] as GNET.Rpcdata.ChargeAwardInfo;
                if (pInfo != null)
                {
                    pReceiveInfo[i] = new UEWelfareActivity.ServerDataInfo();
                    pReceiveInfo[i].tid = (uint)pInfo.tid;
                    // Award qualification is always set to 1 here, while every other field is
                    // copied from the server record.
                    pReceiveInfo[i].award_qualification = 1;
                    pReceiveInfo[i].award_value = pInfo.award_value;
                    pReceiveInfo[i].award_idx = pInfo.award_idx;
                    pReceiveInfo[i].award_mask = pInfo.award_mask;
                    pReceiveInfo[i].last_award_time = pInfo.last_award_time;
                    pReceiveInfo[i].award_cur_finish_state = pInfo.award_cur_finish_state;
                }
            }

            // The welfare manager is handed the filled array once.
            if (null != UEGlobal.GetWelfareMan())
                UEGlobal.GetWelfareMan().OnReceiveServerData(true, pReceiveInfo, false);
        }
        return 0;
    }

    static int On_Protocol_SendFlowers_Re(Protocol protocol)
    {
        SendFlowers_Re pRe = (SendFlowers_Re)protocol;

        // The retcode is checked first, and any failure code is shown and ends the handler before
        // any dialog is touched.
        NET_ERROR err = (NET_ERROR)pRe.retcode;

        if (err != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(err);
            return 0;
        }

        string strHostName = UEDataUtil.UnmarshalString(pRe.name);
        int iCost = pRe.send_flowers;
        // On success the give dialog plays its success tween only if it exists.
        DlgFlowerGive dlg  = UEGlobal.GetUIMan().GetDialog<DlgFlowerGive>();
        if (dlg != null)
        {
            dlg.PlaySuccessTween();
        }

        // The tip dialog is opened rather than looked up, so the money and flower tips appear even
        // if it was closed; the tip text carries the decoded name and the flower count.
        DlgTipMan dlgTip = UEGlobal.GetUIMan().OpenDialog<DlgTipMan>(false);
        if (null != dlgTip)
        {
            dlgTip.ShowMoneyTip(pRe.money);
            dlgTip.ShowFlowerTip(string.Format(UEGlobal.GetString("SEND_FLOWER_SUCCESS"), strHostName, iCost));
        }

        DlgRankFlower dlgRank = UEGlobal.GetUIMan().GetDialog<DlgRankFlower>();
        if (dlgRank != null)
        {
            // An open flower ranking dialog asks for its current page again after a successful
            // send.
            dlgRank.RequestCurPageData();
        }
        return 0;
    }

    static int On_Protocol_GetSpreadInfo_Re(Protocol protocol)
    {
        GetSpreadInfo_Re pResp = (GetSpreadInfo_Re)protocol;

        NET_ERROR err = (NET_ERROR)pResp.retcode;

        // A failed reply is reported and stops the handler, leaving the stored spread info and
        // both dialogs as they were.
        if (err != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(err);
            return 0;
        }

        UeHostSpread spread = UEGlobal.GetSpreadInfo();

        if (null != spread)
        {
            // Spread data is updated before the dialogs refresh, so both dialogs redraw from the
            // new info and online member list.
            spread.UpdateInfo(pResp.info, pResp.online_members);
        }

        DlgGeneralizeBind dlg = UEGlobal.GetUIMan().GetDialog<DlgGeneralizeBind>();

        // Each dialog is tested through its implicit bool conversion rather than a null
        // comparison, and refreshes only when that test passes.
        if (dlg)
        {
            dlg.UpdateUI();
        }

        DlgGeneralize followers = UEGlobal.GetUIMan().GetDialog<DlgGeneralize>();
        if (followers)
        {
            followers.UpdateUI();
        }

        return 0;
    }

    static int On_Protocol_GetLineShopOrderID_Re(Protocol protocol)
    {

        BelraVex.UELogMan.LogError("On_Protocol_GetLineShopOrderID_Re!!", BelraVex.LoggerFile.LF_DEFAULT);
        
        GetLineShopOrderID_Re pResp = (GetLineShopOrderID_Re)protocol;

        // A failure code is logged and shown to the player, and no purchase is started.
        NET_ERROR err = (NET_ERROR)pResp.retcode;

        if (err != NET_ERROR.ERR_SUCCESS)
        {
            BelraVex.UELogMan.LogError("On_Protocol_GetLineShopOrderID_Re! error: " + err, BelraVex.LoggerFile.LF_DEFAULT);
            UEGlobal.NotifyNetError(err);
            return 0;
        }

        if (null != SDKMan.GetInstance())
        {
            BelraVex.UELogMan.LogError("On_Protocol_GetLineShopOrderID_Re! SDKMan.GetInstance().DoPurchase: " + err + " goodsid: " + UEDataUtil.UnmarshalString(pResp.goods_id) + " shopid: " + UEDataUtil.UnmarshalStringByUTF8(pResp.order_id) , BelraVex.LoggerFile.LF_DEFAULT);
            // The goods id is decoded with the default string decoder while the order id is
            // decoded as UTF-8; the purchase is started with those two strings.
            SDKMan.GetInstance().DoPurchase(UEDataUtil.UnmarshalString(pResp.goods_id), UEDataUtil.UnmarshalStringByUTF8(pResp.order_id));
        }
        else
        {
            // Without an SDK instance the order id is only logged and no purchase happens.
            BelraVex.UELogMan.LogError("On_Protocol_GetLineShopOrderID_Re! SDKMan.GetInstance() == null: " + err, BelraVex.LoggerFile.LF_DEFAULT);
        }
        return 0;
    }
    static int On_Protocol_GetRandomRolename_Re(Protocol protocol)
    {
        GetRandomRoleName_Re pResp = protocol as GetRandomRoleName_Re;

        SyraTix pGame = UEGlobal.GetGame();
        // With no game object the reply is dropped; otherwise the cached name queue ends up
        // holding exactly this reply's names.
        if (pGame != null)
        {
            //如果已经缓存了，则干掉重新获取的
            if (pGame.CacheRoleName != null)
            {
                pGame.CacheRoleName.Clear();
            }
            if (pGame.CacheRoleName == null)
            {
                // The queue is created on first use; after the clear above an existing queue is
                // reused empty.
                pGame.CacheRoleName = new Queue<string>();
            }
            {
                GNET.Rpcdata.RandomRoleName	pRoleName;
                int	i;
                for (i = 0; i < pResp.names.Count; i++)
                {
                    pRoleName = (GNET.Rpcdata.RandomRoleName)pResp.names[i];

                    //缓存数据
                    pGame.CacheRoleName.Enqueue(pRoleName.name.getString(UEDataUtil.ENCODE_FMT_UNICODE));
                }
            }
        }
           return 0;
    }



    public static void RegisterPrtclMisc(GNET.ProtocolHandler handler)
    {
        // A null handler is ignored, so no protocol is registered.
        if (null == handler)
            return;

        // Each line binds one protocol id to one handler wrapped in a HandlerStub; a handler above
        // is only reached for a protocol id listed here.
        handler.RegisterHandler((int)Protocols.PROTOCOL_ERRINFO,			        new HandlerStub(On_Protocol_ErrorInfo, 3));
        handler.RegisterHandler((int)Protocols.PROTOCOL_PLAYERLOGOUT,			    new HandlerStub(On_Protocol_PlayerLogout, 2));
        handler.RegisterHandler((int)Protocols.PROTOCOL_PLAYERBASEINFOREP,		    new HandlerStub(On_Protocol_PlayerBaseInfo_Re, 2));
        handler.RegisterHandler((int)Protocols.PROTOCOL_PLAYERBRIEFINFO_RE,			new HandlerStub(On_Protocol_PlayerBriefInfo_Re, 2));
        handler.RegisterHandler((int)Protocols.PROTOCOL_PLAYERCHANGELINERE,         new HandlerStub(On_Protocol_PlayerChangeLine_Re, 2));
        handler.RegisterHandler((int)Protocols.PROTOCOL_RENAMEROLE_RE,              new HandlerStub(On_Protocol_HostRename_Re, 2));
        handler.RegisterHandler((int)Protocols.PROTOCOL_GETGAMECONFIGREP,           new HandlerStub(On_Protocol_GetGameConfig_Re, 2));
        handler.RegisterHandler((int)Protocols.PROTOCOL_GETENEMYLIST_RE,            new HandlerStub(On_PROTOCOL_GETENEMYLIST_RE, 2));
        handler.RegisterHandler((int)Protocols.PROTOCOL_QUERYNEWNOTIFY_RE,          new HandlerStub(On_Protocol_QueryNewNotify_Re, 2));
        handler.RegisterHandler((int)Protocols.PROTOCOL_QUERYPVPTOPSPEC_RE,         new HandlerStub(On_Protocol_QueryPVPTopSpec_Re, 2));
        handler.RegisterHandler((int)Protocols.PROTOCOL_PVP_COMBAT_LOG_RE,          new HandlerStub(On_Protocol_PVP_COMBAT_LOG_RE, 2));
        handler.RegisterHandler((int)Protocols.PROTOCOL_RANKLIST_CONTENT_RE,        new HandlerStub(On_Protocol_RANKLIST_CONTENT_RE, 2));
        handler.RegisterHandler((int)Protocols.PROTOCOL_FUNCTIONSWITCHNOTIFY,       new HandlerStub(On_Protocol_FunctionSwitchNotify, 3));
        handler.RegisterHandler((int)Protocols.PROTOCOL_ANNOUNCEFORBIDINFO,         new HandlerStub(On_Protocol_AnnounceForbidInfo, 3));
        handler.RegisterHandler((int)Protocols.PROTOCOL_CHARGEAWARDNOTIFY,          new HandlerStub(On_Protocol_ChargeAwardNotify, 2));
        handler.RegisterHandler((int)Protocols.PROTOCOL_SENDFLOWERS_RE, new HandlerStub(On_Protocol_SendFlowers_Re, 2));
        handler.RegisterHandler((int)Protocols.PROTOCOL_GETSPREADINFO_RE, new HandlerStub(On_Protocol_GetSpreadInfo_Re, 2));
        handler.RegisterHandler((int)Protocols.PROTOCOL_GETLINESHOPORDERID_RE, new HandlerStub(On_Protocol_GetLineShopOrderID_Re, 2));
        handler.RegisterHandler((int)Protocols.PROTOCOL_GETRANDOMROLENAME_RE, new HandlerStub(On_Protocol_GetRandomRolename_Re, 2));
    }

}
