namespace GNET.Common.Security
{
    /// <summary>
    /// Leaves the bytes as they are (a link before the key exchange).
    /// </summary>
    public class NullSecurity : Security
    {
        public override Octets Update(Octets o)
        {
            return o;
        }

        public override object Clone()
        {
            return new NullSecurity();
        }
    }
}
