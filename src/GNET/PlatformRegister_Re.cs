/*
 * Reply of type 702 echoing the fields of registration request type 701 with two additions: a
 * leading signed retcode and an err_role id after team_id. marshal and unmarshal walk all eleven
 * fields in the same order, ending with the PlatformMemberInfo list. Because of this, the reply
 * layout is neither a prefix nor a suffix of the request layout and must be kept in step field by
 * field.
 */
using GNET.Common;
using GNET.Rpcdata;

namespace GNET {
    public class PlatformRegister_Re : Protocol {
        /// <summary>
        /// Signed int, first on the wire.
        /// </summary>
        public int retcode;
        public long roleid;
        public int platform_type;
        public int tid;
        public int pool_id;
        public long team_id;
        /// <summary>
        /// A 64-bit role id placed between team_id and cluster_id; it is zero after construction
        /// until set.
        /// </summary>
        public long err_role;
        public int cluster_id;
        /// <summary>
        /// Signed byte, as in type 701.
        /// </summary>
        public sbyte random_register;
        public uint uclient_sid;
        public RpcDataVector<PlatformMemberInfo> member_list;
        public const int PROTOCOL_TYPE = 702;
        public PlatformRegister_Re() : base(PROTOCOL_TYPE) {
            retcode = 0;
            roleid = 0L;
            platform_type = 0;
            tid = 0;
            pool_id = 0;
            team_id = 0L;
            err_role = 0L;
            cluster_id = 0;
            random_register = 0;
            uclient_sid = 0u;
            member_list = new RpcDataVector<PlatformMemberInfo>();
        }
        public override object Clone() {
            // Every scalar is copied directly, and the member list goes through its Clone.
            return new PlatformRegister_Re(){retcode = retcode, roleid = roleid, platform_type = platform_type, tid = tid, pool_id = pool_id, team_id = team_id, err_role = err_role, cluster_id = cluster_id, random_register = random_register, uclient_sid = uclient_sid, member_list = (RpcDataVector<PlatformMemberInfo>)member_list.Clone()};
        }
        public override OctetsStream marshal(OctetsStream os) {
            os.marshal(retcode);
            os.marshal(roleid);
            os.marshal(platform_type);
            os.marshal(tid);
            os.marshal(pool_id);
            os.marshal(team_id);
            os.marshal(err_role);
            os.marshal(cluster_id);
            os.marshal(random_register);
            os.marshal(uclient_sid);
            os.marshal(member_list);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os) {
            os.unmarshal(ref retcode);
            os.unmarshal(ref roleid);
            os.unmarshal(ref platform_type);
            os.unmarshal(ref tid);
            os.unmarshal(ref pool_id);
            os.unmarshal(ref team_id);
            os.unmarshal(ref err_role);
            os.unmarshal(ref cluster_id);
            os.unmarshal(ref random_register);
            os.unmarshal(ref uclient_sid);
            // Reads into the list the constructor created.
            os.unmarshal(member_list);
            return os;
        }
        /// <summary>
        /// Same 40960 bound as type 701.
        /// </summary>
        internal override bool SizePolicy(int size) {
            return size < 0 || !(size > 40960);
        }
    }
}
