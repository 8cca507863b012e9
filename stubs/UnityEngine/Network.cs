// Stands in for the Unity engine: the old built-in networking types that message handlers name (no networking here).
namespace UnityEngine
{
    public struct NetworkPlayer
    {
        public string ipAddress { get { return "127.0.0.1"; } }
        public int port { get { return 0; } }
        public override string ToString() { return "0"; }
    }

    public struct NetworkMessageInfo
    {
        public double timestamp { get { return 0.0; } }
        public NetworkPlayer sender { get { return new NetworkPlayer(); } }
    }

    public class BitStream
    {
        public bool isReading { get { return false; } }
        public bool isWriting { get { return true; } }
    }
}
