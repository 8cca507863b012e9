// Stand-in for the game's server: the console program that runs the link on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// dotnet run --project stubs/GameServer [port] [account:password ...]
    /// The port defaults to the shipped server list's (29000). With accounts given only they may
    /// log in with their passwords; without, every account name is let in.
    /// </summary>
    public static class Program
    {
        public const ushort DEFAULT_PORT = 29000;

        public static int Main(string[] args)
        {
            ushort port = DEFAULT_PORT;
            Dictionary<string, string> accounts = new Dictionary<string, string>();
            foreach (string arg in args)
            {
                int colon = arg.IndexOf(':');
                ushort p;
                if (colon > 0)
                    accounts[arg.Substring(0, colon)] = arg.Substring(colon + 1);
                else if (ushort.TryParse(arg, out p))
                    port = p;
                else
                {
                    Console.Error.WriteLine("usage: GameServer [port] [account:password ...]");
                    return 1;
                }
            }

            LinkServer server = new LinkServer(port, accounts);
            int bound = server.Start();
            Console.WriteLine("game server stand-in on 127.0.0.1:" + bound + (accounts.Count > 0 ? ", " + accounts.Count + " account(s)" : ", any account"));

            ManualResetEvent quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
            quit.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
