/*
 * Carries a league application review of type 914: the acting role id, its routing sid, the
 * applicant's id and a one-byte approval flag. Clone copies the four values directly. marshal and
 * unmarshal use the same order (roleid, uclient_sid, apply_player_id, bAgree), and the peer must
 * match it.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    public class LeagueAuditApply : Protocol
    {
        public long roleid;     
        public uint uclient_sid;     // 角色的sid，用于定位玩家
        public long apply_player_id;     // 自选审批对象
        /// <summary>
        /// A byte value; no check limits it to 0 or 1 before it is written.
        /// </summary>
        public byte bAgree;     // 是否批准申请
        
        public const int PROTOCOL_TYPE = 914;

        public LeagueAuditApply() : base(PROTOCOL_TYPE)
        {
            roleid = 0;
            uclient_sid = 0;
            apply_player_id = 0;
            bAgree = 0;
        }
        
        #region Clone
        public override object Clone()
        {
            LeagueAuditApply _o_ = new LeagueAuditApply();
            _o_.roleid = roleid;
            _o_.uclient_sid = uclient_sid;
            _o_.apply_player_id = apply_player_id;
            _o_.bAgree = bAgree;
            return _o_;
        }
        #endregion
        #region marshal,unmarshal,SizePolicy
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
        {
            _os_.marshal(roleid);
            _os_.marshal(uclient_sid);
            _os_.marshal(apply_player_id);
            _os_.marshal(bAgree);

            return _os_;
        }

        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
        {
            _os_.unmarshal(ref roleid);
            _os_.unmarshal(ref uclient_sid);
            _os_.unmarshal(ref apply_player_id);
            _os_.unmarshal(ref bAgree);

            return _os_;
        }
    
        internal override bool SizePolicy(int size)
        {
            // Returns true for sizes at or below 128, so 128 passes and 129 fails.
            return size <= 128;
        }
        #endregion
    }
}
