using System;
using System.Net.Sockets;

namespace GNET.IO
{
    /// <summary>
    /// A connection being made. Open waits for the connect: when it completes, a StreamIO takes the
    /// socket over (its session then reports OnAddSession); when it fails the session reports
    /// OnAbortSession and IsNetSessionValid is false, so the caller's connect fails at once.
    /// </summary>
    public class ActiveIO : PollIO
    {
        private NetSession mSession;
        private bool mFailed;

        private ActiveIO(Socket sc, NetSession session) : base(sc)
        {
            mSession = session;
        }

        public static ActiveIO Open(NetSession session, string host, int port)
        {
            Socket sc = new Socket(SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
            ActiveIO io = new ActiveIO(sc, session);
            try
            {
                sc.Connect(host, port);
            }
            catch (Exception e)
            {
                io.mFailed = true;
                BelraVex.UELogMan.LogError("connect failed: " + e.GetBaseException().Message, BelraVex.LoggerFile.LF_DEFAULT);
                sc.Close();
                session.OnAbort();
                return io;
            }
            PollIO.register(io);
            return io;
        }

        /// <summary>
        /// False once the connect has failed.
        /// </summary>
        public bool IsNetSessionValid()
        {
            return mSession != null && !mFailed;
        }

        protected override uint UpdateEvent()
        {
            uint ev = 0;
            PollIO.register(new StreamIO(channel, mSession));
            PollEvent.AddEvent(ref ev, PollEvent.IO_CLOSE);
            return ev;
        }
    }
}
