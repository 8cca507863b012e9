using System;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace GNET.IO
{
    /// <summary>
    /// A connection being made. When the connect completes, a StreamIO takes the socket over (its
    /// session then reports OnAddSession); when it fails the session reports OnAbortSession.
    /// </summary>
    public class ActiveIO : PollIO
    {
        private NetSession mSession;
        private Task mConnect;
        private bool mFailed;

        private ActiveIO(Socket sc, NetSession session, Task connect) : base(sc)
        {
            mSession = session;
            mConnect = connect;
        }

        public static ActiveIO Open(NetSession session, string host, int port)
        {
            Socket sc = new Socket(SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
            Task connect = sc.ConnectAsync(host, port);
            ActiveIO io = new ActiveIO(sc, session, connect);
            PollIO.register(io);
            return io;
        }

        /// <summary>
        /// False once the connect has failed.
        /// </summary>
        public bool IsNetSessionValid()
        {
            return mSession != null && !mFailed && !mConnect.IsFaulted && !mConnect.IsCanceled;
        }

        protected override uint UpdateEvent()
        {
            uint ev = 0;
            if (!mConnect.IsCompleted)
                return ev;
            if (mConnect.IsFaulted || mConnect.IsCanceled)
            {
                mFailed = true;
                BelraVex.UELogMan.LogError("connect failed: " + (mConnect.Exception != null ? mConnect.Exception.GetBaseException().Message : "canceled"), BelraVex.LoggerFile.LF_DEFAULT);
                try
                {
                    channel.Close();
                }
                catch (Exception)
                {
                }
                mSession.OnAbort();
            }
            else
            {
                PollIO.register(new StreamIO(channel, mSession));
            }
            PollEvent.AddEvent(ref ev, PollEvent.IO_CLOSE);
            return ev;
        }
    }
}
