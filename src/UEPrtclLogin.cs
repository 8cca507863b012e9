/*
 * Runs the client side of login, from the server's first challenge to entering the world, and also
 * handles role create, delete, undo-delete, line list and queue replies. A Challenge either starts
 * key establishment or checks versions and sends credentials. KeyExchange echoes key material
 * back. OnlineAnnounce records the account and then asks for the role list or, when reconnecting,
 * selects the remembered role. RoleList_Re arrives as a chain of replies, each carrying one role
 * and a handle that the client sends back until the handle is -1. The handlers share state through
 * the UEGlobal session, game and server list manager and the UELogin singleton, and they end the
 * login wait on failure so the UI is not left blocked.
 */
using System.Linq;
using BelraVex;
using UnityEngine;
using GNET;



public class UEPrtclLogin
{
    #region method

    private static PrtclHandler OnPrtclChallenge = new PrtclHandler(On_Protocol_Challenge);
    private static PrtclHandler OnPrtclKeyExchange = new PrtclHandler(On_Protocol_KeyExchange);
    private static PrtclHandler OnPrtclOlineAnounce = new PrtclHandler(On_Protocol_OnlineAnnounce);
    private static PrtclHandler OnPrtclRoleListRe = new PrtclHandler(On_Protocol_RoleList_Re);
    private static PrtclHandler OnPrtclCreateRoleRe = new PrtclHandler(On_Protocol_CreateRole_Re);
    private static PrtclHandler OnPrtclDeleteRoleRe = new PrtclHandler(On_Protocol_DeleteRole_Re);
    private static PrtclHandler OnPrtclSelectRoleRe = new PrtclHandler(On_Protocol_SelectRole_Re);
    private static PrtclHandler OnPrtclEnterReturnServerRe = new PrtclHandler(On_Protocol_EnterReturnServerRe);
    private static PrtclHandler OnPrtclLineList = new PrtclHandler(On_Protocol_LineList);
    private static PrtclHandler OnPrtclUndoDeleteRoleRe = new PrtclHandler(On_Protocol_UndoDeleteRole_Re);
    /// <summary>
    /// 排队数量信息
    /// </summary>
    private static PrtclHandler OnPrtclQueueInfo = new PrtclHandler(On_Protocol_QueueInfo);

