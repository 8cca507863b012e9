using System;
using System.Collections.Generic;
using GNET.Common;

namespace GNET.IO
{
    /// <summary>
    /// A link session of a Manager: decodes the frames it receives into protocols for the
    /// manager and encodes the protocols it sends.
    /// </summary>
    public class Session : NetSession
    {
        private readonly Manager mManager;
        private State mState;

        public Session(Manager manager)
        {
            mManager = manager;
            mState = StateDef.State_LoginClient;
        }

        public State GetCurState() { return mState; }

        internal void SetState(State state) { mState = state; }

        /// <summary>
        /// Queues p as one frame, through the output security. False when the session is closing
        /// or the output buffer is full.
        /// </summary>
        public bool Send(Protocol p)
        {
            Octets frame = p.Encode();
            lock (ilock)
            {
                if (closing)
                    return false;
                return Output(frame);
            }
        }

        /// <summary>
        /// Decodes every complete frame received so far and hands the protocols to the manager. A
        /// malformed frame closes the session.
        /// </summary>
        internal override void OnRecv()
        {
            List<Protocol> received = new List<Protocol>();
            lock (ilock)
            {
                Octets data = isecbuf;
                try
                {
                    data = Input();
                    OctetsStream os = OctetsStream.wrap(data);
                    Protocol p;
                    while ((p = Protocol.Decode(os)) != null)
                        received.Add(p);
                    data.erase(0, os.position());
                }
                catch (Exception e)
                {
                    // MarshalException: malformed frame; anything else from a body is as fatal.
                    BelraVex.UELogMan.LogError("Session " + Identification() + " malformed frame: " + e.Message, BelraVex.LoggerFile.LF_DEFAULT);
                    data.clear();
                    Close();
                }
            }
            foreach (Protocol p in received)
                mManager.OnRecvProtocol(this, p);
        }

        internal override void OnSend()
        {
        }

        internal override void OnOpen()
        {
            mManager.OnAddSession(this);
        }

        internal override void OnClose()
        {
            mManager.OnDelSession(this);
        }

        public override void OnAbort()
        {
            mManager.OnAbortSession(this);
        }

        public override string Identification()
        {
            return mManager.Identification();
        }

        internal override bool NoMoreData()
        {
            lock (ilock)
            {
                return obuffer.size() == 0;
            }
        }

        public override object Clone()
        {
            return new Session(mManager);
        }
    }
}
