/*
 * Implements RC4. SetParameter runs the key schedule over a 256-byte permutation and resets both
 * indices. Update then XORs each byte in place with the next keystream byte, so encrypting and
 * decrypting are one call. The permutation and indices carry over between calls, so chunks must
 * pass through in stream order.
 */
namespace GNET.Common.Security
{
    /// <summary>
    /// RC4 stream cipher keyed by SetParameter; the same transform encrypts and decrypts.
    /// </summary>
    public class ARCFourSecurity : Security
    {
        private byte[] mPerm = new byte[256];
        private int mIndex1;
        private int mIndex2;

        public ARCFourSecurity()
        {
            for (int i = 0; i < 256; i++)
                mPerm[i] = (byte)i;
        }

        public override void SetParameter(Octets param)
        {
            int keylen = param.size();
            byte[] key = param.buffer;
            for (int i = 0; i < 256; i++)
                mPerm[i] = (byte)i;
            int j = 0;
            for (int i = 0; i < 256; i++)
            {
                // With an empty key, each step adds 0 instead of taking a modulus by zero.
                j = (j + mPerm[i] + (keylen > 0 ? key[i % keylen] : 0)) & 0xFF;
                byte t = mPerm[i]; mPerm[i] = mPerm[j]; mPerm[j] = t;
            }
            mIndex1 = 0;
            mIndex2 = 0;
        }

        public override Octets Update(Octets o)
        {
            byte[] b = o.buffer;
            int n = o.size();
            for (int k = 0; k < n; k++)
            {
                mIndex1 = (mIndex1 + 1) & 0xFF;
                mIndex2 = (mIndex2 + mPerm[mIndex1]) & 0xFF;
                byte t = mPerm[mIndex1]; mPerm[mIndex1] = mPerm[mIndex2]; mPerm[mIndex2] = t;
                b[k] ^= mPerm[(mPerm[mIndex1] + mPerm[mIndex2]) & 0xFF];
            }
            return o;
        }

        public override object Clone()
        {
            ARCFourSecurity s = new ARCFourSecurity();
            // Copying the array lets the clone continue the same keystream on its own.
            s.mPerm = (byte[])mPerm.Clone();
            s.mIndex1 = mIndex1;
            s.mIndex2 = mIndex2;
            return s;
        }
    }
}
