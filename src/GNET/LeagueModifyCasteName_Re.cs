/*
 * Carries the rename reply of type 927 with only an unsigned result code, the role id and the
 * routing sid; it echoes neither the caste number nor the name. marshal and unmarshal handle the
 * three values in that order.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    public class LeagueModifyCasteName_Re : Protocol
    {
        /// <summary>
        /// Unsigned and zero after construction; unmarshal reads it before the other two fields.
        /// </summary>
        public uint retcode;     
        public long roleid;     
        public uint uclient_sid;     // 角色的sid，用于定位玩家
        
        public const int PROTOCOL_TYPE = 927;

        public LeagueModifyCasteName_Re() : base(PROTOCOL_TYPE)
        {
            retcode = 0;
            roleid = 0;
            uclient_sid = 0;
        }
        
        #region Clone
        public override object Clone()
        {
            // The three values are plain numbers, so the copy is built field by field.
            LeagueModifyCasteName_Re _o_ = new LeagueModifyCasteName_Re();
            _o_.retcode = retcode;
            _o_.roleid = roleid;
            _o_.uclient_sid = uclient_sid;
            return _o_;
        }
        #endregion
        #region marshal,unmarshal,SizePolicy
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
        {
            _os_.marshal(retcode);
            _os_.marshal(roleid);
            _os_.marshal(uclient_sid);

            return _os_;
        }

        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
        {
            _os_.unmarshal(ref retcode);
            _os_.unmarshal(ref roleid);
            _os_.unmarshal(ref uclient_sid);

            return _os_;
        }
    
        internal override bool SizePolicy(int size)
        {
            // Returns true for sizes at or below 128.
            return size <= 128;
        }
        #endregion
    }
}
