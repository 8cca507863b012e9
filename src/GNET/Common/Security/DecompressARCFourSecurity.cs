using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace GNET.Common.Security
{
    /// <summary>
    /// The client's input transform after the key exchange: RC4-decrypts the received bytes, then
    /// inflates them (raw DEFLATE, one stream for the whole link, as CompressARCFourSecurity
    /// writes it). Bytes of a block not yet complete are kept until the rest arrives.
    /// </summary>
    public class DecompressARCFourSecurity : Security
    {
        private ARCFourSecurity mArc4 = new ARCFourSecurity();
        private FeedStream mFeed = new FeedStream();
        private DeflateStream mInflate;
        private byte[] mBuf = new byte[16384];

        public DecompressARCFourSecurity()
        {
            mInflate = new DeflateStream(mFeed, CompressionMode.Decompress, true);
        }

        public override void SetParameter(Octets param)
        {
            mArc4.SetParameter(param);
        }

        public override Octets Update(Octets o)
        {
            if (o.size() == 0)
                return o;
            mArc4.Update(o);
            mFeed.Add(o.buffer, o.size());
            o.clear();
            int n;
            try
            {
                while ((n = mInflate.Read(mBuf, 0, mBuf.Length)) > 0)
                    o.insert(o.size(), mBuf, 0, n);
            }
            catch (InvalidDataException e)
            {
                throw new Util.MarshalException("bad compressed data: " + e.Message);
            }
            return o;
        }

        /// <summary>
        /// Only a fresh (unused) decompressor can be cloned: an inflate stream's state cannot be
        /// copied.
        /// </summary>
        public override object Clone()
        {
            DecompressARCFourSecurity s = new DecompressARCFourSecurity();
            s.mArc4 = (ARCFourSecurity)mArc4.Clone();
            return s;
        }

        /// <summary>
        /// Input of the inflater: gives what has been added and reports 0 (no more for now) when
        /// empty, after which the inflater resumes on the next Add.
        /// </summary>
        private class FeedStream : Stream
        {
            private readonly Queue<byte> mBytes = new Queue<byte>();

            public void Add(byte[] data, int len)
            {
                for (int i = 0; i < len; i++)
                    mBytes.Enqueue(data[i]);
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                int n = 0;
                while (n < count && mBytes.Count > 0)
                    buffer[offset + n++] = mBytes.Dequeue();
                return n;
            }

            public override bool CanRead { get { return true; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return false; } }
            public override long Length { get { throw new NotSupportedException(); } }
            public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
            public override void Flush() { }
            public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }
            public override void Write(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
        }
    }
}
