/*
 * Registration request of type 701 carrying a role id, platform type, tid, pool id, team id,
 * cluster id, a random-register byte, a client session id and a list of PlatformMemberInfo
 * entries. marshal writes these nine fields in declaration order with the member list last, and
 * unmarshal reads them back in the same order. Reply type 702 uses the same fields plus retcode
 * and err_role.
 */
using GNET.Common;
using GNET.Rpcdata;

namespace GNET {
    public class PlatformRegister : Protocol {
        public long roleid;
        public int platform_type;
        public int tid;
        public int pool_id;
        public long team_id;
        public int cluster_id;
        /// <summary>
        /// Signed byte, so it holds -128 through 127; nothing here limits it to 0 or 1.
        /// </summary>
        public sbyte random_register;
        public uint uclient_sid;
        /// <summary>
        /// Built by the constructor, cloned through its own Clone and filled in place by unmarshal.
        /// </summary>
        public RpcDataVector<PlatformMemberInfo> member_list;
        public const int PROTOCOL_TYPE = 701;
        public PlatformRegister() : base(PROTOCOL_TYPE) {
            roleid = 0L;
            platform_type = 0;
            tid = 0;
            pool_id = 0;
            team_id = 0L;
            cluster_id = 0;
            random_register = 0;
            uclient_sid = 0u;
            member_list = new RpcDataVector<PlatformMemberInfo>();
        }
        public override object Clone() {
            return new PlatformRegister(){roleid = roleid, platform_type = platform_type, tid = tid, pool_id = pool_id, team_id = team_id, cluster_id = cluster_id, random_register = random_register, uclient_sid = uclient_sid, member_list = (RpcDataVector<PlatformMemberInfo>)member_list.Clone()};
        }
        public override OctetsStream marshal(OctetsStream os) {
            os.marshal(roleid);
            os.marshal(platform_type);
            os.marshal(tid);
            os.marshal(pool_id);
            os.marshal(team_id);
            os.marshal(cluster_id);
            os.marshal(random_register);
            os.marshal(uclient_sid);
            // The member list goes last; it is the only variable-length field in this message.
            os.marshal(member_list);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os) {
            os.unmarshal(ref roleid);
            os.unmarshal(ref platform_type);
            os.unmarshal(ref tid);
            os.unmarshal(ref pool_id);
            os.unmarshal(ref team_id);
            os.unmarshal(ref cluster_id);
            os.unmarshal(ref random_register);
            os.unmarshal(ref uclient_sid);
            os.unmarshal(member_list);
            return os;
        }
        /// <summary>
        /// Negative sizes and sizes up to 40960 pass, leaving room for the member list.
        /// </summary>
        internal override bool SizePolicy(int size) {
            return size < 0 || !(size > 40960);
        }
    }
}
