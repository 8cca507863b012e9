/*
 * A reply to a line change for a role. It gives a result code, the target line ID, a world
 * position, a map template ID, a reason code and an opaque block of extra data, along with the
 * client connection ID. The constructor creates the position and data objects and Clone clones
 * them. marshal and unmarshal process the eight fields in the same order.
 */
using GNET.Common;
using GNET.Rpcdata;

namespace GNET
{
    public class PlayerChangeLine_Re : Protocol
    {
        public const int PROTOCOL_TYPE = 141;// 0x008D

        public PlayerChangeLine_Re() : base(PROTOCOL_TYPE)
        {
            this.retcode = 0;
            this.roleid = 0L;
            this.uclient_sid = 0U;
            this.line_id = 0;
            // world_pos and aux_data are built here because unmarshal reads into these instances
            // in place instead of assigning new ones.
            this.world_pos = new UCoordinate();
            this.world_tid = 0;
            this.reason = 0;
            this.aux_data = new Octets();
        }

        public override object Clone()
        {
            return new PlayerChangeLine_Re
            {
                retcode = this.retcode,
                roleid = this.roleid,
                uclient_sid = this.uclient_sid,
                line_id = this.line_id,
                world_pos = (UCoordinate)this.world_pos.Clone(),
                world_tid = this.world_tid,
                reason = this.reason,
                aux_data = (Octets)this.aux_data.Clone()
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.line_id);
            os.marshal(this.world_pos);
            os.marshal(this.world_tid);
            os.marshal(this.reason);
            // aux_data goes last. Its contents travel as raw bytes and this class does not
            // interpret them.
            os.marshal(this.aux_data);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(ref this.line_id);
            os.unmarshal(this.world_pos);
            os.unmarshal(ref this.world_tid);
            os.unmarshal(ref this.reason);
            os.unmarshal(this.aux_data);
            return os;
        }

        override internal bool SizePolicy(int size)
        {
            // aux_data counts toward the size, so the extra data must fit inside the 256 limit
            // along with the fixed fields; 256 passes and 257 fails.
            return size <= 256;
        }

        // ! 返回结果
        public int retcode;
        // ! 角色ID
        public long roleid;
        // ! 客户端链接ID
        public uint uclient_sid;
        // ! 线路id
        public int line_id;
        // ! 世界坐标
        public UCoordinate world_pos;
        // ! 地图模板id
        public int world_tid;
        // ! 切线原因
        public int reason;
        // ! 切线附加数据
        public Octets aux_data;
    }
}
