/*
 * Carries a league-join answer of type 952: a role id, a routing sid and a one-byte agreement
 * flag, bAgree. All three fields are plain values, so Clone copies them directly, and marshal and
 * unmarshal use one shared field order.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    public class JoinLeagueResult : Protocol
    {
        public long roleid;     
        public uint uclient_sid;     
        /// <summary>
        /// A byte rather than a bool. Neither method restricts it, so any value from 0 to 255
        /// passes through unchanged.
        /// </summary>
        public byte bAgree;     
        
        public const int PROTOCOL_TYPE = 952;

        public JoinLeagueResult() : base(PROTOCOL_TYPE)
        {
            roleid = 0;
            uclient_sid = 0;
            bAgree = 0;
        }
        
        #region Clone
        public override object Clone()
        {
            JoinLeagueResult _o_ = new JoinLeagueResult();
            _o_.roleid = roleid;
            _o_.uclient_sid = uclient_sid;
            _o_.bAgree = bAgree;
            return _o_;
        }
        #endregion
        #region marshal,unmarshal,SizePolicy
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
        {
            _os_.marshal(roleid);
            _os_.marshal(uclient_sid);
            _os_.marshal(bAgree);

            return _os_;
        }

        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
        {
            _os_.unmarshal(ref roleid);
            _os_.unmarshal(ref uclient_sid);
            _os_.unmarshal(ref bAgree);

            return _os_;
        }
    
        internal override bool SizePolicy(int size)
        {
            // Accepts sizes up to 128 inclusive.
            return size <= 128;
        }
        #endregion
    }
}
