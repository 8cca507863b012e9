using System.Security.Cryptography;

namespace GNET.Common.Security
{
    /// <summary>
    /// HMAC-MD5 keyed by SetParameter over everything given to Update; Final writes the 16-byte
    /// digest into its argument.
    /// </summary>
    public class HMAC_MD5Hash : Security
    {
        private IncrementalHash mHash = IncrementalHash.CreateHMAC(HashAlgorithmName.MD5, new byte[0]);

        public override void SetParameter(Octets param)
        {
            mHash.Dispose();
            mHash = IncrementalHash.CreateHMAC(HashAlgorithmName.MD5, param.getBytes());
        }

        public override Octets Update(Octets o)
        {
            mHash.AppendData(o.buffer, 0, o.size());
            return o;
        }

        public override Octets Final(Octets o)
        {
            o.replace(mHash.GetHashAndReset());
            return o;
        }

        public override object Clone()
        {
            throw new System.NotSupportedException("a running hash cannot be cloned");
        }
    }
}
