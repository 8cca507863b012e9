using System;
using System.Collections.Generic;
using GNET.Common;
using GNET.Common.Util;
using GNET.IO;

namespace GNET
{
    /// <summary>
    /// A message of the GNET link. On the wire a frame is the type as compact_uint32, the body
    /// size as compact_uint32, then the body as marshal writes it. Each class registers a
    /// prototype under its type (ProtocolList.RegisterProtocols); received frames are decoded into
    /// clones of it.
    /// </summary>
    public abstract class Protocol : Marshal, ICloneable
    {
        public int type;

        private static readonly Dictionary<int, Protocol> map = new Dictionary<int, Protocol>();

        protected Protocol()
        {
        }

        protected Protocol(int type)
        {
            this.type = type;
        }

        public int getProtocolType() { return type; }

        public abstract object Clone();
        public abstract OctetsStream marshal(OctetsStream os);
        public abstract OctetsStream unmarshal(OctetsStream os);

        /// <summary>
        /// Whether a received body of this size is acceptable; a frame failing it is malformed.
        /// The base limit is the link's buffer size; classes narrow or widen it.
        /// </summary>
        internal virtual bool SizePolicy(int size)
        {
            return size <= MAX_BODY_SIZE;
        }

        public const int MAX_BODY_SIZE = 65535;

        public static void Register(int type, Protocol p)
        {
            lock (map)
            {
                map[type] = p;
            }
        }

        public static Protocol GetStub(int type)
        {
            lock (map)
            {
                Protocol p;
                return map.TryGetValue(type, out p) ? p : null;
            }
        }

        public static Protocol Create(int type)
        {
            Protocol p = GetStub(type);
            return p == null ? null : (Protocol)p.Clone();
        }

        /// <summary>
        /// Appends this protocol as one whole frame.
        /// </summary>
        public OctetsStream Encode(OctetsStream os)
        {
            OctetsStream body = new OctetsStream();
            marshal(body);
            os.compact_uint32((uint)type).compact_uint32((uint)body.size());
            os.insert(os.size(), body);
            return os;
        }

        public Octets Encode()
        {
            return Encode(new OctetsStream());
        }

        /// <summary>
        /// Reads the next frame. Returns null, with the position unchanged, while the frame is not
        /// complete. A frame of an unregistered type is skipped (logged) and the next one is read.
        /// Throws MarshalException for a frame whose size breaks its SizePolicy or whose body does
        /// not unmarshal.
        /// </summary>
        public static Protocol Decode(OctetsStream os)
        {
            while (!os.eos())
            {
                int type;
                int size;
                os.Begin();
                try
                {
                    type = (int)os.uncompact_uint32();
                    size = (int)os.uncompact_uint32();
                }
                catch (MarshalException)
                {
                    os.Rollback();
                    return null;
                }
                if (size < 0)
                    throw new MarshalException("Protocol " + type + " size out of range");
                Protocol p = Create(type);
                // The size is checked before waiting for the body, so a frame claiming too much
                // fails at once instead of stalling the link.
                if (p != null && !p.SizePolicy(size))
                    throw new MarshalException("Protocol " + type + " size " + size + " out of policy");
                if (os.remain() < size)
                {
                    os.Rollback();
                    return null;
                }
                Octets body = new Octets(os.buffer, os.position(), size);
                os.position(os.position() + size);
                if (p == null)
                {
                    BelraVex.UELogMan.LogWarning("Protocol type " + type + " not registered, frame skipped", BelraVex.LoggerFile.LF_DEFAULT);
                    continue;
                }
                p.unmarshal(new OctetsStream(body));
                return p;
            }
            return null;
        }

        /// <summary>
        /// Starts connecting a session of manager to manager.HostName:Port; the poll thread
        /// (PollIO.Init) completes it and calls the manager's OnAddSession or OnAbortSession.
        /// </summary>
        public static ActiveIO Client(Manager manager)
        {
            return ActiveIO.Open(new Session(manager), manager.HostName, manager.Port);
        }

        /// <summary>
        /// Listens on manager.HostName:Port; each accepted connection gets its own Session of
        /// manager. Used by the accepting side.
        /// </summary>
        public static AcceptIO Server(Manager manager)
        {
            return AcceptIO.Open(new Session(manager), manager.HostName, manager.Port);
        }
    }
}
