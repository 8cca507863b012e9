/*
 * A message reporting that a role has left. It carries a result code, the role ID, a gate ID, the
 * client connection ID, the map template ID and the x, y, z position sent by the client. All
 * fields are scalars, so Clone copies them directly. marshal and unmarshal encode them in the same
 * order, ending with the three coordinates.
 */
using GNET.Common;
using GNET.Rpcdata;

namespace GNET
{
    // 角色退出
    public class PlayerLogout : Protocol
    {
        public const int PROTOCOL_TYPE = 23;// 0x0017

        public PlayerLogout() : base(PROTOCOL_TYPE)
        {
            this.result = 0;
            this.roleid = 0L;
            this.gate_id = 0;
            this.uclient_sid = 0U;
            this.world_tid = 0;
            // The position defaults to the origin, 0,0,0, until the sender fills it in.
            this.x = 0f;
            this.y = 0f;
            this.z = 0f;
        }

        public override object Clone()
        {
            return new PlayerLogout
            {
                result = this.result,
                roleid = this.roleid,
                gate_id = this.gate_id,
                uclient_sid = this.uclient_sid,
                world_tid = this.world_tid,
                x = this.x,
                y = this.y,
                z = this.z
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.result);
            os.marshal(this.roleid);
            os.marshal(this.gate_id);
            os.marshal(this.uclient_sid);
            os.marshal(this.world_tid);
            os.marshal(this.x);
            os.marshal(this.y);
            os.marshal(this.z);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.result);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.gate_id);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(ref this.world_tid);
            // x, y and z share a type, so they must stay in this order on both sides; a mismatch
            // would decode without error but swap axes.
            os.unmarshal(ref this.x);
            os.unmarshal(ref this.y);
            os.unmarshal(ref this.z);
            return os;
        }

        override internal bool SizePolicy(int size)
        {
            // 128 passes and 129 fails.
            return size <= 128;
        }

        // ! 0:正常退出，其他:异常退出
        public int result;
        // ! 角色ID
        public long roleid;
        // ! 链接
        public int gate_id;
        // ! 客户端链接ID
        public uint uclient_sid;
        // ! 角色所在的游戏tid
        public int world_tid;
        // ! 客户端发来的坐标x
        public float x;
        // ! 客户端发来的坐标y
        public float y;
        // ! 客户端发来的坐标z
        public float z;
    }
}
