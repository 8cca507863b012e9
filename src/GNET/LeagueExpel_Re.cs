/*
 * Carries the reply of type 929 to a removal request: an unsigned result code and the request's
 * role id, sid and target id. Clone copies all four values. marshal and unmarshal agree on retcode
 * first and target_player_id last.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    public class LeagueExpel_Re : Protocol
    {
        /// <summary>
        /// Unsigned, so the uint overloads of marshal and unmarshal are used for it.
        /// </summary>
        public uint retcode;     
        public long roleid;     
        public uint uclient_sid;     // 角色的sid，用于定位玩家
        public long target_player_id;     // 被开除的角色id
        
        public const int PROTOCOL_TYPE = 929;

        public LeagueExpel_Re() : base(PROTOCOL_TYPE)
        {
            retcode = 0;
            roleid = 0;
            uclient_sid = 0;
            target_player_id = 0;
        }
        
        #region Clone
        public override object Clone()
        {
            LeagueExpel_Re _o_ = new LeagueExpel_Re();
            _o_.retcode = retcode;
            _o_.roleid = roleid;
            _o_.uclient_sid = uclient_sid;
            _o_.target_player_id = target_player_id;
            // No field here is an object reference, so the copy needs no nested Clone calls.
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
            _os_.unmarshal(ref retcode);
            _os_.unmarshal(ref roleid);
            _os_.unmarshal(ref uclient_sid);
            _os_.unmarshal(ref target_player_id);

            return _os_;
        }
    
        internal override bool SizePolicy(int size)
        {
            // Returns true only for sizes at or below 128.
            return size <= 128;
        }
        #endregion
    }
}
