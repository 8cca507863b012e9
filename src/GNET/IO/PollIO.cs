/*
 * Connects polled sockets to session objects that buffer and transform traffic. NetSession keeps
 * an input buffer, a decoded-input buffer and an output buffer, plus one Security object per
 * direction. Output runs outgoing data through the output Security and appends it; Input runs raw
 * received bytes through the input Security into the decoded buffer. NetIO forwards its close to
 * its session, and PassiveIO listens on a socket, cloning its prototype session for each accepted
 * connection and registering a StreamIO for it. Closing takes two steps: Close only sets a flag,
 * and the poll side later closes the socket and sets closed.
 */
using System;
using System.Net.Sockets;
using System.Net;
using GNET.Common;

namespace GNET.IO
{
	public abstract class NetIO : PollIO
	{
		internal NetSession session;
		internal NetIO(Socket sc, NetSession s) : base(sc) { session = s; }
		internal override bool Close() { session.OnClose(); return true; }
	}

	public abstract class NetSession : ICloneable
	{
		internal Octets ibuffer;						// 输入缓冲区
		internal Octets obuffer;						// 输出缓冲区
		internal Octets isecbuf;						// 输入解密缓冲区
		internal Common.Security.Security isec;			// 输入加/解密器
		internal Common.Security.Security osec;			// 输出加/解密器
		internal bool closing;							// 关闭该Session设置的变量
		internal bool closed;							// 端口真正关闭的变量
		internal IPEndPoint peeraddress;				// 端点地址
		internal PollIO assoc_io = null;				// 关连的PollIo
		public bool   isCloseManually = false;          // 由用户手动的关闭
		private static readonly int DEFAULTIOBUF = 8192;		/* about 8 max-size pdu */
		private static readonly int INPUT_BUFFER_MAX = 65535;
		private static readonly int OUTPUT_BUFFER_MAX = 65535;

		// 线程同步临界区对象
		// 这是一个锁关键避免同时执行OnRecv,OnSend,setPeerAddress，getPeerAddress
		internal object ilock = new object();
		public NetSession()
		{
			ibuffer = new Octets(DEFAULTIOBUF);
			obuffer = new Octets(DEFAULTIOBUF);
			isecbuf = new Octets(DEFAULTIOBUF);
			isec = GNET.Common.Security.Security.Create("NULLSECURITY");
			osec = GNET.Common.Security.Security.Create("NULLSECURITY");
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="isize">IO的起始大小</param>
		/// <param name="osize">SEC的起始大小</param>
		/// <param name="ssize"></param>
		/// <param name="ise">输入端加/解密器</param>
		/// <param name="ose">输出端加/解密器</param>
		protected NetSession(int isize, int osize, int ssize, Common.Security.Security ise, Common.Security.Security ose)
		{
			ibuffer = new Octets(isize);
			obuffer = new Octets(osize);
			isecbuf = new Octets(ssize);
			// The session keeps whatever Clone returns, not the Security objects passed in.
			isec = (GNET.Common.Security.Security)ise.Clone();
			osec = (GNET.Common.Security.Security)ose.Clone();
		}

		/// <summary>
		/// 设置端点地址
		/// </summary>
		/// <param name="peer">端点</param>
		public void setPeerAddress(IPEndPoint peer)
		{
			lock (ilock) { peeraddress = peer; }
		}

		/// <summary>
		/// 返回端点地址
		/// </summary>
		/// <returns>端点</returns>
		public IPEndPoint getPeerAddress()
		{
			lock (ilock) { return peeraddress; }
		}
		/// <summary>
		/// 输出数据
		/// </summary>
		/// <param name="os">字节流</param>
		/// <returns>成功或者失败</returns>
		internal bool Output(Octets data)
		{
			// Writes are all-or-nothing. With capacity 8192 and 8000 bytes queued, a 300-byte
			// chunk gives 8300 > 8192 and is refused whole. Because the check comes first, refused
			// data never reaches osec.Update.
			if (data.size() + obuffer.size() > obuffer.capacity())
				return false;
			osec.Update(data);
			obuffer.insert(obuffer.size(), data);
			return true;
		}

		/// <summary>
		/// 入口数据
		/// </summary>
		/// <returns>字节流</returns>
		internal Octets Input()
		{
			// isecbuf keeps accumulating decoded bytes across calls until the caller consumes
			// them, and the returned object is that buffer itself. ibuffer is emptied so the same
			// raw bytes are not decoded twice.
			isec.Update(ibuffer);
			isecbuf.insert(isecbuf.size(), ibuffer);
			ibuffer.clear();
			return isecbuf;
		}
		/// <summary>
		/// 设置入口处理函数
		/// </summary>
		/// <param name="type">类型</param>
		/// <param name="key">键值</param>
		internal void SetISecurity(string type, Octets key)
		{
			lock (ilock)
			{
				// The input Security is replaced under ilock, so the peer-address accessors and
				// other holders of that lock never run during the swap.
				isec = Common.Security.Security.Create(type);
				isec.SetParameter(key);
			}
		}
		/// <summary>
		/// 设置出口接出函数
		/// </summary>
		/// <param name="type">类型</param>
		/// <param name="key">键值</param>
		internal void SetOSecurity(string type, Octets key)
		{
			lock (ilock)
			{
				osec = Common.Security.Security.Create(type);
				osec.SetParameter(key);
			}
		}
		public void InitSession()
		{
			ibuffer.reserve(INPUT_BUFFER_MAX);
			obuffer.reserve(OUTPUT_BUFFER_MAX);
			SetISecurity(string.Empty, new Octets());
			SetOSecurity(string.Empty, new Octets());
		}
		/// <summary>
		/// Only flags the session. The socket is closed later by the poll side, as
		/// PassiveIO.UpdateEvent does, and that side then sets closed.
		/// </summary>
		internal void Close() { closing = true; }
		/// <summary>
		/// 手动关闭会话 for LoginManager
		/// </summary>
		internal void CloseManually() 
		{
			closing = true;
			isCloseManually = true;
		}
		public virtual void OnAbort() { }
		public virtual IPEndPoint OnCheckAddress(IPEndPoint sa) { return sa; }
		internal abstract void OnRecv();
		internal abstract void OnSend();
		internal abstract void OnOpen();
		internal abstract void OnClose();
		public abstract string Identification();
		internal abstract bool NoMoreData();
		public abstract object Clone();

	}

