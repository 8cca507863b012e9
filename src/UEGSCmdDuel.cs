/*
 * Turns duel commands from the game server into client state and UI. Each handler casts the
 * generic command to its own type, looks up the players by id, updates their DuelInfo, and shows a
 * notice, a dialog or a speech bubble. RegistGSCmdDuel maps eight GAMECMD codes to these handlers,
 * so none of them runs until it has been called. The host player's DuelInfo moves from prepare to
 * in-duel, and a cancel or a result resets it. When a handler needs a player name that is not
 * known yet, it asks the session for that player's brief info and returns HANDLE_RETURN instead of
 * HANDLE_BREAK.
 */
#region

using GNET;
using UnityEngine;

#endregion

public class UEGSCmdDuel
{
    #region GSCmd

    /// <summary>
    ///     收到决斗邀请
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GSCmd_DUEL_RECV_REQUEST(UEGSCmd gsCmd)
    {
        var cmd = gsCmd as UEGSS2CDuelRecvRequest;

        // The inviter's name goes into the invite text, so an empty name stops the invite here and
        // triggers a brief-info request instead.
        var name = UEGlobal.GetPlayerName(cmd.player_id);

        if (string.IsNullOrEmpty(name))
        {
            UEGlobal.GetSession()
                .RequestPlayerBriefInfo(cmd.player_id);
            return (int) UEGSCmdHandler.E_HANDLE_RESULT.HANDLE_RETURN;
        }

        // Without a message center the invite is dropped, yet the handler still returns
        // HANDLE_BREAK and nothing is sent to the server.
        var mcm = UEGlobal.GetMessageCenter();
        if (mcm != null)
        {
            var str = string.Format(UEGlobal.GetString("DUEL_REQUEST_MSG"), name);
            // InviteInfo is passed to AddMessage as the callback object; DuelInviteCallback later
            // reads Roleid back from it to address the reply.
            var info = new UEMessageCenterMan.InviteInfo();
            info.Roleid = cmd.player_id;
            info.Name = name;
            info.Desc = str;
            info.time = UETimeUtil.GetTime();
            info.InvType = UEMessageCenterMan.InviteType.DuelInvite;
            // Player Level & Career
            var pOtherPlayer = UEGlobal.GetPlayer(cmd.player_id);

            // Level and Profession are filled only when the inviter is a loaded player object;
            // otherwise they keep their defaults.
            if (null != pOtherPlayer)
            {
                info.Level = pOtherPlayer.Level;
                info.Profession = pOtherPlayer.Profession;
            }
            // The player's answer arrives later through DuelInviteCallback, not in this handler.
            mcm.AddMessage(str, UEMessageCenterMan.MessageType.Invite, DuelInviteCallback, info);
        }

        return (int) UEGSCmdHandler.E_HANDLE_RESULT.HANDLE_BREAK;
    }

    /// <summary>
    /// Called by the message center with the player's choice in b and the InviteInfo given to
    /// AddMessage; b is forwarded as accept or reject for the inviter's Roleid.
    /// </summary>
    public static void DuelInviteCallback(bool b, object obj)
    {
        // If obj is not an InviteInfo, the cast gives null and no reply is sent.
        var info = obj as UEMessageCenterMan.InviteInfo;
        if (info != null)
        {
            UEC2SCmd.CmdDuelReply(info.Roleid, b);
        }
    }

    /// <summary>
    ///     决斗被拒绝
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GSCmd_DUEL_REJECT_REQUEST(UEGSCmd gsCmd)
    {
        var cmd = gsCmd as UEGSS2CDuelRejectRequest;

        var name = UEGlobal.GetPlayerName(cmd.player_id);

        // The rejection notice needs the name, so an unknown name causes a brief-info request and
        // no notice.
        if (string.IsNullOrEmpty(name))
        {
            UEGlobal.GetSession()
                .RequestPlayerBriefInfo(cmd.player_id);

            return (int) UEGSCmdHandler.E_HANDLE_RESULT.HANDLE_RETURN;
        }

        var str = string.Format(UEGlobal.GetString("DUEL_REQUEST_REJECTED"), name);
        UEGlobal.ShowNotify(str, DlgTipMan.MessageType.ERROR, false);

        return (int) UEGSCmdHandler.E_HANDLE_RESULT.HANDLE_BREAK;
    }

    /// <summary>
    ///     决斗准备
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GSCmd_DUEL_PREPARE(UEGSCmd gsCmd)
    {
        // Only the host player's DuelInfo is set; the opponent is stored just as a target id.
        var cmd = gsCmd as UEGSS2CDuelPrepare;
        var player = UEGlobal.GetHostPlayer();
        if (null == player)
        {
            return (int) UEGSCmdHandler.E_HANDLE_RESULT.HANDLE_BREAK;
        }

        player.DuelInfo.DuelState = UEPlayer.DUEL_INFO.DUEL_STATE.STATE_PREPARE;
        player.DuelInfo.DuelTarget = cmd.player_id;
        // The server delay is scaled by 1000 into the countdown, so a delay of 5 gives DuelTimeCnt
        // 5000; DlgDuelPrepare is opened after the state is set.
        player.DuelInfo.DuelTimeCnt = (int) cmd.delay*1000;

        UEGlobal.GetUIMan()
            .OpenDialog<DlgDuelPrepare>(false);

        return (int) UEGSCmdHandler.E_HANDLE_RESULT.HANDLE_BREAK;
    }

