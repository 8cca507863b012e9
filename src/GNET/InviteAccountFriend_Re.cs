/*
 * Carries a reply message of type 1705 with a signed result code, a role id, an opaque byte buffer
 * dest_aid and two routing values, gate_id and uclient_sid. marshal writes the five fields in
 * declaration order and unmarshal reads them back in that same order, so the two methods must
 * change together and must match the peer.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    public class InviteAccountFriend_Re : Protocol
    {
        public int retcode;     
        public long roleid;     
        /// <summary>
        /// Set to a new buffer by the constructor. unmarshal hands this existing object to the
        /// stream, and that call cannot replace the field, so the allocation must happen before
        /// decoding.
        /// </summary>
        public GNET.Common.Octets dest_aid;     
        public uint gate_id;     // 网关ID，用于定位玩家
        public uint uclient_sid;     // 角色的sid，用于定位玩家
        
        public const int PROTOCOL_TYPE = 1705;

        public InviteAccountFriend_Re() : base(PROTOCOL_TYPE)
        {
            retcode = 0;
            roleid = 0;
            dest_aid = new GNET.Common.Octets();
            gate_id = 0;
            uclient_sid = 0;
        }
        
        #region Clone
        public override object Clone()
        {
            InviteAccountFriend_Re _o_ = new InviteAccountFriend_Re();
            _o_.retcode = retcode;
            _o_.roleid = roleid;
            // Assigns the result of dest_aid.Clone() rather than the original reference; the other
            // four fields are copied by value.
            _o_.dest_aid = (GNET.Common.Octets)dest_aid.Clone();
            _o_.gate_id = gate_id;
            _o_.uclient_sid = uclient_sid;
            return _o_;
        }
        #endregion
        #region marshal,unmarshal,SizePolicy
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
        {
            _os_.marshal(retcode);
            _os_.marshal(roleid);
            _os_.marshal(dest_aid);
            _os_.marshal(gate_id);
            _os_.marshal(uclient_sid);

            return _os_;
        }

        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
        {
            _os_.unmarshal(ref retcode);
            _os_.unmarshal(ref roleid);
            _os_.unmarshal(dest_aid);
            _os_.unmarshal(ref gate_id);
            _os_.unmarshal(ref uclient_sid);

            return _os_;
        }
    
        internal override bool SizePolicy(int size)
        {
            // Returns true for any size up to and including 512, so 512 passes and 513 fails.
            return size <= 512;
        }
        #endregion
    }
}
