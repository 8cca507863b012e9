/*
 * Carries the camp-join reply of type 1104: a result code and routing ids, followed by a list of
 * CampScore entries and a CampRewards record. Clone calls Clone on both composite fields.
 * unmarshal fills the objects the constructor created, in the same order marshal wrote them.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    
    // 加入阵营的回应
    public class JoinCamp_Re : Protocol
    {
        public uint retcode;     // 错误码
        public long roleid;     
        public uint uclient_sid;     // 角色的sid，用于定位玩家
        /// <summary>
        /// Created empty in the constructor. unmarshal passes this instance to the stream, so it
        /// must not be set to null before decoding.
        /// </summary>
        public RpcDataVector< GNET.Rpcdata.CampScore > camp_scores;     // 阵营的积分情况
        public GNET.Rpcdata.CampRewards rewards;     // 积分对应的奖励状态
        
        public const int PROTOCOL_TYPE = 1104;

        public JoinCamp_Re() : base(PROTOCOL_TYPE)
        {
            retcode = 0;
            roleid = 0;
            uclient_sid = 0;
            camp_scores = new RpcDataVector< GNET.Rpcdata.CampScore >();
            rewards = new GNET.Rpcdata.CampRewards();
        }
        
        #region Clone
        public override object Clone()
        {
            JoinCamp_Re _o_ = new JoinCamp_Re();
            _o_.retcode = retcode;
            _o_.roleid = roleid;
            _o_.uclient_sid = uclient_sid;
            // The vector and the rewards record go through their own Clone methods and are cast
            // back, instead of reusing this message's references.
            _o_.camp_scores = (RpcDataVector< GNET.Rpcdata.CampScore >)camp_scores.Clone();
            _o_.rewards = (GNET.Rpcdata.CampRewards)rewards.Clone();
            return _o_;
        }
        #endregion
        #region marshal,unmarshal,SizePolicy
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
        {
            _os_.marshal(retcode);
            _os_.marshal(roleid);
            _os_.marshal(uclient_sid);
            _os_.marshal(camp_scores);
            _os_.marshal(rewards);

            return _os_;
        }

        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
        {
            _os_.unmarshal(ref retcode);
            _os_.unmarshal(ref roleid);
            _os_.unmarshal(ref uclient_sid);
            _os_.unmarshal(camp_scores);
            _os_.unmarshal(rewards);

            return _os_;
        }
    
        internal override bool SizePolicy(int size)
        {
            // Returns true only for sizes of 256 or less; it compares the size alone, whatever the
            // length of camp_scores.
            return size <= 256;
        }
        #endregion
    }
}