    /// <summary>
    ///     决斗准备 被取消
    /// </summary>
    /// <param name="gsCmd"></param>
    /// <returns></returns>
    public static int On_GSCmd_DUEL_CANCEL(UEGSCmd gsCmd)
    {
        var cmd = gsCmd as UEGSS2CDuelCancel;
        // The player is looked up by the id in the command, so this can reset any loaded player's
        // duel info, not only the host's.
        var player = UEGlobal.GetPlayer(cmd.player_id);
        if (null == player)
        {
            return (int) UEGSCmdHandler.E_HANDLE_RESULT.HANDLE_BREAK;
        }

        player.DuelInfo.Reset();
        UEGlobal.ShowNotify(UEGlobal.GetString("DUEL_CANNCELED"), DlgTipMan.MessageType.ERROR, false);

        return (int) UEGSCmdHandler.E_HANDLE_RESULT.HANDLE_BREAK;
    }


    /// <summary>
    /// Puts the host into the in-duel state against cmd.player_id; the countdown is reset only when
    /// the special-id config exists.
    /// </summary>
    public static int On_GSCmd_DUEL_START(UEGSCmd gsCmd)
    {
        var cmd = gsCmd as UEGSS2CDuelStart;
        var player = UEGlobal.GetHostPlayer();
        if (null == player)
        {
            return (int) UEGSCmdHandler.E_HANDLE_RESULT.HANDLE_BREAK;
        }

        player.DuelInfo.DuelState = UEPlayer.DUEL_INFO.DUEL_STATE.STATE_IN_DUEL;
        player.DuelInfo.DuelTarget = cmd.player_id;

        var special_id = UEDataUtil.GetSpecialIDConfig();
        if (null != special_id)
        {
            // player_duel_max_time is scaled the same way as the prepare delay, so 120 becomes
            // 120000; without the config, DuelTimeCnt keeps the prepare countdown value.
            player.DuelInfo.DuelTimeCnt = special_id.player_duel_max_time*1000;
        }

        return (int) UEGSCmdHandler.E_HANDLE_RESULT.HANDLE_BREAK;
    }

    /// <summary>
    /// Marks another loaded player as dueling; unlike the host path, no target or timer is set.
    /// </summary>
    public static int On_GSCmd_ELSE_DUEL_START(UEGSCmd gsCmd)
    {
        var cmd = gsCmd as UEGSS2CElseDuelStart;
        var player = UEGlobal.GetPlayer(cmd.player_id);
        if (null == player)
        {
            return (int) UEGSCmdHandler.E_HANDLE_RESULT.HANDLE_BREAK;
        }

        player.DuelInfo.DuelState = UEPlayer.DUEL_INFO.DUEL_STATE.STATE_IN_DUEL;

        return (int) UEGSCmdHandler.E_HANDLE_RESULT.HANDLE_BREAK;
    }

    /// <summary>
    /// A result of 1 means player_id_1 won and player_id_2 lost; every other value is treated as a
    /// draw.
    /// </summary>
    public static int On_GSCmd_DUEL_RESULT(UEGSCmd gsCmd)
    {
        var cmd = gsCmd as UEGSS2CDuelResult;
        var player1 = UEGlobal.GetPlayer(cmd.player_id_1);
        if (null != player1)
        {
            player1.DuelInfo.Reset();
            if (1 == cmd.result)
            {
                var name_2 = UEGlobal.GetPlayerName(cmd.player_id_2);
                // Returning here skips the reset and speech bubble for player2 and also the result
                // dialog.
                if (string.IsNullOrEmpty(name_2))
                {
                    UEGlobal.GetSession()
                        .RequestPlayerBriefInfo(cmd.player_id_2);

                    return (int) UEGSCmdHandler.E_HANDLE_RESULT.HANDLE_RETURN;
                }
                player1.PopDuelSpeakInfo(UEPlayer.DUEL_SPEAK_TYPE.DUEL_WIN, name_2);
            }
            else
            {
                player1.PopDuelSpeakInfo(UEPlayer.DUEL_SPEAK_TYPE.DUEL_DRAW, string.Empty);
            }
        }

        // Runs even when player1 is not loaded, so a visible loser still gets reset.
        var player2 = UEGlobal.GetPlayer(cmd.player_id_2);
        if (null != player2)
        {
            player2.DuelInfo.Reset();
            if (1 == cmd.result)
            {
                player2.PopDuelSpeakInfo(UEPlayer.DUEL_SPEAK_TYPE.DUEL_LOSE, string.Empty);
            }
            else
            {
                player2.PopDuelSpeakInfo(UEPlayer.DUEL_SPEAK_TYPE.DUEL_DRAW, string.Empty);
            }
        }

        // The dialog is shown only when the host took part in the duel, whichever side it was on.
        var host_player = UEGlobal.GetHostPlayer();
        if (null == host_player)
        {
            return (int) UEGSCmdHandler.E_HANDLE_RESULT.HANDLE_BREAK;
        }

        if (host_player.CID == cmd.player_id_1 ||
            host_player.CID == cmd.player_id_2)
        {
            var dlg = UEGlobal.GetUIMan()
                .OpenDialog<DlgDuelResult>(false);

            if (null != dlg)
            {
                if (1 == cmd.result)
                {
                    // With result 1, the host wins only as player_id_1; as player_id_2 it is shown
                    // as a loss.
                    if (host_player.CID == cmd.player_id_1)
                    {
                        dlg.SetResult(DlgDuelResult.DUEL_RESULT.DUEL_WIN);
                    }
                    else
                    {
                        dlg.SetResult(DlgDuelResult.DUEL_RESULT.DUEL_LOSE);
                    }
                }
                else
                {
                    dlg.SetResult(DlgDuelResult.DUEL_RESULT.DUEL_DRAW);
                }
            }
        }

        return (int) UEGSCmdHandler.E_HANDLE_RESULT.HANDLE_BREAK;
    }

