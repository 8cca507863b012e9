using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace GNET.IO
{
    /// <summary>
    /// A socket served by the poll thread. Each round the thread asks every registered IO for its
    /// events (UpdateEvent), waits until a socket is readable or writable, and calls PollIn or
    /// PollOut. An IO that reports IO_CLOSE is dropped and its Close is called.
    /// </summary>
    public abstract class PollIO
    {
        protected Socket channel;

        private static readonly List<PollIO> sIOs = new List<PollIO>();
        private static Thread sThread;
        private const int SELECT_MICROSECONDS = 10000;

        protected PollIO(Socket sc)
        {
            channel = sc;
        }

        protected abstract uint UpdateEvent();

        internal virtual void PollIn()
        {
        }

        internal virtual void PollOut()
        {
        }

        /// <summary>
        /// Called once the IO has left the poll loop.
        /// </summary>
        internal virtual bool Close()
        {
            return true;
        }

        public static void register(PollIO io)
        {
            lock (sIOs)
            {
                sIOs.Add(io);
            }
        }

        /// <summary>
        /// Starts the poll thread if it is not running.
        /// </summary>
        public static void Init()
        {
            lock (sIOs)
            {
                if (sThread != null)
                    return;
                sThread = new Thread(Run);
                sThread.IsBackground = true;
                sThread.Name = "GNET.PollIO";
                sThread.Start();
            }
        }

        /// <summary>
        /// Closes every IO: sessions are marked closing (the poll thread closes their sockets and
        /// reports OnDelSession); connecting and listening sockets are closed at once.
        /// </summary>
        public static void CloseIO()
        {
            lock (sIOs)
            {
                for (int i = sIOs.Count - 1; i >= 0; i--)
                {
                    NetIO nio = sIOs[i] as NetIO;
                    if (nio != null)
                    {
                        nio.session.Close();
                        continue;
                    }
                    try
                    {
                        sIOs[i].channel.Close();
                    }
                    catch (Exception)
                    {
                    }
                    sIOs.RemoveAt(i);
                }
            }
        }

        private static void Run()
        {
            while (true)
            {
                try
                {
                    PollOnce();
                }
                catch (Exception e)
                {
                    BelraVex.UELogMan.LogError("PollIO: " + e, BelraVex.LoggerFile.LF_DEFAULT);
                }
            }
        }

        private static void PollOnce()
        {
            List<PollIO> ios;
            lock (sIOs)
            {
                ios = new List<PollIO>(sIOs);
            }
            List<Socket> readers = new List<Socket>();
            List<Socket> writers = new List<Socket>();
            Dictionary<Socket, PollIO> bySocket = new Dictionary<Socket, PollIO>();
            foreach (PollIO io in ios)
            {
                uint ev = io.UpdateEvent();
                if ((ev & PollEvent.IO_CLOSE) != 0)
                {
                    lock (sIOs)
                    {
                        sIOs.Remove(io);
                    }
                    io.Close();
                    continue;
                }
                if ((ev & (PollEvent.IO_POLLIN | PollEvent.IO_POLLOUT)) == 0)
                    continue;
                bySocket[io.channel] = io;
                if ((ev & PollEvent.IO_POLLIN) != 0)
                    readers.Add(io.channel);
                if ((ev & PollEvent.IO_POLLOUT) != 0)
                    writers.Add(io.channel);
            }
            if (readers.Count == 0 && writers.Count == 0)
            {
                Thread.Sleep(SELECT_MICROSECONDS / 1000);
                return;
            }
            try
            {
                Socket.Select(readers.Count > 0 ? readers : null, writers.Count > 0 ? writers : null, null, SELECT_MICROSECONDS);
            }
            catch (ObjectDisposedException)
            {
                // A socket was closed by CloseIO meanwhile; the next round drops it.
                return;
            }
            catch (SocketException)
            {
                return;
            }
            foreach (Socket s in readers)
                bySocket[s].PollIn();
            foreach (Socket s in writers)
                bySocket[s].PollOut();
        }
    }
}
