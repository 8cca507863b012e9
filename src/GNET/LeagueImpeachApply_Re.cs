/*
 * Carries the impeachment reply of type 1152 with a role id, three int status values, a result
 * code and a routing sid. Unlike the other replies here, retcode is the fifth value on the wire.
 * Both marshal and unmarshal follow the declaration order rather than putting the result code
 * first.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    public class LeagueImpeachApply_Re : Protocol
    {
        public long roleid;     
        /// <summary>
        /// can_impeach and impeached are ints rather than bytes, so each is handled by the int
        /// overloads.
        /// </summary>
        public int can_impeach;     // 是否能弹劾
        public int impeached;     // 是否已经被弹劾
        public int start_time;     // 发起弹劾的时间(若为0表示未发起)，可通过(start_time - m_lNow - 10*24*60*60)得剩余时间
        public uint retcode;     
        public uint uclient_sid;     // 角色的sid，用于定位玩家
        
        public const int PROTOCOL_TYPE = 1152;

        public LeagueImpeachApply_Re() : base(PROTOCOL_TYPE)
        {
            roleid = 0;
            can_impeach = 0;
            impeached = 0;
            start_time = 0;
            retcode = 0;
            uclient_sid = 0;
        }
        
        #region Clone
        public override object Clone()
        {
            LeagueImpeachApply_Re _o_ = new LeagueImpeachApply_Re();
            _o_.roleid = roleid;
            _o_.can_impeach = can_impeach;
            _o_.impeached = impeached;
            _o_.start_time = start_time;
            _o_.retcode = retcode;
            _o_.uclient_sid = uclient_sid;
            return _o_;
        }
        #endregion
        #region marshal,unmarshal,SizePolicy
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
        {
            _os_.marshal(roleid);
            _os_.marshal(can_impeach);
            _os_.marshal(impeached);
            _os_.marshal(start_time);
            _os_.marshal(retcode);
            _os_.marshal(uclient_sid);

            return _os_;
        }

        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
        {
            _os_.unmarshal(ref roleid);
            _os_.unmarshal(ref can_impeach);
            _os_.unmarshal(ref impeached);
            _os_.unmarshal(ref start_time);
            // retcode is read only after the three status values, matching its position in
            // marshal.
            _os_.unmarshal(ref retcode);
            _os_.unmarshal(ref uclient_sid);

            return _os_;
        }
    
        internal override bool SizePolicy(int size)
        {
            // Accepts sizes up to 64, the same limit as the request.
            return size <= 64;
        }
        #endregion
    }
}
