/*
 * Carries an impeachment action of type 1151 with only a role id and an integer option. marshal
 * and unmarshal handle the two values in that order, and Clone copies them directly.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    
    // 发起弹劾公会会长请求
    // option 为 0 表示申请， 为1 表示投赞成， 为2 表示投反对
    public class LeagueImpeachApply : Protocol
    {
        public long roleid;     // 公会会长
        /// <summary>
        /// An int with no range check here, so values outside 0 to 2 are encoded unchanged.
        /// </summary>
        public int option;     // 操作信息
        
        public const int PROTOCOL_TYPE = 1151;

        public LeagueImpeachApply() : base(PROTOCOL_TYPE)
        {
            roleid = 0;
            option = 0;
        }
        
        #region Clone
        public override object Clone()
        {
            LeagueImpeachApply _o_ = new LeagueImpeachApply();
            _o_.roleid = roleid;
            _o_.option = option;
            return _o_;
        }
        #endregion
        #region marshal,unmarshal,SizePolicy
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
        {
            _os_.marshal(roleid);
            _os_.marshal(option);

            return _os_;
        }

        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
        {
            _os_.unmarshal(ref roleid);
            _os_.unmarshal(ref option);

            return _os_;
        }
    
        internal override bool SizePolicy(int size)
        {
            // Returns true for sizes up to 64, so 64 passes and 65 fails.
            return size <= 64;
        }
        #endregion
    }
}
