/*
 * Bridges a non-blocking TCP socket and its NetSession for the poll thread. Each round UpdateEvent
 * reports IO_CLOSE once the session is closing; otherwise it asks for read interest, plus write
 * interest while obuffer holds bytes. PollIn appends received bytes to ibuffer and calls OnRecv,
 * and PollOut writes out obuffer. Buffer access holds session.ilock, which Session.Send and OnRecv
 * also take.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace GNET.IO
{
    /// <summary>
    /// A connected TCP socket: received bytes go to the session's input buffer and OnRecv; the
    /// session's output buffer is written out when the socket can take it.
    /// </summary>
    public class StreamIO : NetIO
    {
        private readonly byte[] mReadBuf = new byte[16384];

        internal StreamIO(Socket sc, NetSession s) : base(sc, s)
        {
            // Non-blocking, so Receive and Send never stall the one poll thread that serves every
            // IO.
            sc.Blocking = false;
            sc.NoDelay = true;
            s.assoc_io = this;
            s.InitSession();
            if (s.getPeerAddress() == null)
                s.setPeerAddress(sc.RemoteEndPoint as IPEndPoint);
            s.OnOpen();
        }

        protected override uint UpdateEvent()
        {
            uint ev = 0;
            if (session.closing)
            {
                try
                {
                    channel.Shutdown(SocketShutdown.Both);
                }
                catch (Exception)
                {
                }
                // Returning IO_CLOSE below makes the poll loop drop this IO and call its Close.
                channel.Close();
                session.closed = true;
                PollEvent.AddEvent(ref ev, PollEvent.IO_CLOSE);
                return ev;
            }
            PollEvent.AddEvent(ref ev, PollEvent.IO_POLLIN);
            lock (session.ilock)
            {
                // Write interest is asked for only with pending output; otherwise Select would
                // wake every round for an idle, writable socket.
                if (session.obuffer.size() > 0)
                    PollEvent.AddEvent(ref ev, PollEvent.IO_POLLOUT);
            }
            return ev;
        }

        internal override void PollIn()
        {
            int n;
            try
            {
                n = channel.Receive(mReadBuf);
            }
            catch (SocketException e)
            {
                if (e.SocketErrorCode == SocketError.WouldBlock)
                    return;
                session.Close();
                return;
            }
            if (n <= 0)
            {
                // The peer closed the connection.
                session.Close();
                return;
            }
            lock (session.ilock)
            {
                // Appends at the end, so a frame split across reads joins the part already
                // buffered.
                session.ibuffer.insert(session.ibuffer.size(), mReadBuf, 0, n);
            }
            session.OnRecv();
        }

        internal override void PollOut()
        {
            lock (session.ilock)
            {
                try
                {
                    int n = channel.Send(session.obuffer.buffer, 0, session.obuffer.size(), SocketFlags.None);
                    // Drops only what was sent: with 10 bytes queued and 4 sent, 6 stay for the
                    // next PollOut.
                    session.obuffer.erase(0, n);
                }
                catch (SocketException e)
                {
                    if (e.SocketErrorCode != SocketError.WouldBlock)
                        session.Close();
                    return;
                }
            }
            session.OnSend();
        }
    }
}
