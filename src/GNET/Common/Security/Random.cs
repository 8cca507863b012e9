using System.Security.Cryptography;

namespace GNET.Common.Security
{
    /// <summary>
    /// Update fills the given octets with random bytes (fresh nonces).
    /// </summary>
    public class Random : Security
    {
        public override Octets Update(Octets o)
        {
            RandomNumberGenerator.Fill(new System.Span<byte>(o.buffer, 0, o.size()));
            return o;
        }

        public override object Clone()
        {
            return new Random();
        }
    }
}