    /// <summary>
    /// The branch depends on game.OnlineType. For any mode other than OFFLINE, the handler marks
    /// the net manager as being in key exchange and calls Key_Establish. For OFFLINE, it sets the
    /// server time, checks the client version, applies the function mask and answers with
    /// credentials.
    /// </summary>
    private static int On_Protocol_Challenge(GNET.Protocol protocol)
    {
        UELogMan.LogMsg("NET - protocol challenge", LoggerFile.LF_DEFAULT);

        UESession session = UEGlobal.GetSession();
        SyraTix game = UEGlobal.GetGame();
        // A missing game or session ends the login wait and returns NETERR_FAIL, unlike the later
        // early exits, which return NETERR_OK.
        if (game == null || session == null)
        {
            UELogin.Get().EndLoginWait();
            return (int)NET_ERROR.NETERR_FAIL;
        }
        UELogMan.LogMsg("NET - protocol challenge,game.OnlineType =" + game.OnlineType, LoggerFile.LF_DEFAULT);
        if (game.OnlineType != SyraTix.OnlineMode.OFFLINE)
        {
            session.DoOvertimeCheck(false, 0, 0);
            session.NetManager.SetInKeyExchange();

            UEC2SDlv.Key_Establish();
        }
        else
        {
            if (!UEGlobal.IsUseChannelSDK())
            {
                // Only applies when no channel SDK is in use. An empty account name or password
                // closes the session and ends the wait without sending any reply.
                if (session.AccountName.size() == 0 || session.Password.size() == 0)
                {
                    session.Close();
                    UELogin.Get().EndLoginWait();

                    return (int)NET_ERROR.NETERR_OK;
                }
            }

            session.DoOvertimeCheck(false, 0, 0);

            // issue a response protocol
            Challenge p = (Challenge)protocol;

            // set server time
            game.SetServerTime(p.server_time, p.timezone_bias);

            // securing our client version and server version
            if (!UEPlatform.Platform.IgnoreVersionCheck && ((long)UEVersion.GameClientVersion < p.version))
            {
                // Login is rejected only when the client version is strictly lower than the
                // server's. For example, client 100 against server 101 fails, while 101 against
                // 100 passes. The check is skipped when the platform sets IgnoreVersionCheck. The
                // session is closed before the box appears, and pressing OK logs back to the login
                // screen.
                string msg = string.Format("CodeVersionError: client-{0}, server-:{1}", UEVersion.GameClientVersion, p.version);
                UELogMan.LogError(msg, LoggerFile.LF_DEFAULT);

                session.Close();
                UELogin.Get().EndLoginWait();
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, UEGlobal.GetString("CLIENT_VERSION_OLD"), string.Empty, (DlgMsgBox.MB_BUTTON whickBtn, object param1, object param2, object param3) =>
                {
                    if (whickBtn == DlgMsgBox.MB_BUTTON.OK)
                    {
                        UEMainFrame.Get().LogoutGame(UEMainFrame.LOGOUT_TYPE.BACKLOGIN);
                    }
                });

                return (int)NET_ERROR.NETERR_OK;
            }

            // resource version checking
            DataMan dataMan = UEGlobal.GetDataMan();
            UETaskMan taskMan = UEGlobal.GetTaskMan();
            // The data and task versions are only logged side by side; a mismatch does not stop
            // the login.
            if (dataMan != null && taskMan != null)
            {
                string debugMsg = string.Format("ServerVersion: data_struct-{0}, data_data-{1}, task_struct-{2}, task_data-{3} ",
                                                                    p.data_struct_version, p.data_data_version, p.task_struct_version, p.task_data_version);
                UELogMan.LogMsg(debugMsg, LoggerFile.LF_DEFAULT);
                debugMsg = string.Format("LocalVersion: data_struct-{0}, data_data-{1}, task_struct-{2}, task_data-{3} ", dataMan.version, dataMan.dataVersion, taskMan.version, taskMan.dataVersion);
                UELogMan.LogMsg(debugMsg, LoggerFile.LF_DEFAULT);
            }

            // The mask is stored before the 3D touch switch is read from it, so Load3Dtouch sees
            // the mask sent by this server and not an older one.
            UEFunctionSwtich.Get().FuncMask = (ulong)p.func_mask;
            if (UEGlobal.GetConfig() != null)
            {
                bool funcOpen3dtouch = UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_OPEN_3DTOUCH);
                UEGlobal.GetConfig().Load3Dtouch(funcOpen3dtouch);
            }

