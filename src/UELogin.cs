using System;
using System.Collections.Generic;
using UnityEngine;
using BelraVex;
using GNET.Rpcdata;

/// <summary>
/// The login stage: server list, account, role list and role creation, the wait for the server's
/// answers, the login queue and the reconnect. The state decides which login dialog shows.
/// </summary>
public class UELogin
{
    public enum LOG_STATE
    {
        LOGIN_NONE = 0,
        LOGIN_INIT = 1,         // login dialogs and the server list load
        LOGIN_SERVERLIST = 2,   // waiting for the server list
        LOGIN_ACCOUNT = 3,      // server list loaded: the login dialog takes the account
        LOGIN_SELECTROLE = 4,   // role list
        LOGIN_CREATEROLE = 5,   // no role yet, or a new one
    }

    /// <summary>
    /// The login handlers' names for the role states.
    /// </summary>
    public static class LoginState
    {
        public const LOG_STATE SelectRoleState = LOG_STATE.LOGIN_SELECTROLE;
        public const LOG_STATE CreateRoleState = LOG_STATE.LOGIN_CREATEROLE;
    }

    private static UELogin msInstance = null;

    private LOG_STATE mState = LOG_STATE.LOGIN_NONE;
    private List<NetRoleInfo> mRoleInfos = new List<NetRoleInfo>();
    private bool mWaiting = false;

    // keys of the key exchange, kept for a key re-establish
    public GNET.Common.Octets osKey = new GNET.Common.Octets();
    public GNET.Common.Octets isKey = new GNET.Common.Octets();

    public UEServerMan ServerListMan { get; private set; }
    public UELoginRoleConf LoginConf { get; private set; }
    public UELoginNoticeMan LoginNoticeMan { get; private set; }
    public UENoticeMan NoticeMan { get; private set; }

    // the lines of the server, as the link sent them
    public GNET.LineList OriginalLinesInfo { get; private set; }

    // place in the login queue
    public bool InVipQueue { get; private set; }
    public int QueueIndex { get; private set; }

    public static UELogin Get()
    {
        if (msInstance == null)
        {
            msInstance = new UELogin();
        }
        return msInstance;
    }

    private UELogin()
    {
        ServerListMan = new UEServerMan();
        LoginNoticeMan = new UELoginNoticeMan();
        NoticeMan = new UENoticeMan();
    }

    public LOG_STATE State
    {
        get { return mState; }
    }

    /// <summary>
    /// Entering the login stage: the role scene settings and the login notice.
    /// </summary>
    public void Init()
    {
        if (LoginConf == null)
        {
            LoginConf = UEXmlConfigMan.GetInstance().GetConfig<UELoginRoleConf>(UEXmlConfigMan.ConfigType.LoginRole);
        }
        LoginNoticeMan.Load();
    }

    /// <summary>
    /// Leaving the login stage for the world: the login dialogs close.
    /// </summary>
    public void Release()
    {
        EndLoginWait();
        CloseLoginDialogs();
        mState = LOG_STATE.LOGIN_NONE;
    }

    public void Tick(uint deltaTime)
    {
        if (ServerListMan != null)
        {
            ServerListMan.Tick();
        }
    }

    public void SetLoginState(int state)
    {
        SetLoginState((LOG_STATE)state);
    }

