// Replaces the Yunva traffic-proxy SDK (namespace YunvaDirFlow): no proxy service runs here, so the proxy
// address points at this host with no port and the service answers its listeners that it did not start.
using System.Collections.Generic;

namespace YunvaDirFlow
{
    public delegate void Callback<T>(T obj);

    public enum YvListenerEven
    {
        onYvDirFlowStatus,
        onYvDidStartServiceResp,
        onYvDidStopServiceResp,
    }

    public static class DirFlowData
    {
        // The local agent's address; port 0 because no agent listens.
        public static string AgentIP = "127.0.0.1";
        public static int AGENT_SOCKS_PORT = 0;
    }

    public static class YvEventListenerManager
    {
        private static readonly Dictionary<YvListenerEven, List<Callback<object>>> msListeners = new Dictionary<YvListenerEven, List<Callback<object>>>();

        public static void AddListener(YvListenerEven ev, Callback<object> callback)
        {
            List<Callback<object>> list;
            if (!msListeners.TryGetValue(ev, out list))
            {
                list = new List<Callback<object>>();
                msListeners.Add(ev, list);
            }
            if (!list.Contains(callback))
            {
                list.Add(callback);
            }
        }

        /// <summary>
        /// Tells the listeners of the event on the next frame, as the SDK's answers arrive.
        /// </summary>
        public static void Post(YvListenerEven ev, object data)
        {
            AndroidSdkBridge.Post(() => Dispatch(ev, data));
        }

        public static void Dispatch(YvListenerEven ev, object data)
        {
            List<Callback<object>> list;
            if (msListeners.TryGetValue(ev, out list))
            {
                Callback<object>[] copy = list.ToArray();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy[i](data);
                }
            }
        }
    }
}
