/*
 * Carries a league broadcast of type 932 whose only field is a LeagueMessageInfo record; marshal
 * and unmarshal pass that one record to the stream.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    public class LeagueBroadcast : Protocol
    {
        public GNET.Rpcdata.LeagueMessageInfo msginfo;     
        
        public const int PROTOCOL_TYPE = 932;

        public LeagueBroadcast() : base(PROTOCOL_TYPE)
        {
            msginfo = new GNET.Rpcdata.LeagueMessageInfo();
        }
        
        #region Clone
        public override object Clone()
        {
            LeagueBroadcast _o_ = new LeagueBroadcast();
            // Uses the record's own Clone and casts the result back, instead of sharing the
            // reference.
            _o_.msginfo = (GNET.Rpcdata.LeagueMessageInfo)msginfo.Clone();
            return _o_;
        }
        #endregion
        #region marshal,unmarshal,SizePolicy
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
        {
            _os_.marshal(msginfo);

            return _os_;
        }

        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
        {
            _os_.unmarshal(msginfo);

            return _os_;
        }
    
        internal override bool SizePolicy(int size)
        {
            // Allows sizes up to 10240, far above the 128 used by LeagueGet.
            return size <= 10240;
        }
        #endregion
    }
}
