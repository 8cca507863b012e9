/*
 * Carries a league query of type 948 holding only a role id and a routing sid, which marshal
 * writes and unmarshal reads in that order.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    public class LeagueGet : Protocol
    {
        public long roleid;     
        /// <summary>
        /// Sent after roleid. The reply type 949 carries both values back behind its result code.
        /// </summary>
        public uint uclient_sid;     // 角色的sid，用于定位玩家
        
        public const int PROTOCOL_TYPE = 948;

        public LeagueGet() : base(PROTOCOL_TYPE)
        {
            roleid = 0;
            uclient_sid = 0;
        }
        
        #region Clone
        public override object Clone()
        {
            // Both fields are plain numbers, so the copy is made field by field with no nested
            // Clone.
            LeagueGet _o_ = new LeagueGet();
            _o_.roleid = roleid;
            _o_.uclient_sid = uclient_sid;
            return _o_;
        }
        #endregion
        #region marshal,unmarshal,SizePolicy
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
        {
            _os_.marshal(roleid);
            _os_.marshal(uclient_sid);

            return _os_;
        }

        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
        {
            _os_.unmarshal(ref roleid);
            _os_.unmarshal(ref uclient_sid);

            return _os_;
        }
    
        internal override bool SizePolicy(int size)
        {
            // Accepts sizes up to 128, while its reply allows up to 1310720.
            return size <= 128;
        }
        #endregion
    }
}
