/*
 * Carries a message of type 3 holding one opaque byte buffer, nonce. marshal writes it, and
 * unmarshal reads it back into the existing instance.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    public class KeyExchange : Protocol
    {
        public GNET.Common.Octets nonce;     // 客户端向服务器发送修改会话密钥的请求
        
        public const int PROTOCOL_TYPE = 3;

        public KeyExchange() : base(PROTOCOL_TYPE)
        {
            // Allocated here because unmarshal passes the field's current object to the stream and
            // has no way to replace a null.
            nonce = new GNET.Common.Octets();
        }
        
        #region Clone
        public override object Clone()
        {
            KeyExchange _o_ = new KeyExchange();
            _o_.nonce = (GNET.Common.Octets)nonce.Clone();
            return _o_;
        }
        #endregion
        #region marshal,unmarshal,SizePolicy
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
        {
            _os_.marshal(nonce);

            return _os_;
        }

        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
        {
            _os_.unmarshal(nonce);

            return _os_;
        }
    
        internal override bool SizePolicy(int size)
        {
            // The whole message, nonce included, must be 128 or less to pass.
            return size <= 128;
        }
        #endregion
    }
}
