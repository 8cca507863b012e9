/*
 * Carries the league query reply of type 949: a result code, the role id and sid, and a LeagueInfo
 * record. marshal writes the three numbers before the record. unmarshal decodes the record last,
 * into the instance the constructor created.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    public class LeagueGet_Re : Protocol
    {
        public uint retcode;     
        public long roleid;     
        public uint uclient_sid;     // 角色的sid，用于定位玩家
        /// <summary>
        /// Must be non-null before unmarshal, which hands this object to the stream rather than
        /// assigning a new one.
        /// </summary>
        public GNET.Rpcdata.LeagueInfo league_info;     // 工会信息
        
        public const int PROTOCOL_TYPE = 949;

        public LeagueGet_Re() : base(PROTOCOL_TYPE)
        {
            retcode = 0;
            roleid = 0;
            uclient_sid = 0;
            league_info = new GNET.Rpcdata.LeagueInfo();
        }
        
        #region Clone
        public override object Clone()
        {
            LeagueGet_Re _o_ = new LeagueGet_Re();
            _o_.retcode = retcode;
            _o_.roleid = roleid;
            _o_.uclient_sid = uclient_sid;
            // Takes the record's own Clone result, cast back, instead of the shared reference.
            _o_.league_info = (GNET.Rpcdata.LeagueInfo)league_info.Clone();
            return _o_;
        }
        #endregion
        #region marshal,unmarshal,SizePolicy
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
        {
            _os_.marshal(retcode);
            _os_.marshal(roleid);
            _os_.marshal(uclient_sid);
            _os_.marshal(league_info);

            return _os_;
        }

        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
        {
            _os_.unmarshal(ref retcode);
            _os_.unmarshal(ref roleid);
            _os_.unmarshal(ref uclient_sid);
            _os_.unmarshal(league_info);

            return _os_;
        }
    
        internal override bool SizePolicy(int size)
        {
            // The limit of 1310720 is the largest among these messages, 10240 times the 128
            // allowed for the query.
            return size <= 1310720;
        }
        #endregion
    }
}