	public class PassiveIO : PollIO
	{
		private NetSession assoc_session = null;
		private Type type;
		private enum Type { STREAM, DGRAM }
		private PassiveIO(Socket ssc, NetSession session, Type t) : base(ssc)
		{
			type = t;
			session.InitSession();		// session里的加密函数设定
			assoc_session = session;
		}

		protected override uint UpdateEvent()
		{
			uint epol_event = 0;

			// When the session is closing, the channel is closed here. closed is set only if Close
			// did not throw; a failure is swallowed, yet the closing event flag is still returned.
			if (assoc_session.closing)
			{
				try
				{
					channel.Close();
					assoc_session.closed = true;
				}
				catch (Exception)
				{

				}
                PollEvent.AddEvent(ref epol_event, 4u);
			}
			else
                PollEvent.AddEvent(ref epol_event, 1u);
			return epol_event;
		}

		internal override void PollIn()
		{
			// Only stream listeners accept; for DGRAM this method does nothing.
			if (type == Type.STREAM)
				try
				{
					Socket sc = channel.Accept();
					// Each accepted connection gets its own session cloned from the prototype,
					// tagged with the remote endpoint and handed to a new StreamIO registered
					// through PollIO.register.
					NetSession cs = (NetSession)assoc_session.Clone();
					cs.setPeerAddress((IPEndPoint)sc.RemoteEndPoint);
					PollIO.register(new StreamIO(sc, cs));
				}
				catch (Exception e)
				{
					// Any failure in accept, clone or registration is logged, stack trace first
					// and then message, and is not rethrown.
					BelraVex.UELogMan.LogError (e.StackTrace, BelraVex.LoggerFile.LF_DEFAULT);
                    BelraVex.UELogMan.LogError(e.Message, BelraVex.LoggerFile.LF_DEFAULT);
				}
		}

		public static PassiveIO Open(NetSession assoc_session)
		{
			return null;
		}
	}
}
