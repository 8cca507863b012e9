/*
 * A reply carrying a result code and two role IDs, bind_rid and bound_rid. It is zeroed on
 * construction, copied field by field in Clone, and encoded as retcode, bind_rid, bound_rid in
 * both marshal and unmarshal.
 */
using GNET.Common;
using GNET.Rpcdata;

namespace GNET
{
    public class PlayerBindPartner_Re : Protocol
    {
        public const int PROTOCOL_TYPE = 3056;// 0x0BF0

        public PlayerBindPartner_Re() : base(PROTOCOL_TYPE)
        {
            this.retcode = 0;
            this.bind_rid = 0L;
            this.bound_rid = 0L;
        }

        public override object Clone()
        {
            return new PlayerBindPartner_Re
            {
                retcode = this.retcode,
                bind_rid = this.bind_rid,
                bound_rid = this.bound_rid
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.bind_rid);
            os.marshal(this.bound_rid);

            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // bind_rid and bound_rid are both long, so reading them in the opposite order from
            // marshal would decode without error but exchange the two roles.
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.bind_rid);
            os.unmarshal(ref this.bound_rid);

            return os;
        }

        public int retcode;
        public long bind_rid;
        public long bound_rid;

    }
}
