using System;

namespace GNET.Common.Security
{
    /// <summary>
    /// A transform of the bytes of a link direction (cipher, compressor) or a hash. Update works on
    /// the given octets in place and returns them; Final gives a hash's digest.
    /// </summary>
    public abstract class Security : ICloneable
    {
        public virtual void SetParameter(Octets param)
        {
        }

        public abstract Octets Update(Octets o);

        public virtual Octets Final(Octets o)
        {
            return o;
        }

        public abstract object Clone();

        /// <summary>
        /// The transforms by the names the link uses; an empty name is NULLSECURITY.
        /// </summary>
        public static Security Create(string type)
        {
            switch (type ?? string.Empty)
            {
                case "":
                case "NULLSECURITY":
                    return new NullSecurity();
                case "ARCFOURSECURITY":
                    return new ARCFourSecurity();
                case "COMPRESSARCFOURSECURITY":
                    return new CompressARCFourSecurity();
                case "DECOMPRESSARCFOURSECURITY":
                    return new DecompressARCFourSecurity();
                default:
                    throw new ArgumentException("unknown security type " + type);
            }
        }
    }
}
