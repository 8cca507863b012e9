/*
 * Carries a league hand-over request of type 920 with the acting role id, its routing sid and the
 * target player id. Clone copies the three values directly, and marshal and unmarshal handle them
 * in that same order.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    public class LeagueDemise : Protocol
    {
        public long roleid;     
        public uint uclient_sid;     // 角色的sid，用于定位玩家
        /// <summary>
        /// A long, matching roleid; a new instance starts with 0.
        /// </summary>
        public long target_player_id;     // 禅让对象
        
        public const int PROTOCOL_TYPE = 920;

        public LeagueDemise() : base(PROTOCOL_TYPE)
        {
            roleid = 0;
            uclient_sid = 0;
            target_player_id = 0;
        }
        
        #region Clone
        public override object Clone()
        {
            LeagueDemise _o_ = new LeagueDemise();
            _o_.roleid = roleid;
            _o_.uclient_sid = uclient_sid;
            _o_.target_player_id = target_player_id;
            return _o_;
        }
        #endregion
        #region marshal,unmarshal,SizePolicy
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
        {
            // This order (roleid, then uclient_sid, then target_player_id) is the order unmarshal
            // expects.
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
            // Accepts sizes up to 128; a size of 129 returns false.
            return size <= 128;
        }
        #endregion
    }
}
