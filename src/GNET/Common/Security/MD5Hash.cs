using System.Security.Cryptography;

namespace GNET.Common.Security
{
    /// <summary>
    /// MD5 over everything given to Update; Final writes the 16-byte digest into its argument.
    /// </summary>
    public class MD5Hash : Security
    {
        private IncrementalHash mHash = IncrementalHash.CreateHash(HashAlgorithmName.MD5);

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
