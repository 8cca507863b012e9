/*
 * Carries a league commission request of type 922: the acting role id, its routing sid, the target
 * player id and a one-byte caste number. marshal and unmarshal share one field order. The reply,
 * type 923, repeats these four fields behind a result code.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    public class LeagueCommission : Protocol
    {
        public long roleid;     
        public uint uclient_sid;     // 角色的sid，用于定位玩家
        public long target_player_id;     // 传任对象
        /// <summary>
        /// A byte, so caste numbers range from 0 to 255 and are sent without any range check.
        /// </summary>
        public byte caste;     // 传任阶层识别号
        
        public const int PROTOCOL_TYPE = 922;

        public LeagueCommission() : base(PROTOCOL_TYPE)
        {
            roleid = 0;
            uclient_sid = 0;
            target_player_id = 0;
            caste = 0;
        }
        
        #region Clone
        public override object Clone()
        {
            // All four fields are plain values, so the copy is independent of this message.
            LeagueCommission _o_ = new LeagueCommission();
            _o_.roleid = roleid;
            _o_.uclient_sid = uclient_sid;
            _o_.target_player_id = target_player_id;
            _o_.caste = caste;
            return _o_;
        }
        #endregion
        #region marshal,unmarshal,SizePolicy
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
        {
            _os_.marshal(roleid);
            _os_.marshal(uclient_sid);
            _os_.marshal(target_player_id);
            _os_.marshal(caste);

            return _os_;
        }

        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
        {
            _os_.unmarshal(ref roleid);
            _os_.unmarshal(ref uclient_sid);
            _os_.unmarshal(ref target_player_id);
            _os_.unmarshal(ref caste);

            return _os_;
        }
    
        internal override bool SizePolicy(int size)
        {
            // Returns true for sizes up to 128 inclusive.
            return size <= 128;
        }
        #endregion
    }
}
