/*
 * A message that puts a role into a camp, carrying the camp number, fight value, cluster ID,
 * account ID bytes and level. The constructor zeroes the scalars and creates an empty account ID,
 * and Clone clones that buffer. marshal and unmarshal share a single field order.
 */
using System;
using GNET.Common;
using GNET.Rpcdata;

namespace GNET
{
    public class PlayerEnterCamp : Protocol
    {
        public const int PROTOCOL_TYPE = 1129;// 0x0469

        public PlayerEnterCamp() : base(PROTOCOL_TYPE)
        {
            this.roleid = 0L;
            // camp and level are Byte, so each holds 0 to 255. A larger int can only be assigned
            // through a cast, which truncates it; for example 256 becomes 0.
            this.camp = 0;
            this.fight_value = 0U;
            this.cluster_id = 0;
            this.accountid = new Octets();
            this.level = 0;
        }

        public override object Clone()
        {
            return new PlayerEnterCamp
            {
                roleid = this.roleid,
                camp = this.camp,
                fight_value = this.fight_value,
                cluster_id = this.cluster_id,
                accountid = (Octets)this.accountid.Clone(),
                level = this.level
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.roleid);
            os.marshal(this.camp);
            os.marshal(this.fight_value);
            os.marshal(this.cluster_id);
            os.marshal(this.accountid);
            os.marshal(this.level);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.camp);
            os.unmarshal(ref this.fight_value);
            os.unmarshal(ref this.cluster_id);
            // accountid is read into the existing buffer, so it must have been created before
            // unmarshal runs.
            os.unmarshal(this.accountid);
            os.unmarshal(ref this.level);
            return os;
        }

        override internal bool SizePolicy(int size)
        {
            return size <= 1024;
        }

        // ! 角色ID
        public long roleid;
        // ! 阵营
        public Byte camp;
        // ! 战力
        public uint fight_value;
        // ! 战场线路ID
        public int cluster_id;
        // ! 玩家账号ID
        public Octets accountid;
        // ! 等级
        public Byte level;
    }
}
