/*
 * Keeps the client's one link session to the server and tracks it through linkState: Connect sets
 * CONNECTING and starts an active connection, ChangeState moves to KEEPING when the session enters
 * the select-role or data-exchange state, and OnDelSession or Disconnect return it to CLOSED.
 * Session callbacks store or clear the session under _locker and report events to at most one
 * attached IOCallback. Once a key exchange sets OutKeyUpdated, Update sends a PingCounter on every
 * call and a KeepAlive on every 15th, and the replies feed _ping and the game's ping statistics.
 * Other received protocols go to the game session and are buffered until one exists. SetupResponse
 * must run before SetupKeyExchange, because its HMAC result, kept in _nonce, keys both stream
 * keys.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using GNET;
using GNET.IO;
using GNET.Common;
using GNET.Common.Security;
using BelraVex;
using ProtocolType = GNET.GLinkClient.IOCallback;

namespace GNET
{
    public class GLinkClient : Manager
    {
        public delegate int IOCallback(Session session, int evt);
        /// <summary>
        /// Built when the class is first used, and returned by GetInstance; ConnectTo hands this
        /// instance, not this, to Protocol.Client.
        /// </summary>
        private static readonly GLinkClient instance = new GLinkClient();
       
		/// <summary>
		/// Serializes the session callbacks, Update and Connect over session, linkState and
		/// OutKeyUpdated.
		/// </summary>
		private Object _locker = new Object();
		private SyraTix mGame;
		/// <summary>
		/// Round trip in milliseconds of the last KeepAlive reply; it stays 100 until a reply
		/// arrives.
		/// </summary>
		uint _ping;
        private uint _lastSend;
        private uint _lastRecv;
		/// <summary>
		/// Counts Update calls, including those that send nothing, to space KeepAlive sends 15
		/// calls apart.
		/// </summary>
		long _aliveCnt;
		/// <summary>
		/// Holds the HMAC-MD5 login response from SetupResponse, which SetupKeyExchange later uses
		/// as the HMAC key.
		/// </summary>
		Octets _nonce = new Octets();
		IOCallback _callback;
		const long DISCONNECT_TIMEOUT_MS = 30 * 1000;

		/// <summary>
		/// Game protocols that arrived while no game session existed; they are replayed in arrival
		/// order ahead of the next one.
		/// </summary>
		List<Protocol> _delayedProtocolList = new List<Protocol>();

		public enum LinkState
		{
			CLOSED,
			CONNECTING,
			KEEPING
		}
		
		public LinkState linkState{ set; get;}
        /// <summary>
        /// True once an outgoing stream key is installed; it gates all sends in Update and is
        /// cleared when the session is deleted.
        /// </summary>
        public bool OutKeyUpdated { set; get; }

		public GLinkClient()
		{
            this._ping = 100;

            this._callback = null;

			linkState = LinkState.CLOSED;
            OutKeyUpdated = false;

			//attach this object to watchdog
			GNET.Common.WatchDog.Attach(this);
		}

	    public static GLinkClient GetInstance()
	    {
	        return instance;
	    }

		public int idZone{ get; set;}

        public Session session { get; private set; }
		
		/// <summary>
		/// Replaces any callback already attached, so only the latest receiver gets events.
		/// </summary>
		public void Attach(IOCallback callback) { _callback = callback; }
		public void Detach() { _callback = null; }
		
		//协议处理函数(下面四个函数都在线程pollio里调用)，
		//不能删除已经加入的协议，
		//可以自己开线程
	    protected internal override void OnAddSession(Session session )
	    {
	        lock (_locker)
	        {
                UELogMan.LogMsg("GLinkClient::OnAddSession", LoggerFile.LF_DEFAULT);
	            this.session = session;
	            // The add event fires only during a Connect attempt, so a session added in any
	            // other state is stored silently.
	            if (_callback != null && linkState == LinkState.CONNECTING) 
	                _callback(session, GNetDef.EVENT_ADDSESSION);	//触发连接事件
	        }
	    }

        protected internal override void OnDelSession(Session session)
        {
            lock(_locker)
            {
                // A deletion for a session other than the current one, such as one replaced by a
                // later Connect, changes no state.
                if (session != this.session)
                {
                    UELogMan.LogMsg("OnDelSession session != this.session", LoggerFile.LF_DEFAULT);
                    return;
                }

                if (this.session != null)
                {
                    UELogMan.LogMsg("GLinkClient::OnDelSession " + this.session.getPeerAddress(), LoggerFile.LF_DEFAULT);
                }
                this.session = null;
                linkState = LinkState.CLOSED;
                OutKeyUpdated = false;
                // Deletions of a session flagged isCloseManually reset state but raise no event.
                if (null != _callback && !session.isCloseManually)
                {
                    _callback(session, GNetDef.EVENT_DELSESSION);	//触发断开事件
                }
            }
        }

	    protected internal override void OnAbortSession(Session session)
	    {
	        lock (_locker)
	        {
                if (this.session != null)
                {
                    UELogMan.LogMsg("GLinkClient::OnAbortSession " + this.session.getPeerAddress(), LoggerFile.LF_DEFAULT);
                }
	            // An abort clears the session but leaves linkState as it is, and reports only when
	            // the link had reached KEEPING.
	            this.session = null;
				if(_callback!=null && linkState == LinkState.KEEPING )
	            	_callback(session, GNetDef.EVENT_ABORTSESSION);	//触发中断事件
	        }
	    }

	    public override string Identification()
	    {
	        return "GLinkClient";
	    }
	
		public override void Update()
		{
			lock(_locker)
			{
                if (OutKeyUpdated)
                {
                    if (linkState == LinkState.KEEPING
                       || linkState == LinkState.CONNECTING)
                    {
                        PingCounter ping = new PingCounter();
                        ping.counter = UETimeUtil.GetMilliSecond();
                        Send(session, ping);
                    }
                }
					
                if (OutKeyUpdated)
                {
                    if (linkState == LinkState.KEEPING
                        || linkState == LinkState.CONNECTING)
                    {
                        //发送Ping
                        if (_aliveCnt % 15 == 0)
                        {
                            _lastSend = UETimeUtil.GetMilliSecond();
                            KeepAlive alive = new KeepAlive();
                            Send(session, alive);
                        }
                    }
                }
				
                _aliveCnt++;
			}
		}

		public void Disconnect()
		{
			//断开主动连接和侦听、主动连接和侦听的别的状态，正在连接的别的状态

            if (session == null)
            {
                return;
            }
            // Closing only starts the teardown; linkState turns CLOSED later, when OnDelSession
            // runs for this session.
            CloseSession(session);

            // 等待协议结果
            long curT = (long)((float)UETimeUtil.GetMilliSecond() + 0.5f);
            long tpass = 0;
            do
            {
                Thread.Sleep(100);
                // Polls every 100 ms and gives up once more than 5000 ms have passed since the
                // close.
                tpass = (long)((float)UETimeUtil.GetMilliSecond() + 0.5f) - curT;

                if (tpass > 5000)
                    break;

            } while (linkState != LinkState.CLOSED);

            // After the timeout the state is forced to CLOSED, so a caller can Connect again even
            // if no deletion callback came.
            if (linkState != LinkState.CLOSED)
            {
                linkState = LinkState.CLOSED;
                UELogMan.LogError("ssssssssssssssssssssss Disconnect and linkState != LinkState.CLOSED", LoggerFile.LF_DEFAULT);
            }
		}

		public bool Connect(string host, ushort port)
		{
			lock(_locker)
			{
				// The session is cleared before the attempt, so OnAddSession stores the new one
				// and the add event sees CONNECTING.
				session = null;
                linkState = LinkState.CONNECTING;
				return ConnectTo(host, port);		//主动连接加入线程
			}
		}
		
		public bool ConnectTo(string host, ushort port)
		{
			try
			{
				HostName = host;
				Port = port;
                ActiveIO packio = Protocol.Client(GetInstance());
				
				// PollIO is started only when Protocol.Client returns an object whose net session
				// is valid; otherwise, or on an exception, the result is false.
				if (packio != null && packio.IsNetSessionValid())
				{
					PollIO.Init();
				}
				else
				{
					return false;
				}
			}
			catch (Exception e)
			{
                UELogMan.LogMsg(e.Message.ToString(), LoggerFile.LF_DEFAULT);
				return false;
			}
			
			return true;
		}

		public override bool ChangeState(Session session, State newState)
		{
			// Only these two target states promote the link, and only out of CONNECTING;
			// base.ChangeState still runs in every case.
			if(newState == StateDef.State_SelectRoleClient || newState == StateDef.State_DataExchgClient)
			{
                if (linkState == LinkState.CONNECTING)
                    linkState = LinkState.KEEPING;
			}
	
			return base.ChangeState( session, newState);
		}
		
		/// <summary>
		/// Returns false when there is no session or Send fails, logging the protocol type in the
		/// second case.
		/// </summary>
		public bool SendProtocol(Protocol protocol)
        {
            if (session == null)
            {
                return false;
            }

            if( !Send( session, protocol ) )
            {
                UELogMan.LogMsg("Protocol Send Error: " + protocol.getProtocolType(), LoggerFile.LF_DEFAULT);
                return false;
            }
			return true;
		}
		
		public override void OnRecvProtocol(Session session, Protocol protocol )
		{
			// Protocols from a session that is no longer current are dropped.
			if( protocol == null || session != this.session )
				return;

			if( protocol.getProtocolType() == KeepAlive.PROTOCOL_TYPE )
			{
                _lastRecv = UETimeUtil.GetMilliSecond();
                // The reply time minus the time of the last KeepAlive send; for example, a send at
                // 1000 and a reply at 1080 give a _ping of 80.
                _ping = _lastRecv - _lastSend;
			}
			else if (protocol.getProtocolType() == PingCounter.PROTOCOL_TYPE)
			{
				_lastRecv = UETimeUtil.GetMilliSecond();
                PingCounter ping = protocol as PingCounter;
                SyraTix game = UEGlobal.GetGame();
                if (ping != null && game != null && ping != null)
                {
                    // The server echoes the counter stamped in Update, so this difference is the
                    // round trip of that PingCounter.
                    game.LocalInfo.AddPing(_lastRecv - ping.counter);
                }
			}
			else
			{             
                UESession eSession = null;
                SyraTix game = object.ReferenceEquals(UEMainFrame.Get(), null) ? null : UEMainFrame.Get().Game;
                if (!object.ReferenceEquals(null, game))
                {
                    eSession = game.GameSession;
                }
                if (!object.ReferenceEquals(null, eSession))
                {
                    // Buffered protocols are handed over before the current one, and the buffer is
                    // emptied, which keeps arrival order.
                    if (_delayedProtocolList.Count > 0)
                    {
                        for (int i = 0; i < _delayedProtocolList.Count; ++i)
                        {
                            eSession.AddNewProtocol(_delayedProtocolList[i]);
                        }
                        _delayedProtocolList.Clear();
                    }
                    eSession.AddNewProtocol(protocol);
                }
                else
                {
                    _delayedProtocolList.Add(protocol);
                }
			}
		}

        /// <summary>
        /// The MD5 of name followed by pwd becomes the HMAC-MD5 key for the server nonce; the
        /// digest goes into res.response and is kept in _nonce.
        /// </summary>
        public void SetupResponse(ref Response res, Octets name, Octets pwd, Octets nonce)
        {
			nonce.dump();
			
            MD5Hash md5 = new MD5Hash();
            md5.Update(name);
			md5.Update(pwd);

			Octets pwdhash = new Octets();
			pwdhash = md5.Final(pwdhash);

			HMAC_MD5Hash hmacmd5 = new HMAC_MD5Hash();
			hmacmd5.SetParameter(pwdhash);
			hmacmd5.Update(nonce);
			res.response = hmacmd5.Final(res.response);
			res.accountname = new Octets(name);
			
			_nonce = res.response;
        }

		/// <summary>
		/// Computes HMAC-MD5 keyed by pwd over nonce, with key passed as the output buffer to
		/// Final.
		/// </summary>
		private Octets GenerateKey( Octets pwd, Octets nonce, Octets key)
		{
			HMAC_MD5Hash hmacmd5 = new HMAC_MD5Hash();
			hmacmd5.SetParameter( pwd );
			hmacmd5.Update( nonce );
			return hmacmd5.Final( key );
		}

        /// <summary>
        /// Both keys are HMACs keyed by _nonce over kexg.nonce; the incoming key is computed after
        /// the resize(16) call, so it uses whatever kexg.nonce holds by then.
        /// </summary>
        public void SetupKeyExchange(ref KeyExchange kexg, ref Octets osKey, ref Octets isKey)
        {
            Octets key = new Octets();
            osKey = GenerateKey(_nonce, kexg.nonce, key);
            SetOSecurity(session, "ARCFOURSECURITY", osKey);
            GNET.Common.Security.Random r = new GNET.Common.Security.Random();
            r.Update(kexg.nonce.resize(16));

            key = new Octets();
            isKey = GenerateKey(_nonce, kexg.nonce, key);
            SetISecurity(session, "DECOMPRESSARCFOURSECURITY", isKey);

            // Setting this lets Update start sending pings and KeepAlives.
            OutKeyUpdated = true;
        }

        /// <summary>
        /// Installs the outgoing key kept on UELogin instead of deriving a new one; only this
        /// method, not SetInKeyExchange, sets OutKeyUpdated.
        /// </summary>
        public void SetOutKeyExchange()
        {
            SetOSecurity(session, "ARCFOURSECURITY", UELogin.Get().osKey);
            OutKeyUpdated = true;
        }

        public void SetInKeyExchange()
        {
            SetISecurity(session, "DECOMPRESSARCFOURSECURITY", UELogin.Get().isKey);
        }
    }

    /// <summary>
    /// Event codes passed as evt to IOCallback; GLinkClient raises only the add, delete and abort
    /// codes, and HANDLE_BEGIN and HANDLE_END share the value -1.
    /// </summary>
    public class GNetDef
    {
        public const int EVENT_ADDSESSION = 1;
        public const int EVENT_DELSESSION = 2;
        public const int EVENT_ABORTSESSION = 3;
        public const int EVENT_PINGRETURN = 4;
        public const int EVENT_DISCONNECT = 5;
        public const int EVENT_TIMEOUT = 6;
        public const int EVENT_CONNFAIL = 7;
        public const int EVENT_ERROR = 8;
        public const int HANDLE_BEGIN = -1;
        public const int HANDLE_END = -1;
        public const int SID_INVALID = 0;
    }
}
