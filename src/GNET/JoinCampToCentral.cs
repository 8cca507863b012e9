/*
 * Carries a camp join or leave notice of type 1125 with role, cluster, camp, boom, op and league
 * values, all of them plain numbers. Clone copies each field by value. marshal and unmarshal walk
 * the six fields in one fixed order that the receiving side must share.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    
    // 加入联赛阵营发给CENTRALSERVER(GT->CS)
    // op 为0代表加入， 为1代表离开
    public class JoinCampToCentral : Protocol
    {
        public long roleid;     // 玩家ID
        public int cluster_id;     // 集群ID
        public byte camp_id;     // 阵营ID
        public int boom;     // 爆点
        /// <summary>
        /// Held as an int and sent as it stands; neither method checks it, so a value other than 0
        /// or 1 is serialized unchanged.
        /// </summary>
        public int op;     // 操作类型(0(既joincamp) 或 1(既leavecamp))
        public long league_id;     // 工会ID
        
        public const int PROTOCOL_TYPE = 1125;

        public JoinCampToCentral() : base(PROTOCOL_TYPE)
        {
            roleid = 0;
            cluster_id = 0;
            camp_id = 0;
            boom = 0;
            op = 0;
            league_id = 0;
        }
        
        #region Clone
        public override object Clone()
        {
            JoinCampToCentral _o_ = new JoinCampToCentral();
            _o_.roleid = roleid;
            _o_.cluster_id = cluster_id;
            _o_.camp_id = camp_id;
            _o_.boom = boom;
            _o_.op = op;
            _o_.league_id = league_id;
            return _o_;
        }
        #endregion
        #region marshal,unmarshal,SizePolicy
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
        {
            _os_.marshal(roleid);
            _os_.marshal(cluster_id);
            // camp_id is a byte while its neighbours are int and long, so each call here resolves
            // to the overload for that field's own type.
            _os_.marshal(camp_id);
            _os_.marshal(boom);
            _os_.marshal(op);
            _os_.marshal(league_id);

            return _os_;
        }

        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
        {
            _os_.unmarshal(ref roleid);
            _os_.unmarshal(ref cluster_id);
            _os_.unmarshal(ref camp_id);
            _os_.unmarshal(ref boom);
            _os_.unmarshal(ref op);
            _os_.unmarshal(ref league_id);

            return _os_;
        }
    
        internal override bool SizePolicy(int size)
        {
            // Returns true only for sizes of 256 or less.
            return size <= 256;
        }
        #endregion
    }
}
