/*
 * Carries a keep-alive message of type 97 whose only payload is the signed byte code, which
 * marshal writes and unmarshal reads.
 */
namespace GNET
{
    //此文件由工具自动生成，请勿直接修改。
    using System; // for Int32,Byte
    using GNET.Common;
    using GNET.Rpcdata;
    
    public class KeepAlive : Protocol
    {
        /// <summary>
        /// Signed, so it holds -128 to 127; the sbyte overloads of marshal and unmarshal are
        /// selected for it.
        /// </summary>
        public sbyte code;
        
        public const int PROTOCOL_TYPE = 97;

        public KeepAlive() : base(PROTOCOL_TYPE)
        {
            code = 0;
        }
        
        #region Clone
        public override object Clone()
        {
            KeepAlive _o_ = new KeepAlive();
            _o_.code = code;
            return _o_;
        }
        #endregion
        #region marshal,unmarshal,SizePolicy
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
        {
            _os_.marshal(code);

            return _os_;
        }

        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
        {
            _os_.unmarshal(ref code);

            return _os_;
        }
    
        internal override bool SizePolicy(int size)
        {
            // A limit of 16 is the smallest among the messages here.
            return size <= 16;
        }
        #endregion
    }
}
