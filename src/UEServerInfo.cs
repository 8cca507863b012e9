using System;
using System.Collections.Generic;

/// <summary>
/// One server of the server list: its names and cluster ids, flags for the list, and the address
/// with the ports a client may pick from.
/// </summary>
public class UEServerInfo
{
    private static Random msRandom = new Random();
    private List<int> mPorts = new List<int>();

    public UEServerInfo(UEServerZoneInfo parent)
    {
        Parent = parent;
        ServerName = string.Empty;
        ServerAddress = string.Empty;
    }

    // the zone the list groups this server under
    public UEServerZoneInfo Parent { get; private set; }

    public string ServerName { get; set; }
    public string ServerAddress { get; set; }
    public int ServerClusterId { get; set; }
    // the cluster the server was opened as, before any merge
    public int OrigClusterId { get; set; }
    public SERVER_STATE SevState { get; set; }
    public bool IsNew { get; set; }
    public bool Recommand { get; set; }
    public bool IsHide { get; set; }
    // a cross-server (central) server
    public bool IsInterService { get; set; }
    // one of the servers the player logged in to lately
    public bool IsResentServer { get; set; }

    /// <summary>
    /// Ports as the list writes them: numbers split by ',' or ';', or a range "first-last".
    /// False when no valid port is given.
    /// </summary>
    public bool SetPorts(string ports)
    {
        mPorts.Clear();
        if (string.IsNullOrEmpty(ports))
            return false;

        string[] parts = ports.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < parts.Length; i++)
        {
            string part = parts[i].Trim();
            int dash = part.IndexOf('-');
            if (dash > 0)
            {
                int first, last;
                if (!int.TryParse(part.Substring(0, dash), out first) || !int.TryParse(part.Substring(dash + 1), out last)
                    || !IsPort(first) || !IsPort(last) || last < first)
                {
                    return false;
                }
                for (int p = first; p <= last; p++)
                {
                    mPorts.Add(p);
                }
            }
            else
            {
                int port;
                if (!int.TryParse(part, out port) || !IsPort(port))
                    return false;
                mPorts.Add(port);
            }
        }
        return mPorts.Count > 0;
    }

    /// <summary>
    /// One of the server's ports at random, so clients spread over them.
    /// </summary>
    public ushort RadomPort()
    {
        if (mPorts.Count == 0)
            return 0;

        lock (msRandom)
        {
            return (ushort)mPorts[msRandom.Next(mPorts.Count)];
        }
    }

    private static bool IsPort(int port)
    {
        return port > 0 && port <= 65535;
    }
}
