/*
 * Runs one background thread, started by the first Attach, that wakes every INTERVAL_MS and calls
 * Update on each attached Manager. Attach adds each manager at most once. The loop copies the list
 * under the lock and calls Update outside it. An exception from one manager is logged and skipped,
 * so the other managers and the thread keep running.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GNET.IO;

namespace GNET.Common
{
    /// <summary>
    /// Calls Update of every attached manager once a second on its own thread (keep-alive and
    /// ping timing of the link).
    /// </summary>
    public static class WatchDog
    {
        public const int INTERVAL_MS = 1000;

        private static readonly List<Manager> sManagers = new List<Manager>();
        private static Thread sThread;

        public static void Attach(Manager manager)
        {
            lock (sManagers)
            {
                if (!sManagers.Contains(manager))
                    sManagers.Add(manager);
                if (sThread == null)
                {
                    sThread = new Thread(Run);
                    // As a background thread, it does not keep the process alive at exit.
                    sThread.IsBackground = true;
                    sThread.Name = "GNET.WatchDog";
                    sThread.Start();
                }
            }
        }

        private static void Run()
        {
            while (true)
            {
                Thread.Sleep(INTERVAL_MS);
                Manager[] managers;
                lock (sManagers)
                {
                    // Working from a snapshot lets Attach run while Updates are in progress.
                    managers = sManagers.ToArray();
                }
                foreach (Manager m in managers)
                {
                    try
                    {
                        m.Update();
                    }
                    catch (Exception e)
                    {
                        BelraVex.UELogMan.LogError("WatchDog " + m.Identification() + ": " + e, BelraVex.LoggerFile.LF_DEFAULT);
                    }
                }
            }
        }
    }
}
