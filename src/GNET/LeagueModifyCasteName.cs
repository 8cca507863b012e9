/*
 * Carries a request of type 926 to rename a caste, with the role id, routing sid, a one-byte caste
 * number and the new name as a byte buffer. marshal and unmarshal handle the three numbers first
 * and the name last. The name is decoded into the buffer made by the constructor.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    public class LeagueModifyCasteName : Protocol
    {
        public long roleid;     
        public uint uclient_sid;     // 角色的sid，用于定位玩家
        public byte caste;     // 阶层识别号
        /// <summary>
        /// unmarshal receives this existing object, so it must be allocated before decoding; Clone
        /// assigns the result of its Clone call.
        /// </summary>
        public GNET.Common.Octets caste_name;     // 阶层名字
        
        public const int PROTOCOL_TYPE = 926;

        public LeagueModifyCasteName() : base(PROTOCOL_TYPE)
        {
            roleid = 0;
            uclient_sid = 0;
            caste = 0;
            caste_name = new GNET.Common.Octets();
        }
        
        #region Clone
        public override object Clone()
        {
            LeagueModifyCasteName _o_ = new LeagueModifyCasteName();
            _o_.roleid = roleid;
            _o_.uclient_sid = uclient_sid;
            _o_.caste = caste;
            _o_.caste_name = (GNET.Common.Octets)caste_name.Clone();
            return _o_;
        }
        #endregion
        #region marshal,unmarshal,SizePolicy
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
        {
            _os_.marshal(roleid);
            _os_.marshal(uclient_sid);
            _os_.marshal(caste);
            _os_.marshal(caste_name);

            return _os_;
        }

        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
        {
            _os_.unmarshal(ref roleid);
            _os_.unmarshal(ref uclient_sid);
            _os_.unmarshal(ref caste);
            _os_.unmarshal(caste_name);

            return _os_;
        }
    
        internal override bool SizePolicy(int size)
        {
            // Allows up to 256, twice the 128 of its reply, which carries no name.
            return size <= 256;
        }
        #endregion
    }
}