            // The channel SDK path sends a CommonResponse built from SDK identity, token and
            // device details. The other path sends a Response derived from the stored account
            // name, password and this challenge's nonce.
            if (UEGlobal.IsUseChannelSDK())
            {
                GNET.CommonResponse p1 = new GNET.CommonResponse();
                int ret = 0;
                // If the channel id is not an integer, TryParse leaves ret at 0. The error is
                // logged and 0 is sent as channel_id.
                if (!int.TryParse(SDKMan.GetInstance().GetChannelID(), out ret))
                {
                    UELogMan.LogError("sdk channelId error , id = " + SDKMan.GetInstance().GetChannelID(), LoggerFile.LF_DEFAULT);
                }
                p1.channel_id = ret;
                p1.uid = new GNET.Common.Octets(SDKMan.GetInstance().uid);
                p1.token = new GNET.Common.Octets(SDKMan.GetInstance().token);
                p1.device = new GNET.Common.Octets(UEPlatform.UEPlatformUtil.Get().GetDeviceName());
                p1.os_info = new GNET.Common.Octets(UEPlatform.UEPlatformUtil.Get().GetOS());
                p1.mac = new GNET.Common.Octets(UEPlatform.UEPlatformUtil.Get().GetMac());
                p1.device_token = new GNET.Common.Octets(SDKMan.GetInstance().GetLoginDeviceToken());
                p1.provider_type = new GNET.Common.Octets(SDKMan.GetInstance().GetLineProviderType());
                p1.provider_key = new GNET.Common.Octets(SDKMan.GetInstance().GetLineProviderKey());
                p1.app_id = new GNET.Common.Octets(UEDistrictConf.GetLoginApplicationID());
                p1.time_stamp = new GNET.Common.Octets(SDKMan.GetInstance().TimeStamp);
                UELogMan.LogMsg("send login message", LoggerFile.LF_DEFAULT);
                session.SendNetData(p1);
            }
            else
            {
                // create a response protocol
                GNET.Response p1 = new GNET.Response();
                // SetupResponse fills p1 by ref from the credentials and p.nonce. The mac field is
                // then overwritten with a fixed string before sending.
                session.NetManager.SetupResponse(ref p1, session.AccountName, session.Password, p.nonce);
                p1.mac = new GNET.Common.Octets("DEVICE IDENTIFY");

                session.SendNetData(p1);
            }
        }

        return (int)NET_ERROR.NETERR_OK;
    }

    /// <summary>
    /// SetupKeyExchange fills the received KeyExchange object and the login's osKey and isKey by
    /// ref. That same object is then sent back to the server. A missing session ends the wait and
    /// fails.
    /// </summary>
    private static int On_Protocol_KeyExchange(GNET.Protocol protocol)
    {
        UELogMan.LogMsg("NET - protocol keyexchange", LoggerFile.LF_DEFAULT);

        UESession session = UEGlobal.GetSession();
        if (session == null)
        {
            UELogin.Get().EndLoginWait();
            return (int)NET_ERROR.NETERR_FAIL;
        }

        GNET.KeyExchange p = (GNET.KeyExchange)protocol;
        session.NetManager.SetupKeyExchange(ref p, ref UELogin.Get().osKey, ref UELogin.Get().isKey);

        session.SendNetData(p);

        return (int)NET_ERROR.NETERR_OK;
    }

    private static int On_Protocol_OnlineAnnounce(GNET.Protocol protocol)
    {
        UELogMan.LogMsg("NET - protocol online announce", LoggerFile.LF_DEFAULT);
        SDKMan.GetInstance().DataBreakPoint("Game_Game_Login_Success");
        UESession session = UEGlobal.GetSession();
        if (session == null)
        {
            UELogin.Get().EndLoginWait();
            return (int)NET_ERROR.NETERR_FAIL;
        }

        OnlineAnnounce p = (OnlineAnnounce)protocol;
        // The account id is kept as a string. Later RoleList requests wrap this string in Octets
        // instead of reusing p.accountid.
        session.AccountID = p.accountid.ToString();

        // record cluster id
        session.NetManager.idZone = p.cluster_id;

        // chg net state
        session.NetManager.ChangeState(session.NetManager.session, StateDef.State_SelectRoleClient);

        // 断线重连优化
        var game = UEGlobal.GetGame();
        var mainframe = UEMainFrame.Get();
        bool reconnect = game != null && mainframe != null && mainframe.ClientState == UEMainFrame.CLIENT_STATE.RECONNECT;
        if (reconnect && game.OnlineType != SyraTix.OnlineMode.OFFLINE)
        {
            session.NetManager.SetOutKeyExchange();
            UEC2SDlv.SelectRole(game.reconnectInfo.roleId, 0, (byte)game.reconnectInfo.flag);
        }
        else
        {
            // send to query role list
            GNET.RoleList protocol1 = new GNET.RoleList();
            protocol1.accountid = p.accountid;
            protocol1.uclient_sid = 0;
            // A handle of -1 starts the listing. Each RoleList_Re returns the handle to send in
            // the next request.
            protocol1.handle = -1;

            session.SendNetData(protocol1);
        }

        return (int)NET_ERROR.NETERR_OK;
    }

    /// <summary>
    /// Handles one link of the role-list chain in one of two modes. When the server list manager
    /// has ChangeLine set, the chain only looks for the role being moved to another line. Otherwise
    /// it rebuilds the login's role list and, at the end, picks the create or select screen. A
    /// non-success result in either mode notifies with true and stops the chain.
    /// </summary>
    private static int On_Protocol_RoleList_Re(GNET.Protocol protocol)
    {
        UELogMan.LogMsg("NET - protocol rolelist_re", LoggerFile.LF_DEFAULT);

        SyraTix game = UEGlobal.GetGame();
        SyraTixRun gamerun = UEGlobal.GetGameRun();
        UESession session = UEGlobal.GetSession();
        UELogin login = UELogin.Get();
        if (game == null || gamerun == null || session == null || login == null)
        {
            UELogin.Get().EndLoginWait();
            return (int)NET_ERROR.NETERR_FAIL;
        }

        RoleList_Re proto = (RoleList_Re)protocol;

        var serverListMan = UEGlobal.GetServerListMan();
        if (serverListMan != null)
        {
            serverListMan.IsReturnServer = proto.is_returncs == 1;
            serverListMan.Createrolebegin = proto.createrolebegin;
            serverListMan.Createroleend = proto.createroleend;
        }
                
        string strAccount = proto.accountid.ToString();

        if (UEGlobal.GetServerListMan().ChangeLine)
        {
            NET_ERROR error = (NET_ERROR)proto.result;
            if (error != NET_ERROR.ERR_SUCCESS)
            {
                UEGlobal.NotifyNetError(error, true);
                return (int)NET_ERROR.NETERR_OK;
            }

            // Only the reply whose role id equals ChangeCharID replaces SelRoleInfo. Other roles
            // in the chain are ignored.
            if (proto.roleinfo.id == UEGlobal.GetServerListMan().ChangeCharID)
            {
                gamerun.SelRoleInfo = proto.roleinfo;
            }

            if (proto.handle != -1)
            {
                // send to query role list
                GNET.RoleList protocol1 = new GNET.RoleList();
                protocol1.accountid = new GNET.Common.Octets(session.AccountID);
                protocol1.uclient_sid = 0;
                protocol1.handle = proto.handle;

                session.SendNetData(protocol1);
            }
            else
            {
                // When the chain ends, the new line becomes CurLineID, the role id is saved to
                // PlayerPrefs and that role is selected on the chosen line.
                int nSelLine = UEGlobal.GetServerListMan().ChangeLineID;
                UEGlobal.GetServerListMan().CurLineID = nSelLine;
				UnityEngine.PlayerPrefs.SetString("selectedRoleId", UEGlobal.GetServerListMan().ChangeCharID.ToString());
                UEC2SDlv.SelectRole(UEGlobal.GetServerListMan().ChangeCharID, nSelLine);
            }
        }
        else
        {
            NET_ERROR error = (NET_ERROR)proto.result;
            if (error != NET_ERROR.ERR_SUCCESS)
            {
                UEGlobal.NotifyNetError(error, true);
                return (int)NET_ERROR.NETERR_OK;
            }

            SDKMan.GetInstance().LineSequentialEvent("GAME_LOGIN_E", "INFLOW_SEQUENTIAL");

            if (proto.handle != -1)
            {
                // We initialize & Clear All Role Info from login when we find out at least one role exist in this account
                // Otherwise the role Info will be clear at 'On_Protocol_CreateRole_Re'.
                if (proto.handle == 0)
                {
                    login.ClearRoleInfo();
                    UELocalNotify.Get().ClearRoleTimeInfo();
                }

                // Each reply carries one role, which is added before the next request is sent. A
                // reply with handle -1 ends the chain, and its roleinfo is not added.
                login.AddRole(proto.roleinfo, true);

                // send to query role list
                GNET.RoleList protocol1 = new GNET.RoleList();
                protocol1.accountid = new GNET.Common.Octets(session.AccountID);
                protocol1.uclient_sid = 0;
                protocol1.handle = proto.handle;

                session.SendNetData(protocol1);

                // add notify info
                if (proto.roleinfo.rename_time > 0)
                {
                    UELocalNotify.Get().AddRoleCreateTimeInfo(
                        proto.roleinfo.id,
                        proto.roleinfo.name.getString("UNICODE"),
                        proto.roleinfo.create_time);
                }
            }
            else
            {
                var mainframe = UEMainFrame.Get();
                UELogin.Get().EndLoginWait();
                // At the end of a reconnect, only an OFFLINE game selects the remembered role
                // here. The non-OFFLINE reconnect already selected it in OnlineAnnounce without
                // asking for the list.
                bool reconnect = game != null && mainframe != null && mainframe.ClientState == UEMainFrame.CLIENT_STATE.RECONNECT;
                if (reconnect)
                {
                    // 由于异地登录会改变回话状态，导致这里无法继续有效的交互。只能走重连流程。
                    if (game.OnlineType == SyraTix.OnlineMode.OFFLINE)
                    {
                        UEC2SDlv.SelectRole(game.reconnectInfo.roleId, 0, (byte)game.reconnectInfo.flag);
                    }
                }
                else
                {
                    // We set login state to proper state ...
                    if (login.GetRoleInfos() == null || login.GetRoleInfos().Count == 0)
                    {
                        login.SetLoginState(UELogin.LoginState.CreateRoleState);
                    }
                    else
                    {
                        login.SetLoginState(UELogin.LoginState.SelectRoleState);
                    }
                }
            }
        }

        return (int)NET_ERROR.NETERR_OK;
    }

    /// <summary>
    /// singularity and rolelevel choose among three messages: both above 0 uses the combined text
    /// with level and date, and each alone uses its own text. When both are 0, nothing happens. For
    /// example, rolelevel 30 with singularity 0 shows the level-only text with 30. The date is
    /// singularity converted by MakeTime and formatted as yyyy/MM/dd.
    /// </summary>
    private static int On_Protocol_EnterReturnServerRe(GNET.Protocol protocol)
    {
        EnterReturnServer_Re proto = (EnterReturnServer_Re)protocol;

        if (proto != null)
        {
            //不能进入
            string msg = null;
            bool isSingularity = false;
            bool isRoleLevel = false;
            if (proto.singularity > 0) isSingularity = true;
            if (proto.rolelevel > 0) isRoleLevel = true;

            string timeStr = null;
            if (isSingularity)
                timeStr = UETimeUtil.MakeTime((int)proto.singularity).ToString("yyyy/MM/dd");

            if (isSingularity || isRoleLevel)
            {
                if (isSingularity && isRoleLevel)
                    msg = string.Format(UEGlobal.GetString("ENTER_RETURNSERVER_ERR"), proto.rolelevel, timeStr);
                else if (isSingularity)
                    msg = string.Format(UEGlobal.GetString("ENTER_RETURNSERVER_ERR_ONLYTIME"), timeStr);
                else if (isRoleLevel)
                    msg = string.Format(UEGlobal.GetString("ENTER_RETURNSERVER_ERR_ONLYLEVEL"), proto.rolelevel);

                string strTitle = UEGlobal.GetString("ENTER_RETURNSERVER_CREATE");

                UELogin.Get().EndLoginWait();

                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, msg, strTitle, (DlgMsgBox.MB_BUTTON whickBtn, object param1, object param2, object param3) =>
                {
                    if (whickBtn == DlgMsgBox.MB_BUTTON.OK)
                    {
                        UEMainFrame.Get().LogoutGame(UEMainFrame.LOGOUT_TYPE.BACKLOGIN);
                    }
                });
            }
        }

        return (int)NET_ERROR.NETERR_OK;
    }

    /// <summary>
    /// ERR_ROLE_FORBID keeps the session open, notifies with false and shows the select dialog's
    /// enter-game control again, so another try is possible. Any other error closes the session and
    /// notifies with true. On success the line id is recorded, the server and role are reported,
    /// and the game starts at the world and position sent by the server.
    /// </summary>
    private static int On_Protocol_SelectRole_Re(GNET.Protocol protocol)
    {
        SyraTix game = UEGlobal.GetGame();
        SyraTixRun gamerun = UEGlobal.GetGameRun();
        UESession session = UEGlobal.GetSession();
        if (game == null || gamerun == null || session == null)
            return (int)NET_ERROR.NETERR_FAIL;

        SelectRole_Re proto = (SelectRole_Re)protocol;
        UELogMan.LogMsg("NET - protocol selectrole_re,selrole_re.erro=" + (NET_ERROR)proto.result,
            BelraVex.LoggerFile.LF_DEFAULT);

        NET_ERROR error = (NET_ERROR)proto.result;
        if (error != NET_ERROR.ERR_SUCCESS)
        {
            if (error != NET_ERROR.ERR_ROLE_FORBID)
            {
                UESession sess = UEGlobal.GetSession();
                if(sess != null)
                {
                    sess.Close();
                }
                UEGlobal.NotifyNetError(error, true);
            }
            else
            {
                UEGlobal.NotifyNetError(error, false);

                DlgSelectRole dlg = UEGlobal.GetUIMan().GetDialog<DlgSelectRole>();
                if (dlg != null && dlg._enterGame != null)
                {
                    dlg._enterGame.Show();
                }
            }

            return (int)NET_ERROR.NETERR_OK;
        }

        UEGlobal.GetServerListMan().CurLineID = proto.line_id;

        UEServerMan mgr = UEGlobal.GetServerListMan();
        if (mgr != null)
        {
            // Reports the role held in gamerun.SelRoleInfo, which is set earlier by RoleList_Re
            // during a line change or by CreateRole_Re.
            SDKMan.GetInstance().ReportServerID(mgr.SelectInfo.ServerClusterId, gamerun.SelRoleInfo.id, gamerun.SelRoleInfo.name.getString("UNICODE"));
        }

        UELogMan.LogWarning("Start game 1", LoggerFile.LF_DEFAULT);

        YunvaMan._instance.CPLogin(session.CharacterID.ToString());
        Vector3 pos = new Vector3(proto.x, proto.y, proto.z);
        UEMainFrame.Get().StartGame((int)proto.world_tid, pos);

        return (int)NET_ERROR.NETERR_OK;
    }

    private static int On_Protocol_CreateRole_Re(GNET.Protocol protocol)
    {
        UELogMan.LogMsg("NET - protocol createrole_re", LoggerFile.LF_DEFAULT);

        SyraTixRun gamerun = UEGlobal.GetGameRun();
        UESession session = UEGlobal.GetSession();
        UELogin login = UELogin.Get();
        if (gamerun == null || session == null || login == null)
            return (int)NET_ERROR.NETERR_FAIL;

        //focus组系统数据上报
        SDKMan.GetInstance().ReportEvent(10001);

        CreateRole_Re proto = (CreateRole_Re)protocol;
        NET_ERROR error = (NET_ERROR)proto.result;
        if (error != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(error, true);
            UELogMan.LogError("On_Protocol_CreateRole_Re, Failed to crate role! " + proto.result,
                BelraVex.LoggerFile.LF_DEFAULT);
            return (int)NET_ERROR.NETERR_OK;
        }

        if (proto.roleinfo != null)
        {
            login.AddRole(proto.roleinfo, false);

            gamerun.SelRoleInfo = proto.roleinfo;
            UnityEngine.PlayerPrefs.SetString("selectedRoleId", gamerun.SelRoleInfo.id.ToString());
            UEC2SDlv.SelectRole(gamerun.SelRoleInfo.id, 0);

            if (UEDistrictConf.IsRussiaSelectRole()) {
                SDKMan.GetInstance().SelectRoleAnalyticsTask();
            }

            if (UEGlobal.IsUseChannelSDK())
            {
                SDKMan.GetInstance().LoginRoleInfo(RoleInfoSendType.CREATE_NEW_ROLE, gamerun.SelRoleInfo.id,
                UEDataUtil.UnmarshalString(gamerun.SelRoleInfo.name), gamerun.SelRoleInfo.level,
                gamerun.SelRoleInfo.league_id, string.Empty, string.Empty);

                // 账号创建角色时
                UEGrowthyMan.SendUserCharInfo(GROWTHY_USERCHAR_STAT.OWN);
            }
        }

        return (int)NET_ERROR.NETERR_OK;
    }

    private static int On_Protocol_DeleteRole_Re(GNET.Protocol protocol)
    {
        UELogMan.LogMsg("NET - On_Protocol_DeleteRole_Re", LoggerFile.LF_DEFAULT);

        UESession session = UEGlobal.GetSession();

        DeleteRole_Re proto = (DeleteRole_Re)protocol;
        NET_ERROR error = (NET_ERROR)proto.result;
        if (error != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(error, true);
            UELogMan.LogError("On_Protocol_CreateRole_Re, Failed to delete role!", LoggerFile.LF_DEFAULT);
            return (int)NET_ERROR.NETERR_OK;
        }

        UELogin login = UELogin.Get();
        // DeleteRole receives the delete time from the server. The screen is then chosen by
        // whether any roles remain: none leads to role creation, otherwise to role selection.
        login.DeleteRole(proto.roleid, proto.delete_time);

        if (login.GetRoleInfos() == null || login.GetRoleInfos().Count == 0)
        {
            login.SetLoginState(UELogin.LoginState.CreateRoleState);
        }
        else
        {
            login.SetLoginState(UELogin.LoginState.SelectRoleState);
        }

        // The delete statistic is sent only after a successful delete, because failures return
        // earlier.
        UEGrowthyMan.SendUserCharInfo(GROWTHY_USERCHAR_STAT.DELETE);

        return (int)NET_ERROR.NETERR_OK;
    }

    private static int On_Protocol_UndoDeleteRole_Re(GNET.Protocol protocol)
    {
        UESession session = UEGlobal.GetSession();

        UndoDeleteRole_Re proto = (UndoDeleteRole_Re)protocol;
        NET_ERROR error = (NET_ERROR)proto.result;
        if (error != NET_ERROR.ERR_SUCCESS)
        {
            UEGlobal.NotifyNetError(error, true);
            UELogMan.LogError("On_Protocol_UndoDeleteRole_Re failed!", LoggerFile.LF_DEFAULT);
            return (int)NET_ERROR.NETERR_OK;
        }

        UELogin login = UELogin.Get();
        // Same screen choice as after a delete, but with no statistic sent.
        login.UndoDeleteRole(proto.roleid);

        if (login.GetRoleInfos() == null || login.GetRoleInfos().Count == 0)
        {
            login.SetLoginState(UELogin.LoginState.CreateRoleState);
        }
        else
        {
            login.SetLoginState(UELogin.LoginState.SelectRoleState);
        }

        return (int)NET_ERROR.NETERR_OK;
    }

    private static int On_Protocol_LineList(GNET.Protocol protocol)
    {
        UELogMan.LogMsg("On_Protocol_LineList", BelraVex.LoggerFile.LF_DEFAULT);

        LineList linelist = (LineList)protocol;
        // The list is stored even when the map dialog is hidden. The dialog is refreshed only
        // while it is shown.
        UELogin.Get().SetOriginalLinesInfo(linelist);
        DlgMap dlgMap = UEGlobal.GetUIMan().GetDialog<DlgMap>();
        if (dlgMap != null && dlgMap.IsShow())
        {
            dlgMap.RefreshLine(linelist.linelist);
        }

        // 立刻响应LineList_Re
        LineList_Re linelistRe = new LineList_Re();
        UESession session = UEGlobal.GetSession();
        if (session != null)
        {
            // An empty LineList_Re acknowledges every LineList whenever a session exists. Without
            // a session, no reply is sent.
            session.SendNetData(linelistRe);
        }

        return (int)NET_ERROR.NETERR_OK;
    }

    private static int On_Protocol_QueueInfo(GNET.Protocol protocol)
    {
        UELogMan.LogMsg("On_Protocol_QueueInfo", BelraVex.LoggerFile.LF_DEFAULT);

        var queueInfo = (QueueInfo)protocol;
        // Any nonzero vip_queue counts as the VIP queue, and index is passed on as the queue
        // position.
        UELogin.Get().SetLoginQueueInfo(queueInfo.vip_queue != 0, queueInfo.index);

        return (int)NET_ERROR.NETERR_OK;
    }

    /// <summary>
    /// Binds each login-stage reply id to its static delegate. A null handler registers nothing.
    /// </summary>
    public static void RegisterPrtclLogin(GNET.ProtocolHandler handler)
    {
        if (handler == null)
            return;

        // 上线前循环交互
        handler.RegisterHandler(1, new HandlerStub(OnPrtclChallenge, 1));  // echo back keval & their hash value
        handler.RegisterHandler(3, new HandlerStub(OnPrtclKeyExchange, 1)); // start information encrypting

        // 加密信道建立
        handler.RegisterHandler(4, new HandlerStub(OnPrtclOlineAnounce, 1)); // let client Get userid
        handler.RegisterHandler(7, new HandlerStub(OnPrtclRoleListRe, 3));         // a role info
        handler.RegisterHandler(3052, new HandlerStub(OnPrtclEnterReturnServerRe, 1));  // 进入回归
        handler.RegisterHandler(9, new HandlerStub(OnPrtclSelectRoleRe, 1));       // select a role, login game
        handler.RegisterHandler(26, new HandlerStub(OnPrtclCreateRoleRe, 1));      // create a role , selected role
        handler.RegisterHandler(28, new HandlerStub(OnPrtclDeleteRoleRe, 1));      // delete a existed role
        handler.RegisterHandler(12, new HandlerStub(OnPrtclLineList, 3));          // recive line list
        handler.RegisterHandler(30, new HandlerStub(OnPrtclUndoDeleteRoleRe, 1));  // undo delete role

        // 上线排队人数信息
        handler.RegisterHandler(2002, new HandlerStub(OnPrtclQueueInfo, 3));
    }

    #endregion
}
