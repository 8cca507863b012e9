/*
 * Carries the reply of type 915 to a review request, echoing the request's four fields after a
 * leading unsigned result code. marshal and unmarshal put retcode first, then roleid, uclient_sid,
 * apply_player_id and bAgree. The layout is the request's layout with one field in front.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    public class LeagueAuditApply_Re : Protocol
    {
        /// <summary>
        /// Unsigned here, unlike the signed retcode of type 1705, so a different marshal overload
        /// is chosen for it.
        /// </summary>
        public uint retcode;     
        public long roleid;     
        public uint uclient_sid;     // 角色的sid，用于定位玩家
        public long apply_player_id;     // 自选审批对象
        public byte bAgree;     // 是否批准申请
        
        public const int PROTOCOL_TYPE = 915;

        public LeagueAuditApply_Re() : base(PROTOCOL_TYPE)
        {
            retcode = 0;
            roleid = 0;
            uclient_sid = 0;
            apply_player_id = 0;
            bAgree = 0;
        }
        
        #region Clone
        public override object Clone()
        {
            LeagueAuditApply_Re _o_ = new LeagueAuditApply_Re();
            _o_.retcode = retcode;
            _o_.roleid = roleid;
            _o_.uclient_sid = uclient_sid;
            _o_.apply_player_id = apply_player_id;
            _o_.bAgree = bAgree;
            // All five fields are plain values, so the returned copy shares no objects with this
            // one.
            return _o_;
        }
        #endregion
        #region marshal,unmarshal,SizePolicy
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
        {
            _os_.marshal(retcode);
            _os_.marshal(roleid);
            _os_.marshal(uclient_sid);
            _os_.marshal(apply_player_id);
            _os_.marshal(bAgree);

            return _os_;
        }

        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
        {
            _os_.unmarshal(ref retcode);
            _os_.unmarshal(ref roleid);
            _os_.unmarshal(ref uclient_sid);
            _os_.unmarshal(ref apply_player_id);
            _os_.unmarshal(ref bAgree);

            return _os_;
        }
    
        internal override bool SizePolicy(int size)
        {
            // Returns true for sizes up to and including 128.
            return size <= 128;
        }
        #endregion
    }
}
