/*
 * Carries a message of type 756 with an account id and a random value as byte buffers, placed
 * around four numeric fields: role id, flag, platform type and source cluster id. marshal and
 * unmarshal both start and end with the byte buffers and keep the numeric fields in between in
 * declaration order. The peer must use exactly this layout.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    public class KeyReestablish : Protocol
    {
        public GNET.Common.Octets accountid;     // 账号id
        public long roleid;     // 角色id
        public byte flag;     // 标志位
        public int platform_type;     // 平台标识
        public int src_cluster_id;     // 来源集群id
        public GNET.Common.Octets random;     // 防止重放攻击的随机数
        
        public const int PROTOCOL_TYPE = 756;

        public KeyReestablish() : base(PROTOCOL_TYPE)
        {
            accountid = new GNET.Common.Octets();
            roleid = 0;
            flag = 0;
            platform_type = 0;
            src_cluster_id = 0;
            // The constructor allocates both buffers so that unmarshal, which reuses these
            // instances, has an object to fill.
            random = new GNET.Common.Octets();
        }
        
        #region Clone
        public override object Clone()
        {
            KeyReestablish _o_ = new KeyReestablish();
            // Each buffer is duplicated through its own Clone, while the four numbers are copied
            // by value.
            _o_.accountid = (GNET.Common.Octets)accountid.Clone();
            _o_.roleid = roleid;
            _o_.flag = flag;
            _o_.platform_type = platform_type;
            _o_.src_cluster_id = src_cluster_id;
            _o_.random = (GNET.Common.Octets)random.Clone();
            return _o_;
        }
        #endregion
        #region marshal,unmarshal,SizePolicy
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
        {
            _os_.marshal(accountid);
            _os_.marshal(roleid);
            _os_.marshal(flag);
            _os_.marshal(platform_type);
            _os_.marshal(src_cluster_id);
            _os_.marshal(random);

            return _os_;
        }

        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
        {
            _os_.unmarshal(accountid);
            _os_.unmarshal(ref roleid);
            _os_.unmarshal(ref flag);
            _os_.unmarshal(ref platform_type);
            _os_.unmarshal(ref src_cluster_id);
            _os_.unmarshal(random);

            return _os_;
        }
    
        internal override bool SizePolicy(int size)
        {
            // Accepts sizes up to 256 inclusive, so the two buffers share that limit with the
            // numeric fields.
            return size <= 256;
        }
        #endregion
    }
}
