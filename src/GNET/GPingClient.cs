/*
 * Has the same singleton and attach/detach shape as GLinkClient, but its session callbacks only
 * take and release mLocker, Update and Disconnect do nothing, Connect always returns false without
 * connecting, and received protocols are discarded. Only ConnectTo does real work: it stores the
 * host and port and asks Protocol.Client for a connection.
 */
using System;
using ProtocolType = GNET.GPingClient.IOCallback;
using GNET;
using GNET.IO;

namespace GNET
{
    public class GPingClient : GNET.IO.Manager
    {
        public delegate int IOCallback(GNET.IO.Session session, int evt);
        static readonly GPingClient mInstance = new GPingClient();

		IOCallback mCallback;
		object mLocker = new Object();

		public static GPingClient GetInstance()
		{
			return mInstance;
		}
		
		public void Attach(IOCallback callback) { mCallback = callback; }
		public void Detach() { mCallback = null; }
		
		//协议处理函数(下面四个函数都在线程pollio里调用)，
		//不能删除已经加入的协议，
		//可以自己开线程
		protected internal override void OnAddSession(GNET.IO.Session session)
		{
			lock(mLocker)
			{
			}
		}

        protected internal override void OnDelSession(GNET.IO.Session session)
        {
			lock(mLocker)
			{
			}
        }

	    protected internal override void OnAbortSession(GNET.IO.Session session)
	    {
			lock(mLocker)
			{
			}
	    }

	    public override string Identification()
	    {
	        return "GLinkClient";
	    }
	
		public override void Update()
		{
		}

		public void Disconnect()
		{
		}

		public bool Connect(string host, ushort port)
		{
			lock(mLocker)
			{
			}
			return false;
		}
		
		public bool ConnectTo(string host, ushort port)
		{
			try
			{
				HostName = host;
				Port = port;
				// Unlike GLinkClient, success needs only a non-null result, and PollIO is then
				// started; a null result or an exception, which is logged, gives false.
				if(Protocol.Client(this)!=null)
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
                BelraVex.UELogMan.LogMsg(e.Message.ToString(), BelraVex.LoggerFile.LF_DEFAULT);
				return false;
			}
			
			return true;
		}
		
		public override void OnRecvProtocol(GNET.IO.Session session, Protocol protocol )
		{
			if( protocol == null )
				return;
		}
    }
}
