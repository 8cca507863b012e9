/*
 * Answers a league withdrawal with a result code, the role and a client session id, registered
 * under type 917 through the base constructor. marshal and unmarshal handle the three fields in
 * the same order, and SizePolicy bounds the message size.
 */
using GNET.Common;

namespace GNET
{
    /// <summary>
    /// Answer to leaving a league.
    /// </summary>
    public class WithdrawLeague_Re : Protocol
    {
        public const int PROTOCOL_TYPE = 917;

        public int retcode;
        public long roleid;
        public uint uclient_sid;

        public WithdrawLeague_Re() : base(PROTOCOL_TYPE)
        {
        }

        public override object Clone()
        {
            return new WithdrawLeague_Re
            {
                retcode = retcode,
                roleid = roleid,
                uclient_sid = uclient_sid
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(retcode);
            os.marshal(roleid);
            os.marshal(uclient_sid);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref retcode);
            os.unmarshal(ref roleid);
            os.unmarshal(ref uclient_sid);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Accepts sizes up to and including 256, so 256 passes and 257 does not.
            return size <= 256;
        }
    }
}
