using System;
using System.Net.Sockets;

namespace GNET.IO
{
    /// <summary>
    /// A connection being made without blocking: Open starts the connect and the poll thread
    /// completes it. When it is made, a StreamIO takes the socket over (its session then reports
    /// OnAddSession); when it fails the session reports OnAbortSession. A connect that has failed
    /// by the time Open returns (e.g. refused by this machine) leaves IsNetSessionValid false, so
    /// the caller's connect fails at once.
    /// </summary>
    public class ActiveIO : PollIO
    {
        private NetSession mSession;
        private bool mConnected;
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
                sc.Blocking = false;
                sc.Connect(host, port);
                io.mConnected = true;
            }
            catch (SocketException e) when (e.SocketErrorCode == SocketError.WouldBlock || e.SocketErrorCode == SocketError.InProgress)
            {
                io.CheckConnect();
            }
            catch (Exception e)
            {
                io.Fail(e.GetBaseException().Message);
            }
            if (!io.mFailed)
            {
                PollIO.register(io);
            }
            return io;
        }

        /// <summary>
        /// False once the connect has failed.
        /// </summary>
        public bool IsNetSessionValid()
        {
            return mSession != null && !mFailed;
        }

        // Without waiting: the connect has ended once the socket is writable (made) or in error.
        private void CheckConnect()
        {
            if (!channel.Poll(0, SelectMode.SelectWrite) && !channel.Poll(0, SelectMode.SelectError))
                return;
            SocketError error = (SocketError)(int)channel.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Error);
            if (error == SocketError.Success)
                mConnected = true;
            else
                Fail(error.ToString());
        }

        private void Fail(string reason)
        {
            mFailed = true;
            BelraVex.UELogMan.LogError("connect failed: " + reason, BelraVex.LoggerFile.LF_DEFAULT);
            channel.Close();
            mSession.OnAbort();
        }

        protected override uint UpdateEvent()
        {
            uint ev = 0;
            if (!mConnected && !mFailed)
            {
                CheckConnect();
                if (!mConnected && !mFailed)
                    return ev;
            }
            if (mConnected)
                PollIO.register(new StreamIO(channel, mSession));
            PollEvent.AddEvent(ref ev, PollEvent.IO_CLOSE);
            return ev;
        }
    }
}
