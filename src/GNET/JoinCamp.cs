/*
 * Carries a camp-join request of type 1103 made of a role id, a routing sid and a one-byte camp
 * number. marshal and unmarshal handle the three fields in one fixed order: roleid, uclient_sid,
 * camp_id. A reordering on one side misreads every later field.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    
    // 申请加入阵营
    public class JoinCamp : Protocol
    {
        public long roleid;     
        public uint uclient_sid;     // 角色的sid，用于定位玩家
        /// <summary>
        /// Declared as byte, so marshal and unmarshal resolve to their byte overloads; changing the
        /// type selects a different overload on both sides.
        /// </summary>
        public byte camp_id;     // 阵营编号
        
        public const int PROTOCOL_TYPE = 1103;

        public JoinCamp() : base(PROTOCOL_TYPE)
        {
            roleid = 0;
            uclient_sid = 0;
            camp_id = 0;
        }
        
        #region Clone
        public override object Clone()
        {
            JoinCamp _o_ = new JoinCamp();
            _o_.roleid = roleid;
            _o_.uclient_sid = uclient_sid;
            _o_.camp_id = camp_id;
            return _o_;
        }
        #endregion
        #region marshal,unmarshal,SizePolicy
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
        {
            _os_.marshal(roleid);
            _os_.marshal(uclient_sid);
            _os_.marshal(camp_id);

            return _os_;
        }

        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
        {
            _os_.unmarshal(ref roleid);
            _os_.unmarshal(ref uclient_sid);
            _os_.unmarshal(ref camp_id);

            return _os_;
        }
    
        internal override bool SizePolicy(int size)
        {
            // Accepts sizes up to 256 inclusive.
            return size <= 256;
        }
        #endregion
    }
}
