/*
 * Carries one world-channel chat line under type 112: three single-byte fields, the sender's role
 * id, then the name, message and extra data blobs. marshal and unmarshal walk the fields in one
 * fixed order that both ends must share. The constructor creates the three blobs so unmarshal can
 * fill them in place, and Clone rebuilds each blob through its own Clone.
 */
using GNET.Common;

namespace GNET
{
    /// <summary>
    /// A world channel chat line, with the sender's name for senders the player cache does not know yet.
    /// </summary>
    public class WorldChat : Protocol
    {
        public const int PROTOCOL_TYPE = 112;

        public byte channel;
        public byte emotion;
        public byte src_vip;
        public long roleid;
        public Octets name;
        public Octets msg;
        public Octets data;

        public WorldChat() : base(PROTOCOL_TYPE)
        {
            name = new Octets();
            msg = new Octets();
            data = new Octets();
        }

        public override object Clone()
        {
            return new WorldChat
            {
                channel = channel,
                emotion = emotion,
                src_vip = src_vip,
                roleid = roleid,
                name = (Octets)name.Clone(),
                msg = (Octets)msg.Clone(),
                data = (Octets)data.Clone()
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            // The three bytes go first, before roleid; reading them in a different order would
            // shift every later field.
            os.marshal(channel);
            os.marshal(emotion);
            os.marshal(src_vip);
            os.marshal(roleid);
            os.marshal(name);
            os.marshal(msg);
            os.marshal(data);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref channel);
            os.unmarshal(ref emotion);
            os.unmarshal(ref src_vip);
            os.unmarshal(ref roleid);
            os.unmarshal(name);
            os.unmarshal(msg);
            os.unmarshal(data);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // This bound is larger than the 256 the other messages here allow: 1024 passes, 1025
            // fails.
            return size <= 1024;
        }
    }
}