    /// <summary>
    /// Shows a speech bubble over player_id_1 naming player_id_2; the name of player_id_2 is
    /// required, while player_id_1 may be missing.
    /// </summary>
    public static int On_GSCmd_DUEL_BROADCAST_INFO(UEGSCmd gsCmd)
    {
        var cmd = gsCmd as UEGSS2CDuelBroadcastInfo;
        var mina = UEGlobal.GetPlayer(cmd.player_id_1);
        var minb = UEGlobal.GetPlayerName(cmd.player_id_2);

        // The name check comes before the switch, so even the reject, timeout and unknown types
        // trigger a brief-info request when the name is missing.
        if (string.IsNullOrEmpty(minb))
        {
            UEGlobal.GetSession().RequestPlayerBriefInfo(cmd.player_id_2);
            return (int) UEGSCmdHandler.E_HANDLE_RESULT.HANDLE_RETURN;
        }

        // The raw type value is cast to STATE; values outside the listed cases fall to default and
        // do nothing.
        switch ((UEGSS2CDuelBroadcastInfo.STATE) cmd.type)
        {
            case UEGSS2CDuelBroadcastInfo.STATE.REQUEST:
                {
                    if (null != mina)
                    {
                        mina.PopDuelSpeakInfo(UEPlayer.DUEL_SPEAK_TYPE.DUEL_REQUEST, minb);
                    }
                }
                break;

            case UEGSS2CDuelBroadcastInfo.STATE.REPLY_RECV:
                {
                    if (null != mina)
                    {
                        mina.PopDuelSpeakInfo(UEPlayer.DUEL_SPEAK_TYPE.DUEL_ACCEPT, minb);
                    }
                }
                break;

            // Reject and timeout replies are accepted but produce no visible effect.
            case UEGSS2CDuelBroadcastInfo.STATE.REPLY_REJECT:
                {

                }
                break;

            case UEGSS2CDuelBroadcastInfo.STATE.REPLY_TIMEOUT:
                {

                }
                break;

            default:
                break;
        }

        return (int) UEGSCmdHandler.E_HANDLE_RESULT.HANDLE_BREAK;
    }

    #endregion

    /// <summary>
    /// A null handler table is ignored and nothing is registered.
    /// </summary>
    public static void RegistGSCmdDuel(UEGSCmdHandler handler)
    {
        if (null == handler)
        {
            return;
        }

        // Each GAMECMD code is bound to one handler; GSC_DUEL_START_ELSE goes to the handler for a
        // duel between other players.
        handler.RegisterCmdHandler(
            (int) GAMECMD.GSC_DUEL_RECV_REQUEST,
            On_GSCmd_DUEL_RECV_REQUEST);

        handler.RegisterCmdHandler(
            (int) GAMECMD.GSC_DUEL_REJECT_REQUEST,
            On_GSCmd_DUEL_REJECT_REQUEST);

        handler.RegisterCmdHandler(
            (int) GAMECMD.GSC_DUEL_PREPARE,
            On_GSCmd_DUEL_PREPARE);

        handler.RegisterCmdHandler(
            (int) GAMECMD.GSC_DUEL_CANCEL,
            On_GSCmd_DUEL_CANCEL);

        handler.RegisterCmdHandler(
            (int) GAMECMD.GSC_DUEL_START,
            On_GSCmd_DUEL_START);

        handler.RegisterCmdHandler(
            (int) GAMECMD.GSC_DUEL_START_ELSE,
            On_GSCmd_ELSE_DUEL_START);

        handler.RegisterCmdHandler(
            (int) GAMECMD.GSC_DUEL_RESULT,
            On_GSCmd_DUEL_RESULT);

        handler.RegisterCmdHandler(
            (int) GAMECMD.GSC_DUEL_BROADCAST_INFO,
            On_GSCmd_DUEL_BROADCAST_INFO);
    }
}
