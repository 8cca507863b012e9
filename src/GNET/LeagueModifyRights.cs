/*
 * Carries a request of type 924 with the role id, routing sid and a list of LeagueRightsInfo
 * entries giving the new rights layout. marshal writes the two numbers and then the list.
 * unmarshal reads them in the same order and decodes the list into the vector the constructor
 * created.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    public class LeagueModifyRights : Protocol
    {
        public long roleid;     
        public uint uclient_sid;     // 角色的sid，用于定位玩家
        /// <summary>
        /// Starts as an empty vector; unmarshal passes this instance to the stream and never
        /// reassigns the field.
        /// </summary>
        public RpcDataVector< GNET.Rpcdata.LeagueRightsInfo > rights;     // 新的权限划分
        
        public const int PROTOCOL_TYPE = 924;

        public LeagueModifyRights() : base(PROTOCOL_TYPE)
        {
            roleid = 0;
            uclient_sid = 0;
            rights = new RpcDataVector< GNET.Rpcdata.LeagueRightsInfo >();
        }
        
        #region Clone
        public override object Clone()
        {
            LeagueModifyRights _o_ = new LeagueModifyRights();
            _o_.roleid = roleid;
            _o_.uclient_sid = uclient_sid;
            _o_.rights = (RpcDataVector< GNET.Rpcdata.LeagueRightsInfo >)rights.Clone();
            return _o_;
        }
        #endregion
        #region marshal,unmarshal,SizePolicy
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
        {
            _os_.marshal(roleid);
            _os_.marshal(uclient_sid);
            _os_.marshal(rights);

            return _os_;
        }

        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
        {
            _os_.unmarshal(ref roleid);
            _os_.unmarshal(ref uclient_sid);
            _os_.unmarshal(rights);

            return _os_;
        }
    
        internal override bool SizePolicy(int size)
        {
            // The limit of 128 covers the whole message, list included.
            return size <= 128;
        }
        #endregion
    }
}
