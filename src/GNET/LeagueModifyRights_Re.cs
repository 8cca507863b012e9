/*
 * Carries the reply of type 925, with an unsigned result code before the role id, sid and a list
 * of LeagueRightsInfo entries. Clone duplicates the list through its own Clone. unmarshal reads
 * the numbers first and fills the existing vector last.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    public class LeagueModifyRights_Re : Protocol
    {
        public uint retcode;     
        public long roleid;     
        public uint uclient_sid;     // 角色的sid，用于定位玩家
        /// <summary>
        /// Created empty in the constructor. unmarshal relies on that, because it receives this
        /// object rather than a ref to the field.
        /// </summary>
        public RpcDataVector< GNET.Rpcdata.LeagueRightsInfo > rights;     // 新的权限划分
        
        public const int PROTOCOL_TYPE = 925;

        public LeagueModifyRights_Re() : base(PROTOCOL_TYPE)
        {
            retcode = 0;
            roleid = 0;
            uclient_sid = 0;
            rights = new RpcDataVector< GNET.Rpcdata.LeagueRightsInfo >();
        }
        
        #region Clone
        public override object Clone()
        {
            LeagueModifyRights_Re _o_ = new LeagueModifyRights_Re();
            _o_.retcode = retcode;
            _o_.roleid = roleid;
            _o_.uclient_sid = uclient_sid;
            _o_.rights = (RpcDataVector< GNET.Rpcdata.LeagueRightsInfo >)rights.Clone();
            return _o_;
        }
        #endregion
        #region marshal,unmarshal,SizePolicy
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
        {
            _os_.marshal(retcode);
            _os_.marshal(roleid);
            _os_.marshal(uclient_sid);
            _os_.marshal(rights);

            return _os_;
        }

        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
        {
            _os_.unmarshal(ref retcode);
            _os_.unmarshal(ref roleid);
            _os_.unmarshal(ref uclient_sid);
            _os_.unmarshal(rights);

            return _os_;
        }
    
        internal override bool SizePolicy(int size)
        {
            // Accepts sizes up to 128 inclusive, the same as the request, so the list must fit
            // alongside the result code.
            return size <= 128;
        }
        #endregion
    }
}
