using GNET.Common;

namespace GNET.IO
{
    /// <summary>
    /// Owner of link sessions: the poll thread reports sessions added, closed and aborted (connect
    /// failed) and the protocols received; Update is called by the WatchDog.
    /// </summary>
    public abstract class Manager
    {
        public string HostName { get; set; }
        public ushort Port { get; set; }

        protected internal abstract void OnAddSession(Session session);
        protected internal abstract void OnDelSession(Session session);
        protected internal abstract void OnAbortSession(Session session);
        public abstract void OnRecvProtocol(Session session, Protocol protocol);
        public abstract string Identification();

        public virtual void Update()
        {
        }

        public virtual bool ChangeState(Session session, State newState)
        {
            if (session == null)
                return false;
            session.SetState(newState);
            return true;
        }

        public bool Send(Session session, Protocol protocol)
        {
            return session != null && session.Send(protocol);
        }

        /// <summary>
        /// Closes the session on the caller's request: OnDelSession follows from the poll thread
        /// with session.isCloseManually set.
        /// </summary>
        public void CloseSession(Session session)
        {
            if (session != null)
                session.CloseManually();
        }

        public void SetISecurity(Session session, string type, Octets key)
        {
            if (session != null)
                session.SetISecurity(type, key);
        }

        public void SetOSecurity(Session session, string type, Octets key)
        {
            if (session != null)
                session.SetOSecurity(type, key);
        }
    }
}
