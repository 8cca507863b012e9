/*
 * Carries the invitation reply of type 911: an unsigned result code, then the role id, sid and
 * invited player id from the request. Clone copies each value. marshal and unmarshal keep retcode,
 * roleid, uclient_sid, target_player_id as the fixed order.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    public class LeagueInvite_Re : Protocol
    {
        /// <summary>
        /// Starts at zero after construction and is decoded first by unmarshal.
        /// </summary>
        public uint retcode;     
        public long roleid;     
        public uint uclient_sid;     // 角色的sid，用于定位玩家
        public long target_player_id;     // 被邀请的角色
        
        public const int PROTOCOL_TYPE = 911;

        public LeagueInvite_Re() : base(PROTOCOL_TYPE)
        {
            retcode = 0;
            roleid = 0;
            uclient_sid = 0;
            target_player_id = 0;
        }
        
        #region Clone
        public override object Clone()
        {
            LeagueInvite_Re _o_ = new LeagueInvite_Re();
            _o_.retcode = retcode;
            _o_.roleid = roleid;
            _o_.uclient_sid = uclient_sid;
            _o_.target_player_id = target_player_id;
            return _o_;
        }
        #endregion
        #region marshal,unmarshal,SizePolicy
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
        {
            _os_.marshal(retcode);
            _os_.marshal(roleid);
            _os_.marshal(uclient_sid);
            _os_.marshal(target_player_id);

            return _os_;
        }

        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
        {
            // Reads in the order marshal wrote, so any change to the field list must be made in
            // both methods.
            _os_.unmarshal(ref retcode);
            _os_.unmarshal(ref roleid);
            _os_.unmarshal(ref uclient_sid);
            _os_.unmarshal(ref target_player_id);

            return _os_;
        }
    
        internal override bool SizePolicy(int size)
        {
            // Accepts sizes up to 128 inclusive.
            return size <= 128;
        }
        #endregion
    }
}