    public void SetLoginState(LOG_STATE state)
    {
        UELogMan.LogMsg("SetLoginState: " + mState + " -> " + state, LoggerFile.LF_DEFAULT);
        mState = state;
        UIManager uiMan = UEGlobal.GetUIMan();
        switch (state)
        {
            case LOG_STATE.LOGIN_INIT:
                // the server list decides the rest: once loaded it sets LOGIN_ACCOUNT
                CloseLoginDialogs();
                mState = LOG_STATE.LOGIN_SERVERLIST;
                ServerListMan.ResetChangeLineInfo();
                ServerListMan.StartLoadServerList();
                break;

            case LOG_STATE.LOGIN_ACCOUNT:
                {
                    CloseLoginDialogs();
                    DlgLogin dlg = uiMan.OpenDialog<DlgLogin>(false);
                    if (dlg != null)
                    {
                        dlg.SetServerInfo();
                        dlg.EnableLoginOp(true);
                    }
                }
                break;

            case LOG_STATE.LOGIN_SELECTROLE:
                CloseLoginDialogs();
                uiMan.OpenDialog<DlgSelectRole>(false);
                break;

            case LOG_STATE.LOGIN_CREATEROLE:
                CloseLoginDialogs();
                uiMan.OpenDialog<DlgCreateRole>(false);
                break;

            default:
                break;
        }
    }

    private void CloseLoginDialogs()
    {
        UIManager uiMan = UEGlobal.GetUIMan();
        uiMan.CloseDialog<DlgServerSelect>();
        uiMan.CloseDialog<DlgLogin>();
        uiMan.CloseDialog<DlgSelectRole>();
        uiMan.CloseDialog<DlgCreateRole>();
    }

    #region roles
    /// <summary>
    /// A role from the role list (fromList) or one just created; a role with the same id is
    /// replaced.
    /// </summary>
    public void AddRole(NetRoleInfo info, bool fromList)
    {
        if (info == null)
            return;

        for (int i = 0; i < mRoleInfos.Count; i++)
        {
            if (mRoleInfos[i].id == info.id)
            {
                mRoleInfos[i] = info;
                return;
            }
        }
        mRoleInfos.Add(info);
    }

    public void ClearRoleInfo()
    {
        mRoleInfos.Clear();
    }

    /// <summary>
    /// The server keeps a deleted role until deleteTime; till then it stays in the list, marked.
    /// A delete time of 0 removes it at once.
    /// </summary>
    public void DeleteRole(long roleId, int deleteTime)
    {
        NetRoleInfo info = GetRoleInfo(roleId);
        if (info == null)
            return;

        if (deleteTime > 0)
        {
            info.delete_time = deleteTime;
        }
        else
        {
            mRoleInfos.Remove(info);
        }
    }

    public void UndoDeleteRole(long roleId)
    {
        NetRoleInfo info = GetRoleInfo(roleId);
        if (info != null)
        {
            info.delete_time = 0;
        }
    }

    public NetRoleInfo GetRoleInfo(long roleId)
    {
        for (int i = 0; i < mRoleInfos.Count; i++)
        {
            if (mRoleInfos[i].id == roleId)
                return mRoleInfos[i];
        }
        return null;
    }

    public List<NetRoleInfo> GetRoleInfos()
    {
        return mRoleInfos;
    }
    #endregion

    #region wait and reconnect
    /// <summary>
    /// The request is out: the waiting dialog shows until an answer ends the wait.
    /// </summary>
    public void StartLoginWait()
    {
        mWaiting = true;
        UEGlobal.GetUIMan().OpenDialog<DlgWaitingForLogin>(false);
    }

    public void EndLoginWait()
    {
        if (!mWaiting)
            return;

        mWaiting = false;
        InVipQueue = false;
        QueueIndex = 0;
        UEGlobal.GetUIMan().CloseDialog<DlgWaitingForLogin>();
    }

    /// <summary>
    /// The link was lost in the world: the session logs in again and the role is selected again
    /// when the role list comes.
    /// </summary>
    public void StartReconnect()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;

        session.Open();
        StartLoginWait();
    }

    public void SetLoginQueueInfo(bool vipQueue, int index)
    {
        InVipQueue = vipQueue;
        QueueIndex = index;
        DlgWaitingForLogin dlg = UEGlobal.GetUIMan().GetDialog<DlgWaitingForLogin>();
        if (dlg != null)
        {
            dlg.RefreshQueue();
        }
    }

    public void SetOriginalLinesInfo(GNET.LineList lineList)
    {
        OriginalLinesInfo = lineList;
    }
    #endregion
}
