/*
 * A reply to entering a camp, returning a result code, the role ID, the cluster ID and the
 * player's connection ID. All of these are scalars that Clone copies directly and that marshal and
 * unmarshal handle in one shared order.
 */
using GNET.Common;
using GNET.Rpcdata;

namespace GNET
{
    // 界面 -> Game
    public class PlayerEnterCamp_Re : Protocol
    {
        public const int PROTOCOL_TYPE = 1130;// 0x046A

        public PlayerEnterCamp_Re() : base(PROTOCOL_TYPE)
        {
            this.retcode = 0;
            this.roleid = 0L;
            this.cluster_id = 0;
            this.uclient_sid = 0;
        }

        public override object Clone()
        {
            return new PlayerEnterCamp_Re
            {
                retcode = this.retcode,
                roleid = this.roleid,
                cluster_id = this.cluster_id,
                uclient_sid = this.uclient_sid
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.roleid);
            os.marshal(this.cluster_id);
            os.marshal(this.uclient_sid);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // cluster_id and uclient_sid are both int here. A swap on one side only would decode
            // cleanly but exchange their values.
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.cluster_id);
            os.unmarshal(ref this.uclient_sid);
            return os;
        }

        override internal bool SizePolicy(int size)
        {
            // Shares the 1024 limit of PlayerEnterCamp even though it carries no variable-length
            // field; 1024 passes and 1025 fails.
            return size <= 1024;
        }

        // ! 结果返回
        public int retcode;
        // ! 角色ID
        public long roleid;
        // ! 战场k
        public int cluster_id;
        // ! 玩家链接ID
        public int uclient_sid;
    }
}
