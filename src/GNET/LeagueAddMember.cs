/*
 * Carries a message of type 955 with a role id, a routing sid and a LeagueMemberInfo record for
 * the member being added. marshal writes the two numbers and then the record. unmarshal reads them
 * back in that order and decodes the record into the instance made by the constructor.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    
    // 加入工会之后，告诉gamedbd添加一个info.
    //假设roleid是工会premasterid,那么lsa就把info发给target_player_id.
    //将roleid选为了工会的premasterid ,实际可以是工会中的任何一个已经存在的玩家.
    public class LeagueAddMember : Protocol
    {
        public long roleid;     
        public uint uclient_sid;     // 角色的sid，用于定位玩家
        /// <summary>
        /// Must stay non-null before unmarshal, because the stream is given this object and the
        /// field itself is never reassigned there.
        /// </summary>
        public GNET.Rpcdata.LeagueMemberInfo member_info;     // 入会信息
        
        public const int PROTOCOL_TYPE = 955;

        public LeagueAddMember() : base(PROTOCOL_TYPE)
        {
            roleid = 0;
            uclient_sid = 0;
            member_info = new GNET.Rpcdata.LeagueMemberInfo();
        }
        
        #region Clone
        public override object Clone()
        {
            LeagueAddMember _o_ = new LeagueAddMember();
            _o_.roleid = roleid;
            _o_.uclient_sid = uclient_sid;
            // Assigns the record's own Clone result, cast back, instead of sharing the reference.
            _o_.member_info = (GNET.Rpcdata.LeagueMemberInfo)member_info.Clone();
            return _o_;
        }
        #endregion
        #region marshal,unmarshal,SizePolicy
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
        {
            _os_.marshal(roleid);
            _os_.marshal(uclient_sid);
            _os_.marshal(member_info);

            return _os_;
        }

        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
        {
            _os_.unmarshal(ref roleid);
            _os_.unmarshal(ref uclient_sid);
            _os_.unmarshal(member_info);

            return _os_;
        }
    
        internal override bool SizePolicy(int size)
        {
            // Returns true for sizes up to 512; a size of 600 returns false.
            return size <= 512;
        }
        #endregion
    }
}
