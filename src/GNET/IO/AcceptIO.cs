/*
 * Listens on a TCP endpoint. Each accepted connection goes to a new StreamIO, registered with
 * PollIO and paired with a clone of the listening NetSession that carries the peer's address. Open
 * resolves the host, binds, listens and registers the listener. UpdateEvent then asks for
 * IO_POLLIN, and PollIn accepts the connection. Stop only sets a flag; the next UpdateEvent closes
 * the socket and reports IO_CLOSE.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace GNET.IO
{
    /// <summary>
    /// A listening socket for the accepting side: each accepted connection gets a clone of the
    /// listening session and its own StreamIO.
    /// </summary>
    public class AcceptIO : PollIO
    {
        private NetSession mSession;
        private volatile bool mClosing;

        private AcceptIO(Socket sc, NetSession session) : base(sc)
        {
            mSession = session;
        }

        public static AcceptIO Open(NetSession session, string host, int port)
        {
            IPAddress addr;
            // An empty host binds to loopback only. A host that is not an IP literal uses the
            // first address DNS returns.
            if (string.IsNullOrEmpty(host))
                addr = IPAddress.Loopback;
            else if (!IPAddress.TryParse(host, out addr))
                addr = Dns.GetHostAddresses(host)[0];
            Socket sc = new Socket(addr.AddressFamily, SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
            sc.Bind(new IPEndPoint(addr, port));
            sc.Listen(16);
            AcceptIO io = new AcceptIO(sc, session);
            PollIO.register(io);
            return io;
        }

        /// <summary>
        /// The port bound (useful when opened on port 0).
        /// </summary>
        public int LocalPort
        {
            // With port 0, the system picks the port, and this property reads it back from the
            // bound endpoint.
            get { return ((IPEndPoint)channel.LocalEndPoint).Port; }
        }

        public void Stop() { mClosing = true; }

        protected override uint UpdateEvent()
        {
            uint ev = 0;
            if (mClosing)
            {
                channel.Close();
                PollEvent.AddEvent(ref ev, PollEvent.IO_CLOSE);
            }
            else
                PollEvent.AddEvent(ref ev, PollEvent.IO_POLLIN);
            return ev;
        }

        internal override void PollIn()
        {
            Socket sc;
            try
            {
                sc = channel.Accept();
            }
            catch (SocketException)
            {
                // A failed accept is dropped, and the listener stays registered for the next
                // connection.
                return;
            }
            // Each connection gets its own session object.
            NetSession cs = (NetSession)mSession.Clone();
            cs.setPeerAddress((IPEndPoint)sc.RemoteEndPoint);
            PollIO.register(new StreamIO(sc, cs));
        }
    }
}
