/*
 * Manages one client connection to the game link server and the messages that travel over it,
 * followed by serializable friend, blacklist, league, forbid and mail protocol messages. UESession
 * registers NetworkCallback with the shared GLinkClient, and Connect starts a background thread
 * that connects to the chosen server and waits until that callback reports the session added or
 * the attempt is abandoned. Received protocols are queued through AddNewProtocol under
 * mQueueLocker and drained by ProcessProtocols, while Tick drives a single timeout countdown, the
 * command cache and the reconnect path through LinkBroken. Each protocol class writes and reads
 * its fields in one fixed order and bounds its accepted size in SizePolicy.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Runtime;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using GNET;
using GNET.Common;

public class UESession
{
    /// <summary>
    /// Holds the one active timeout: idCheck picks the reaction in OnOvertimeHappen, curCnt grows
    /// by each Tick's delta until it reaches totalCnt, and check gates the whole countdown.
    /// </summary>
    public class OvertimeCheck {
		public const int OT_CHALLENGE = 0;
		public const int OT_ENTERGAME = 1;
		
		public int idCheck;
		public bool check;
		public uint totalCnt;
		public uint curCnt;
	}
	
	/// <summary>
	/// Wraps a queued protocol for the two queues; AddNewProtocol sets receiveTime to 0 when it
	/// enqueues.
	/// </summary>
	private class ProtocolData {
		public Protocol protocal{ get; set; }
		public uint receiveTime{ get; set; }
	}
	
    /// <summary>
    /// Number of automatic reconnect attempts LinkBroken allows before it shows the failed-to-login
    /// dialog instead; DoReconnect increments ReconnectTimes, while DoBackToLogin and
    /// DoReconnectWhenBackToGame reset it.
    /// </summary>
    private const uint MAX_RECONNECT_TIME = 5;
    private const uint MAX_PROCL_DELAY_CNT = 30000;
	
	public GLinkClient NetManager{ get; set;}
    /// <summary>
    /// Connected and Broken are written by NetworkCallback and read by the connect thread and by
    /// Tick, which turns Broken into a LinkBroken call; Close clears both.
    /// </summary>
    public bool Connected { get; set; }
    public bool Broken { get; set; }
	
    public Octets AccountName { get; set; }
    public Octets Password { get; set; }
    public string AccountID { get; set; }
    public Int64 CharacterID { get; set; }
	
	/// <summary>
	/// Server picked by the connect thread: the server list selection for NORMAL_LOCAL play,
	/// otherwise the change-server target in the game's reconnect info.
	/// </summary>
	public UEServerInfo curSever{get; private set;}
    public uint ReconnectTimes { get; set; }
	/// <summary>
	/// Last handle issued by AddRPC; it is incremented before use, so handles start at 1 and 0
	/// never names a stored RPC.
	/// </summary>
	private int mCurRPC = 0;

    /// <summary>
    /// Guards both protocol queues, which AddNewProtocol fills, ProcessProtocols drains and
    /// CleanUnHandledProtocols clears.
    /// </summary>
    private object mQueueLocker = new object();
	private Queue mQueNewProtocol = new Queue();
	/// <summary>
	/// Holds protocols whose handler returned 2; each ProcessProtocols call retries them before any
	/// new ones, so deferred messages keep their turn ahead of later arrivals.
	/// </summary>
	private Queue mQueDelayProtocol = new Queue();
    private ProtocolHandler mPrtclHander = new ProtocolHandler();
    private Dictionary<int, Protocol> mDictRPC = new Dictionary<int, Protocol>();
	
	private OvertimeCheck mOvertimeCheck = new OvertimeCheck();
	/// <summary>
	/// Raised by a session-removed event or a challenge timeout so the waiting connect thread stops
	/// polling; cleared at the start of each connect attempt.
	/// </summary>
	private bool mExitConnect = false;
	
	private UECounter mCntReconnectWait;
	
	/// <summary>
	/// Binds to the shared GLinkClient instance, resets its zone id to 0 and registers
	/// NetworkCallback so link events reach this session.
	/// </summary>
	public UESession()
    {
        NetManager = GLinkClient.GetInstance();
        NetManager.idZone = 0;
        NetManager.Attach(this.NetworkCallback);
        curSever = null; 
        ReconnectTimes = 0;
    }

    /// <summary>
    /// Starts a connection only when the link is CLOSED; in any other link state it returns false,
    /// so a repeated Open while connecting does not start a second thread.
    /// </summary>
    public bool Open()
    {
        BelraVex.UELogMan.LogMsg("Session Open!");
        if (NetManager.linkState == GLinkClient.LinkState.CLOSED)
        {
            return Connect();
        }

        return false;
    }
	
    #region NetMessage
    /// <summary>
    /// Tears the link down and resets this session: it disconnects, closes the poll I/O, clears
    /// both flags, stops any running timeout and drops queued protocols so nothing from the old
    /// link is handled later. It returns true in every case.
    /// </summary>
    public bool Close()
    {

        NetManager.Disconnect();
        GNET.IO.PollIO.CloseIO();
        Broken = false;
        Connected = false;
		DoOvertimeCheck( false, 0, 0 );
		//清除未处理协议
		CleanUnHandledProtocols();
        return true;
    }
	
    /// <summary>
    /// Receives link events from the network layer. Only session added and session removed change
    /// state; timeout, connection failure and error events fall through without action, and the
    /// return value is always 0.
    /// </summary>
    public int NetworkCallback(GNET.IO.Session Session, int evt)
    {
        switch (evt)
        {
            case GNetDef.EVENT_ADDSESSION: 
                {
                    Connected = true;
                    Broken = false;
                    break;
                }
            case GNetDef.EVENT_DELSESSION: 
                {
					BelraVex.UELogMan.LogMsg("NetworkCallback ---- GNetDef.EVENT_DELSESSION:");
                    Broken = true;
                    Connected = false;
					// Releases the connect thread's wait loop even though Connected is false.
					mExitConnect = true;
					CleanUnHandledProtocols();
                    break;
                }
            case GNetDef.EVENT_TIMEOUT:
                {
                    break;
                }
            case GNetDef.EVENT_CONNFAIL:
                {
                    break;
                }
            case GNetDef.EVENT_ERROR:
                {
                    break;
                }
            default:
                break;
        }

        return 0;
    }

	/// <summary>
	/// Runs on its own thread: resolves the target server, asks the game session's NetManager to
	/// connect, then sleeps in 100 ms steps until NetworkCallback marks the session Connected or
	/// mExitConnect is raised. A missing game, session or server ends the thread after a log line;
	/// a failed Connect call resets linkState to CLOSED so a later Open can try again.
	/// </summary>
	private void ConnectThreadRun()
	{
		UESession game_session = null;
		SyraTix game = UEMainFrame.Get() != null ? UEMainFrame.Get().Game : null;
        if (game != null)
        {
            game_session = game.GameSession;
            if (game.OnlineType == SyraTix.ONLINE_TYPE.NORMAL_LOCAL)
            {
                UEServerMan serverMan = UEGlobal.GetServerListMan();
                if (serverMan != null)
                {
                    curSever = serverMan.GetSelectServer();
                }
            }
            else
            {
                curSever = game.reconnectInfo.changeServerInfo;
            }
        }
        else
        {
			BelraVex.UELogMan.LogError("ConnectThreadReturn: game is null");
            return;
        }

        if (game_session == null)
        {
			BelraVex.UELogMan.LogError("ConnectThreadReturn: session is null");
            return;
        }
		
		if (curSever == null)
		{
			BelraVex.UELogMan.LogError("ConnectThreadReturn: curserver is null");
			return;
		}
	
		// Cleared before connecting so a stale exit flag from an earlier attempt does not end this
		// wait at once.
		mExitConnect = false;
        if (!game_session.NetManager.Connect(curSever.ServerAddress, curSever.RadomPort()))
        {
			BelraVex.UELogMan.LogError("ConnectThreadReturn: addr " + curSever.ServerAddress + ":" + curSever.RadomPort());
            game_session.NetManager.linkState = GLinkClient.LinkState.CLOSED;
			return;
        }

        while (!Connected && !mExitConnect)
        {
            System.Threading.Thread.Sleep(100);
        }
		
	}

	/// <summary>
	/// Same server choice and wait loop as ConnectThreadRun, but connects through this session's
	/// own NetManager and does not look up the game's session.
	/// </summary>
	private void ConnectThreadRunLS()
	{
        SyraTix game = UEMainFrame.Get() != null ? UEMainFrame.Get().Game : null;
        if(game != null)
        {
            if (game.OnlineType == SyraTix.ONLINE_TYPE.NORMAL_LOCAL)
            {
                UEServerMan serverMan = UEGlobal.GetServerListMan();
                if (serverMan != null)
                {
                    curSever = serverMan.GetSelectServer();
                }
            }
            else
            {
                curSever = game.reconnectInfo.changeServerInfo;
            }
        }
        else
        {
			BelraVex.UELogMan.LogError("ConnectThreadReturn: game is null");
            return;
        }
		
		if (curSever == null)
		{
			BelraVex.UELogMan.LogError("ConnectThreadReturn: curserver is null");
			return;
		}
	
		mExitConnect = false;
        if (!NetManager.Connect(curSever.ServerAddress, curSever.RadomPort()))
        {
			BelraVex.UELogMan.LogError("ConnectThreadReturn: addr " + curSever.ServerAddress + ":" + curSever.RadomPort());
            NetManager.linkState = GLinkClient.LinkState.CLOSED;
			return;
        }

        while (!Connected && !mExitConnect)
        {
            System.Threading.Thread.Sleep(100);
        }
	}
	
    /// <summary>
    /// Registers protocols and their handlers, arms the challenge timeout unless a countdown is
    /// already running, moves the client session into the login state and starts ConnectThreadRun.
    /// It returns true as soon as the thread starts; the outcome arrives later through
    /// NetworkCallback or the timeout.
    /// </summary>
    private bool Connect()
    {
        ProtocolList.RegisterProtocols();
        mPrtclHander.RegisterPrtHandler();
		uint time_cnt, total_time;
		if ( !GetOvertimeCnt( out time_cnt, out total_time ) )//如果原来不在计时中，则开启超时计时
			DoOvertimeCheck( true, OvertimeCheck.OT_CHALLENGE, 20000 );
		//之后再调用Session.Open()不会再重新开启计时了，需要在该超时事件中处理相应的超时情况
        if (NetManager != null)
        {
            NetManager.ChangeState(NetManager.session, StateDef.State_LoginClient);
        }
        Thread game_thread = new Thread(new ThreadStart(ConnectThreadRun));
        game_thread.Start();
        return true;
    }
    #endregion NetMessage
	
    /// <summary>
    /// Handles received protocols on the caller's thread. With the link CLOSED it discards
    /// everything queued instead. Otherwise it first retries the deferred queue, then handles every
    /// new protocol, moving any whose handler returns 2 into the deferred queue, and finally sends
    /// any pending player brief-info request.
    /// </summary>
    public void ProcessProtocols()
	{
		if (NetManager.linkState == GLinkClient.LinkState.CLOSED)
		{
			CleanUnHandledProtocols();
			return;
		}
		
		// The lock's body is the whole if statement. The count is read once so items put back
		// during this pass wait for the next call; with 3 deferred items and one returning 2
		// again, the loop runs 3 times and 1 item remains.
		lock (mQueueLocker)
		if ( mQueDelayProtocol.Count > 0 )
		{
			int cnt = mQueDelayProtocol.Count;
			for( int i=0; i<cnt; i++ )
			{
				ProtocolData data = mQueDelayProtocol.Dequeue() as ProtocolData;
				int ret = mPrtclHander.Process( data.protocal );
				if ( ret == 2 )
				{
					mQueDelayProtocol.Enqueue( data );
				}
			}
		}
		
        lock (mQueueLocker)
        {
            while ( mQueNewProtocol.Count > 0 )
            {
                ProtocolData data = mQueNewProtocol.Dequeue() as ProtocolData;
                int ret = mPrtclHander.Process(data.protocal);
                if ( ret == 2 )
                {
                    mQueDelayProtocol.Enqueue(data);
                }
            }
        }
		
		TickRequestPlayerBriefInfo();
    }
	
	//清除未处理协议，当连接中断时调用
	private void CleanUnHandledProtocols()
	{
        lock (mQueueLocker)
        {
            if (mQueDelayProtocol.Count > 0) mQueDelayProtocol.Clear();
            if (mQueNewProtocol.Count > 0) mQueNewProtocol.Clear();
        }
	}

    /// <summary>
    /// Records an id to be fetched on the next tick. Id 0 is ignored, as is an id already requested
    /// within the last GET_PBI_SECONDS_INTERVAL, and the dictionary folds repeated calls for one id
    /// into a single entry.
    /// </summary>
    public void RequestPlayerBriefInfo(Int64 id)
    {
        if (id == 0)
        {
            return;
        }
        if (!mPlayerBriefInfoLastGetTimeDic.ContainsKey(id))
        {
            if (!mPlayerBriefInfosDic.ContainsKey(id))
            {
                mPlayerBriefInfosDic.Add(id, true);
            }
        }
    }

    /// <summary>
    /// Runs in two stages. It first forgets request times that are more than
    /// GET_PBI_SECONDS_INTERVAL old or lie in the future, then sends one GetPlayerBriefInfo with
    /// each pending id the player info cache lacks, stamps them with the server time and clears the
    /// pending set, including ids that were already cached.
    /// </summary>
    private void TickRequestPlayerBriefInfo()
    {
        // Falls back to 0 when no game exists; the cleanup below is then skipped and new requests
        // are stamped with 0.
        Int32 servtime = UEGlobal.GetGame() != null ? UEGlobal.GetGame().GetServGMTTime() : 0;
        if (UEGlobal.GetGame() != null && mPlayerBriefInfoLastGetTimeDic.Count > 0)
        {
            List<Int64> removekeylist = new List<Int64>();
            foreach (KeyValuePair<Int64, Int32> pair in mPlayerBriefInfoLastGetTimeDic)
            {
                // Example: a request stamped at 100 is kept at server time 110 (difference 10) and
                // dropped at 111 (difference 11), after which the id may be asked for again; a
                // negative difference after a clock change also drops it.
                Int32 dlttime = servtime - pair.Value;
                if (dlttime > GET_PBI_SECONDS_INTERVAL || dlttime < 0)
                {
                    removekeylist.Add(pair.Key);
                }
            }
            for (Int32 i = 0; i < removekeylist.Count; i++)
            {
                mPlayerBriefInfoLastGetTimeDic.Remove(removekeylist[i]);
            }
        }
        if (mPlayerBriefInfosDic.Count > 0)
        {
            LongVector uplist = new LongVector();
            Dictionary<Int64, bool>.Enumerator iter = mPlayerBriefInfosDic.GetEnumerator();
            while (iter.MoveNext())
            {
                Int64 keyid = iter.Current.Key;
                if (UEGlobal.GetPlayerInfoCache() != null && UEGlobal.GetPlayerInfoCache().GetPlayerInfo(keyid) == null)
                {
                    uplist.Add(keyid);
                    mPlayerBriefInfoLastGetTimeDic.Add(keyid, servtime);
                }
            }
            if (uplist.Count > 0)
            {
                UEC2SDlv.GetPlayerBriefInfo(uplist);
            }
            mPlayerBriefInfosDic.Clear();
        }
    }
    /// <summary>
    /// Seconds of server time during which an id already requested is not requested again.
    /// </summary>
    protected const int GET_PBI_SECONDS_INTERVAL = 10;
    protected Dictionary<Int64, bool> mPlayerBriefInfosDic = new Dictionary<Int64, bool>();//临时数据，不用存DB
    protected Dictionary<Int64, Int32> mPlayerBriefInfoLastGetTimeDic = new Dictionary<Int64, Int32>();//上次请求的时间，用来防止频繁拉取
    
	/// <summary>
	/// Always closes the session first. With disconnect false it only shows the failed-to-connect
	/// message box. Otherwise it reconnects automatically while CanDoReconnect holds and fewer than
	/// MAX_RECONNECT_TIME attempts have been made; after that, or when reconnect is not allowed, it
	/// opens DlgFailedToLogin in reconnect or back-to-login mode with errTip or a default message.
	/// </summary>
	public void LinkBroken(bool disconnect, string errTip = null)
	{
        BelraVex.UELogMan.LogError("LinkBroken disconnect:" + disconnect);

		Close();
		if ( !disconnect ) {
			UEGlobal.PopupMsgBox( DlgMsgBox.MB_STYLE.OK, UEGlobal.GetString("FAILED_TO_CONNECT"), String.Empty, null, null, null, null, false, true, false );
			return;
		}

		bool canreconnect = CanDoReconnect();
		if (canreconnect)
		{
			// ReconnectTimes 0 through 4 reconnect at once; at 5 the dialog takes over and the
			// player retries from there.
			if (ReconnectTimes < MAX_RECONNECT_TIME)
			{
				DoReconnect();
			}
			else
			{
                DlgFailedToLogin dlg = UEGlobal.GetUIMan().OpenDialog<DlgFailedToLogin>();
                if (dlg != null)
                {
                    dlg.SetWaitState(DlgFailedToLogin.RECONNET_STATE.RECONNET);
                    dlg.Reconnect();
                    string errStr = string.IsNullOrEmpty(errTip) ? UEGlobal.GetString("FAILED_TO_RECONNECT") : errTip;
                    dlg.SetErrorReason(errStr);
                }
			}
		}
		else
		{
			//permission not supported reconnect , goto login
			DlgFailedToLogin dlg = UEGlobal.GetUIMan().OpenDialog<DlgFailedToLogin>();
			if (dlg != null)
			{
				dlg.SetWaitState(DlgFailedToLogin.RECONNET_STATE.BACK_TO_LOGIN);
                dlg.Reconnect();
                
                string errStr = string.IsNullOrEmpty(errTip) ? UEGlobal.GetString("LINK_BROKEN_NOTIFY") : errTip;
                dlg.SetErrorReason(errStr);
			}
		}
	}
	
	//是否可以重连
	private bool CanDoReconnect()
	{
		SyraTix game = UEGlobal.GetGame();
		if (UEMainFrame.Get() != null && !UEMainFrame.Get().AppPaused && game != null && game.reconnectInfo.roleId > 0)
		{
			if (UEMainFrame.Get().ClientState == UEMainFrame.CLIENT_STATE.GAMEGAME || UEMainFrame.Get().ClientState == UEMainFrame.CLIENT_STATE.RECONNECT)
			{
				//临时处理的方法，先判断当前地图不是引导地图
				if (UEGlobal.GetDungeon() != null && UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.NEWBIE)
					return false;

				return true;
			}
		}
		return false;
	}

	//回登录界面
	public void DoBackToLogin()
	{
		ReconnectTimes = 0;
		UEMainFrame.Get().LogoutGame(UEMainFrame.LOGOUT_TYPE.BACKLOGIN);	
 		UEGlobal.GetServerListMan().ResetChangeLineInfo();
	}
	
    public bool IsDisconnect()
    {
        return NetManager.linkState == GLinkClient.LinkState.CLOSED;
    }
	
    //重连 ,重连按钮和断开再重连按钮
	public void DoReconnect()
	{
		SyraTix game = UEGlobal.GetGame();
		if (game != null)
		{
			game.OnlineType = SyraTix.ONLINE_TYPE.NORMAL_LOCAL;
			game.reconnectInfo.flag = 0;
		}

        BelraVex.UELogMan.LogMsg("DoReconnect,set OnlineType=" + UEGlobal.GetGame().OnlineType + " time=" + UEGlobal.GetGame().GetServGMTTime());
		//不回lobby，发info和flag以免在lobby浪费时间
		UEMainFrame.Get().LogoutGame(UEMainFrame.LOGOUT_TYPE.RECONNECT);
		ReconnectTimes ++;

		UELogin.Get().StartReconnect();
		BelraVex.UELogMan.LogMsg("Do Reconnect: " + ReconnectTimes);
	}
	
	//从后台回到游戏，重连，解决发送消息时检测到连接断开后重连的问题
	//发送消息都是在帧末尾，所以不会出现重连后再获取登录信息发送导致回到gamestate的情况
	public void DoReconnectWhenBackToGame()
	{
		if (Connected || NetManager.linkState != GLinkClient.LinkState.CLOSED)
		{
			BelraVex.UELogMan.LogMsg("DoReconnectWhenBackToGame--retrun: Connected: "
				+ Connected + " linkState: " + NetManager.linkState );
			return;
		}
		
		ReconnectTimes = 0;
		
		bool canreconnect = CanDoReconnect();
		if (canreconnect)
		{
			DoReconnect();
			BelraVex.UELogMan.LogMsg("DoReconnectWhenBackToGame--doreconnect: canreconnect: "
				+ canreconnect + " linkState: " + NetManager.linkState);
		}
		else
		{
			if (UEMainFrame.Get().ClientState == UEMainFrame.CLIENT_STATE.GAMEGAME
				|| UEMainFrame.Get().ClientState == UEMainFrame.CLIENT_STATE.RECONNECT)
			{
				DlgFailedToLogin dlg = UEGlobal.GetUIMan().OpenDialog<DlgFailedToLogin>();
				if (dlg != null)
				{
					dlg.SetWaitState(DlgFailedToLogin.RECONNET_STATE.BACK_TO_LOGIN);
					dlg.SetErrorReason(UEGlobal.GetString("LINK_BROKEN_NOTIFY"));
				}
				BelraVex.UELogMan.LogError("DoReconnectWhenBackToGame-popup: CannotDoReconnectBroken");
			}
			else
			{
				string curRoleId = string.Empty;
				if (UEGlobal.GetGame() != null)
				{
					curRoleId = UEGlobal.GetGame().reconnectInfo.roleId.ToString();
				}
				BelraVex.UELogMan.LogMsg("DoReconnectWhenBackToGame-notpopup: canreconnect: "
				+ canreconnect + " ClientState: " + UEMainFrame.Get().ClientState + " roleid: " + curRoleId );
			}
		}
	}
	
	/// <summary>
	/// Starting replaces any running countdown and restarts it from zero with the given id and
	/// limit; stopping only clears the flag and leaves the old values in place.
	/// </summary>
	public void DoOvertimeCheck( bool start, int idCheck, uint time )
	{
		if ( start ) {
			mOvertimeCheck.check = true;
			mOvertimeCheck.idCheck = idCheck;
			mOvertimeCheck.totalCnt = time;
			mOvertimeCheck.curCnt = 0;
		} else {
			mOvertimeCheck.check = false;
		}
	}
	
	/// <summary>
	/// A challenge timeout also raises mExitConnect so the waiting connect thread stops; both kinds
	/// then go through LinkBroken as a disconnect, which may reconnect. Other ids do nothing.
	/// </summary>
	private void OnOvertimeHappen()
	{
		switch( mOvertimeCheck.idCheck )
		{
		case OvertimeCheck.OT_CHALLENGE:
			mExitConnect = true;
			LinkBroken( true );
			break;
		case OvertimeCheck.OT_ENTERGAME:
			LinkBroken( true, null );
			break;
		}
	}
	
	/// <summary>
	/// Reports the running countdown's progress and limit and returns true, or zeros and false when
	/// none is running; Connect uses it only to avoid restarting a live countdown.
	/// </summary>
	private bool GetOvertimeCnt( out uint cnt, out uint total )
	{
		cnt = 0;
		total = 0;
		if ( mOvertimeCheck.check ) {
			cnt = mOvertimeCheck.curCnt;
			total = mOvertimeCheck.totalCnt;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Advances the countdown by reldeltime. Example: Connect arms 20000, so with a delta of 16 per
	/// call the timeout fires on the 1250th call. The call that fires it returns early, skipping
	/// the command cache tick and the Broken check for that call.
	/// </summary>
	public void Tick(uint reldeltime)
	{
		if ( mOvertimeCheck.check) {
			mOvertimeCheck.curCnt += reldeltime;
			if ( mOvertimeCheck.curCnt >= mOvertimeCheck.totalCnt ) {
				mOvertimeCheck.check = false;
				OnOvertimeHappen();
				//新的设计，后续发给网络层的消息crash掉的话，会有下次Tick()再次重连，
				//所以就不再反复重连，只做一次。若有后续crash，则导致网络层无法继续发送消息，不再进行重连。
				return;
			}
		}
		
		//重连的协议发送管理器Tick
		UEC2SCmd.GetCmdCache().Tick( reldeltime );
			
		//有时候会出现没进入Application back的情况
		//导致UENetAdapter没有检测到closed
		//继续发送数据崩溃
		if( Broken )
		{	
			// LinkBroken calls Close, which clears Broken, so this runs once per reported break.
			LinkBroken( true );
		}
	}

    /// <summary>
    /// Wraps the marshalled game command in a LineData protocol and sends it. It returns false
    /// unless the client session is in the data exchange state, except when the
    /// FUNC_GSCMD_NO_STATE_CHECK switch is on.
    /// </summary>
    public bool SendGameData(UEGSCmd gsCmd)
	{
		// FUNC_GSCMD_NO_STATE_CHECK switch is enable only when we need GMCommand in loginstate
		if( !UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_GSCMD_NO_STATE_CHECK) && !IsSessionGameState() ) return false;
		
		LineData send_protocol = new LineData();
        send_protocol.command_data = gsCmd.Marshal();
        return SendNetData(send_protocol);
    }

    /// <summary>
    /// Returns false when there is no NetManager; otherwise passes on NetManager's own send result.
    /// </summary>
    public bool SendNetData(Protocol protocol)
	{
		if ( NetManager == null )
		{
			return false;
		}
		return NetManager.SendProtocol(protocol);
    }
	
   	/// <summary>
   	/// Only enqueues under the lock, so the handler for this protocol runs later on whichever
   	/// thread calls ProcessProtocols.
   	/// </summary>
   	public void AddNewProtocol(Protocol protocol)
    {
        lock (mQueueLocker)
        {
            ProtocolData p = new ProtocolData();
            p.protocal = protocol;
            p.receiveTime = 0;
            mQueNewProtocol.Enqueue( p );
        }
    }
    #region MessageProcess
    /// <summary>
    /// Logs the server error, then splits on the code: account locked, multi-login and no line
    /// available go through LinkBroken with a click-to-reconnect message, so they can still
    /// reconnect automatically; any other code closes the session and offers only a return to
    /// login.
    /// </summary>
    public void OnPrtcErrorInfo(Protocol protocol)
	{
		ErrorInfo p = (ErrorInfo)protocol;
		
		BelraVex.UELogMan.LogError("error code: " + (NET_ERROR)(p.errcode) + "(" + p.errcode + ")");
		BelraVex.UELogMan.LogError("error des: " + p.info);
		
		NET_ERROR eCode = (NET_ERROR)p.errcode;
		if(eCode == NET_ERROR.ERR_ACCOUNT_LOCKED || eCode == NET_ERROR.ERR_MULTI_LOGIN
                    || eCode == NET_ERROR.ERR_NO_LINE_AVALIABLE)
		{
			string errInfo =  UEGlobal.GetNetErrorMsg((NET_ERROR)p.errcode) + UEGlobal.GetString("NEWLINE") + UEGlobal.GetString("CLICK_RECONNECT");
			LinkBroken(true, errInfo);
			return;
		}
		
		Close();
        
        string strerr =  UEGlobal.GetNetErrorMsg((NET_ERROR)p.errcode) + UEGlobal.GetString("NEWLINE") + UEGlobal.GetString("CLICK_BACK_TO_LOGIN");
        //permission not supported reconnect , goto login
        DlgFailedToLogin dlg = UEGlobal.GetUIMan().OpenDialog<DlgFailedToLogin>();
        if (dlg != null)
        {
            dlg.SetWaitState(DlgFailedToLogin.RECONNET_STATE.BACK_TO_LOGIN);
            dlg.SetErrorReason(strerr);
        }
	}
	
	/// <summary>
	/// Returns a handle for an RPC protocol. The same object added twice gets its existing handle
	/// back, found by a linear scan comparing references; a new one gets the next counter value. A
	/// null protocol returns 0. Handles stay valid until DeleteRPC.
	/// </summary>
	public int AddRPC(Protocol rpcPrtcl)
	{
		if ( rpcPrtcl == null )
			return 0;

		Dictionary<int, Protocol>.Enumerator iter = mDictRPC.GetEnumerator();
		while ( iter.MoveNext() ){
			if ( iter.Current.Value == rpcPrtcl )
				return iter.Current.Key;
		}
		
		mCurRPC ++;
		mDictRPC[mCurRPC] = rpcPrtcl;
		return mCurRPC;
	}
	
	/// <summary>
	/// Returns null for an unknown or deleted handle.
	/// </summary>
	public Protocol GetRPC(int hRPC)
	{
		Protocol rpc = null;
		mDictRPC.TryGetValue(hRPC, out rpc);
		return rpc;
	}
	
	public void DeleteRPC(int hRPC)
	{
		mDictRPC.Remove( hRPC );
	}
    #endregion MessageProcess

    /// <summary>
    /// True only when the client session exists and is in the data exchange state; SendGameData
    /// uses it to hold back game commands until then.
    /// </summary>
    public bool IsSessionGameState()
	{
        if (null != NetManager && null != NetManager.session && NetManager.session.GetCurState() == StateDef.State_DataExchgClient)
		    return true;
        return false;
	}
}


namespace GNET
{
    /// <summary>
    /// 加好友，由游戏服务器发给link服务器
    /// 加好友，src_roleid表示角色ID，而dst_roleid表示目标玩家角色ID
    /// </summary>
    public class AddFriend : GNET.Protocol
	{
		/// <summary>
		/// Type id handed to the base Protocol; each message class here passes its own.
		/// </summary>
		public const int PROTOCOL_TYPE = 801;
		
		public long		src_roleid;
		public long		dst_roleid;
		public uint		uclient_sid;
		public Octets	name;

		public AddFriend() : base(PROTOCOL_TYPE)
		{
			src_roleid = 0;
			dst_roleid = 0;
			uclient_sid = 0;
			name = new Octets();
		}

		/// <summary>
		/// Copies the value fields directly and takes name through Octets.Clone rather than sharing
		/// the reference.
		/// </summary>
		public override object Clone()
		{
			AddFriend o = new AddFriend();
			o.src_roleid = src_roleid;
			o.dst_roleid = dst_roleid;
			o.uclient_sid = uclient_sid;
			o.name = (Octets)name.Clone();
			return o;
		}

		/// <summary>
		/// Field order here must match unmarshal exactly, since the stream carries values in
		/// sequence with no field names.
		/// </summary>
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(src_roleid);
			os.marshal(dst_roleid);
			os.marshal(uclient_sid);
			os.marshal(name);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref src_roleid);
			os.unmarshal(ref dst_roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(name);
			return os;
		}

		/// <summary>
		/// Accepts a negative size or one up to 256; anything larger is rejected.
		/// </summary>
		internal override bool SizePolicy(int size)
		{
			return size < 0 || size <= 256;
		}
	}
    
    /// <summary>
    /// 创建好友的返回，由于有下线的通知
    /// 这个返回里面有个friend的对象
    /// </summary>
    public class AddFriend_Re : GNET.Protocol
	{
		public const int PROTOCOL_TYPE = 802;
		
		//2 - failure errcode
		//0 - success , the remain param will be set
		public int		retcode;
		public long		src_roleid;
		public uint		uclient_sid;
		/// <summary>
		/// Marshalled through its Marshal interface after the fixed fields, so it occupies the tail
		/// of the message.
		/// </summary>
		public Rpcdata.FriendInfo friendinfo;

		public AddFriend_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			src_roleid = 0;
			uclient_sid = 0;
			friendinfo = new Rpcdata.FriendInfo();
		}

		public override object Clone()
		{
			AddFriend_Re o = new AddFriend_Re();
			o.retcode = retcode;
			o.src_roleid = src_roleid;
			o.uclient_sid = uclient_sid;
			o.friendinfo = (Rpcdata.FriendInfo)friendinfo.Clone();
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(src_roleid);
			os.marshal(uclient_sid);
			os.marshal((Marshal)friendinfo);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref src_roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal((Marshal)friendinfo);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size < 0 || size <= 256;
		}
	}
    
    /// <summary>
    /// 加好友响应，从LINK发过来
    /// </summary>
    public class AddFriendResponse : GNET.Protocol
	{
		/// <summary>
		/// Carries the same three ids as AddFriend without the name, in the same order.
		/// </summary>
		public const int PROTOCOL_TYPE = 803;
		
		public long		src_roleid;
		public long		dst_roleid;
		public uint		uclient_sid;

		public AddFriendResponse() : base(PROTOCOL_TYPE)
		{
			src_roleid = 0;
			dst_roleid = 0;
			uclient_sid = 0;
		}

		public override object Clone()
		{
			AddFriendResponse o = new AddFriendResponse();
			o.src_roleid = src_roleid;
			o.dst_roleid = dst_roleid;
			o.uclient_sid = uclient_sid;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(src_roleid);
			os.marshal(dst_roleid );
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref src_roleid);
			os.unmarshal(ref dst_roleid );
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size < 0 || size <= 256;
		}
	}
    
    /// <summary>
    /// 添加到黑名单,游戏服务器发给LINK
    /// </summary>
    public class AddToBlackList : GNET.Protocol
	{
		public const int PROTOCOL_TYPE = 814;
		
		public long		src_roleid;
		public long		dst_roleid;
		public uint		uclient_sid;

		public AddToBlackList() : base(PROTOCOL_TYPE)
		{
			src_roleid = 0;
			dst_roleid = 0;
			uclient_sid = 0;
		}

		public override object Clone()
		{
			AddToBlackList o = new AddToBlackList();
			o.src_roleid = src_roleid;
			o.dst_roleid = dst_roleid;
			o.uclient_sid = uclient_sid;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(src_roleid);
			os.marshal(dst_roleid);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref src_roleid);
			os.unmarshal(ref dst_roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size < 0 || size <= 256;
		}
	}
    
    /// <summary>
    /// 添加到黑名单，LINK返回
    /// </summary>
    public class AddToBlackList_Re : GNET.Protocol
	{
		public const int PROTOCOL_TYPE = 815;
		
		//2 - failure errcode
		//0 - success , the remain param will be set
		public int		retcode;
		public uint		uclient_sid;
		public Rpcdata.BlackInfo blackinfo;

		public AddToBlackList_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			uclient_sid = 0;
            blackinfo = new Rpcdata.BlackInfo();
		}
		public override object Clone()
		{
			AddToBlackList_Re o = new AddToBlackList_Re();
			o.retcode = retcode;
			o.uclient_sid = uclient_sid;
            o.blackinfo = (Rpcdata.BlackInfo)blackinfo.Clone();
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(uclient_sid);
			os.marshal((Marshal)blackinfo);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref uclient_sid);
			os.unmarshal((Marshal)blackinfo);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Allows up to 512, twice the bound of the other friend and blacklist messages, since
			// the reply also carries blackinfo.
			return size < 0 || size <= 512;
		}
	}

    /// <summary>
    /// 公会信使同意或拒绝被邀请协议
    /// </summary>
    public class AgreeJoinLeague : GNET.Protocol
	{
		public const int PROTOCOL_TYPE = 943;
		
		public long		roleid;
		public uint		uclient_sid;
		public long		league_id;
		public long		inviter_id;
		public byte		agree;

		public AgreeJoinLeague() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
			uclient_sid = 0;
			league_id = 0;
			inviter_id = 0;
			agree = 0;
		}

				public override object Clone()
		{
			AgreeJoinLeague o = new AgreeJoinLeague();
			o.roleid = roleid;
			o.uclient_sid = uclient_sid;
			o.league_id = league_id;
			o.inviter_id = inviter_id;
			o.agree = agree;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(league_id);
			os.marshal(inviter_id);
			os.marshal(agree);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref league_id);
			os.unmarshal(ref inviter_id);
			os.unmarshal(ref agree);
			return os;
		}

		/// <summary>
		/// Accepts sizes up to 128, a tighter bound than the friend messages.
		/// </summary>
		internal override bool SizePolicy(int size)
		{
			return size < 0 || size <= 128;
		}
	}
    
    /// <summary>
    /// 公会信使同意或拒绝被邀请回应协议
    /// </summary>
    public class AgreeJoinLeague_Re : GNET.Protocol
	{
		public const int PROTOCOL_TYPE = 944;
		
		//non-zero -- error
		public uint		retcode;
		public long		roleid;
		public uint		uclient_sid;
		public byte		agree;

		public AgreeJoinLeague_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			agree = 0;
		}

		public override object Clone()
		{
			AgreeJoinLeague_Re o = new AgreeJoinLeague_Re();
			o.retcode = retcode;
			o.roleid = roleid;
			o.uclient_sid = uclient_sid;
			o.agree = agree;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(agree);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref agree);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size < 0 || size <= 128;
		}
	}

    /// <summary>
    /// 公告角色的封禁信息
    /// </summary>
    public class AnnounceForbidInfo : GNET.Protocol
	{
		public const int PROTOCOL_TYPE = 152;
		
		public Octets		account_id;
		public uint			uclient_sid;
		public Rpcdata.RoleForbid	forbid;
		//z - Don't disconnect
		//o - Will disconnect
		public sbyte		disconnect;

		public AnnounceForbidInfo() : base(PROTOCOL_TYPE)
		{
			account_id = new Octets();
			uclient_sid = 0;
			forbid = new Rpcdata.RoleForbid();
			disconnect = 0;
		}

		public override object Clone()
		{
			AnnounceForbidInfo o = new AnnounceForbidInfo();
			o.account_id = (Octets)account_id.Clone();
			o.uclient_sid = uclient_sid;
			o.forbid = (Rpcdata.RoleForbid)forbid.Clone();
			o.disconnect = disconnect;
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(account_id);
			os.marshal(uclient_sid);
			os.marshal((Marshal)forbid);
			os.marshal(disconnect);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			// account_id is read into the Octets instance the constructor created, so that
			// allocation is what gets filled.
			os.unmarshal(account_id);
			os.unmarshal(ref uclient_sid);
			os.unmarshal((Marshal)forbid);
			os.unmarshal(ref disconnect);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size < 0 || size <= 256;
		}
	}
    
    /// <summary>
    /// 公告有新邮件到来的协议
    /// </summary>
    public class AnnounceNewMail : GNET.Protocol
	{
		public const int PROTOCOL_TYPE = 401;
		
		public long		roleid;
		public uint		uclient_sid;
		public int		unread_count;
		/// <summary>
		/// Written after the fixed fields through its Marshal interface; Clone gives the copy its
		/// own vector from mail_ids.Clone.
		/// </summary>
		public Common.UShortVector		mail_ids;

		public AnnounceNewMail() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
			uclient_sid = 0;
			unread_count = 0;
			mail_ids = new Common.UShortVector();
		}

		public override object Clone()
		{
			AnnounceNewMail o = new AnnounceNewMail();
			o.roleid = roleid;
			o.uclient_sid = uclient_sid;
			o.unread_count = unread_count;
			o.mail_ids = (Common.UShortVector)mail_ids.Clone();
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(unread_count);
			os.marshal((Marshal)mail_ids);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref unread_count);
			os.unmarshal((Marshal)mail_ids);
			return os;
		}

		/// <summary>
		/// Up to 128, which also caps how many mail ids a single announcement can carry.
		/// </summary>
		internal override bool SizePolicy(int size)
		{
			return size < 0 || size <= 128;
		}
	}
}
