using System.IO;
using System.IO.Compression;

namespace GNET.Common.Security
{
    /// <summary>
    /// The sending side of DecompressARCFourSecurity: compresses each chunk as raw DEFLATE (one
    /// stream for the whole link, sync-flushed per chunk so the peer can inflate it at once), then
    /// RC4-encrypts the compressed bytes.
    /// </summary>
    public class CompressARCFourSecurity : Security
    {
        private ARCFourSecurity mArc4 = new ARCFourSecurity();
        private MemoryStream mOut = new MemoryStream();
        private DeflateStream mDeflate;

        public CompressARCFourSecurity()
        {
            mDeflate = new DeflateStream(mOut, CompressionLevel.Fastest, true);
        }

        public override void SetParameter(Octets param)
        {
            mArc4.SetParameter(param);
        }

        public override Octets Update(Octets o)
        {
            if (o.size() == 0)
                return o;
            mDeflate.Write(o.buffer, 0, o.size());
            mDeflate.Flush();
            o.replace(mOut.GetBuffer(), 0, (int)mOut.Length);
            mOut.SetLength(0);
            return mArc4.Update(o);
        }

        /// <summary>
        /// Only a fresh (unused) compressor can be cloned: a deflate stream's state cannot be
        /// copied.
        /// </summary>
        public override object Clone()
        {
            CompressARCFourSecurity s = new CompressARCFourSecurity();
            s.mArc4 = (ARCFourSecurity)mArc4.Clone();
            return s;
        }
    }
}
