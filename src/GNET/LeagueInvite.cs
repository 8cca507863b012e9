/*
 * Carries a league invitation of type 910 with the inviter's role id, its routing sid and the
 * invited player's id. All three are plain values: Clone copies them directly, and marshal and
 * unmarshal process them in one shared order.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    public class LeagueInvite : Protocol
    {
        public long roleid;     
        public uint uclient_sid;     // 角色的sid，用于定位玩家
        /// <summary>
        /// A long; nothing here checks that it differs from roleid.
        /// </summary>
        public long target_player_id;     // 被邀请的角色
        
        public const int PROTOCOL_TYPE = 910;

        public LeagueInvite() : base(PROTOCOL_TYPE)
        {
            roleid = 0;
            uclient_sid = 0;
            target_player_id = 0;
        }
        
        #region Clone
        public override object Clone()
        {
            LeagueInvite _o_ = new LeagueInvite();
            _o_.roleid = roleid;
            _o_.uclient_sid = uclient_sid;
            _o_.target_player_id = target_player_id;
            return _o_;
        }
        #endregion
        #region marshal,unmarshal,SizePolicy
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
        {
            // Writes roleid first. The reply type 911 prefixes these same three values with its
            // result code.
            _os_.marshal(roleid);
            _os_.marshal(uclient_sid);
            _os_.marshal(target_player_id);

            return _os_;
        }

        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
        {
            _os_.unmarshal(ref roleid);
            _os_.unmarshal(ref uclient_sid);
            _os_.unmarshal(ref target_player_id);

            return _os_;
        }
    
        internal override bool SizePolicy(int size)
        {
            // Returns true for sizes of 128 or less.
            return size <= 128;
        }
        #endregion
    }
}
