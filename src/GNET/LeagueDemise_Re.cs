/*
 * Carries the reply of type 921 to a hand-over request: an unsigned result code followed by the
 * request's role id, sid and target id. marshal and unmarshal handle the four values in that
 * order, and Clone copies them directly.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    public class LeagueDemise_Re : Protocol
    {
        /// <summary>
        /// Zero after construction, like every other field here.
        /// </summary>
        public uint retcode;     
        public long roleid;     
        public uint uclient_sid;     // 角色的sid，用于定位玩家
        public long target_player_id;     // 禅让对象
        
        public const int PROTOCOL_TYPE = 921;

        public LeagueDemise_Re() : base(PROTOCOL_TYPE)
        {
            retcode = 0;
            roleid = 0;
            uclient_sid = 0;
            target_player_id = 0;
        }
        
        #region Clone
        public override object Clone()
        {
            LeagueDemise_Re _o_ = new LeagueDemise_Re();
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
            // retcode is read before roleid because marshal wrote it first; reading in any other
            // order shifts every value.
            _os_.unmarshal(ref retcode);
            _os_.unmarshal(ref roleid);
            _os_.unmarshal(ref uclient_sid);
            _os_.unmarshal(ref target_player_id);

            return _os_;
        }
    
        internal override bool SizePolicy(int size)
        {
            // Returns true for sizes up to and including 128.
            return size <= 128;
        }
        #endregion
    }
}
