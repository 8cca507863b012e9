// Stands in for the Unity engine: Texture2D.EncodeToJPG's encoder (baseline JPEG, YCbCr 4:4:4, the standard tables).
using System;
using System.IO;

namespace UnityEngine
{
    internal static class JpegEncoder
    {
        static readonly int[] kZigzag =
        {
            0, 1, 8, 16, 9, 2, 3, 10, 17, 24, 32, 25, 18, 11, 4, 5, 12, 19, 26, 33, 40, 48, 41, 34, 27, 20, 13, 6, 7, 14, 21, 28,
            35, 42, 49, 56, 57, 50, 43, 36, 29, 22, 15, 23, 30, 37, 44, 51, 58, 59, 52, 45, 38, 31, 39, 46, 53, 60, 61, 54, 47, 55, 62, 63,
        };

        static readonly int[] kLumQuant =
        {
            16, 11, 10, 16, 24, 40, 51, 61, 12, 12, 14, 19, 26, 58, 60, 55, 14, 13, 16, 24, 40, 57, 69, 56, 14, 17, 22, 29, 51, 87, 80, 62,
            18, 22, 37, 56, 68, 109, 103, 77, 24, 35, 55, 64, 81, 104, 113, 92, 49, 64, 78, 87, 103, 121, 120, 101, 72, 92, 95, 98, 112, 100, 103, 99,
        };

        static readonly int[] kChromQuant =
        {
            17, 18, 24, 47, 99, 99, 99, 99, 18, 21, 26, 66, 99, 99, 99, 99, 24, 26, 56, 99, 99, 99, 99, 99, 47, 66, 99, 99, 99, 99, 99, 99,
            99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99,
        };

        static readonly byte[] kDcLumBits = { 0, 1, 5, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0 };
        static readonly byte[] kDcChromBits = { 0, 3, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0 };
        static readonly byte[] kDcVals = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
        static readonly byte[] kAcLumBits = { 0, 2, 1, 3, 3, 2, 4, 3, 5, 5, 4, 4, 0, 0, 1, 0x7d };
        static readonly byte[] kAcLumVals =
        {
            0x01, 0x02, 0x03, 0x00, 0x04, 0x11, 0x05, 0x12, 0x21, 0x31, 0x41, 0x06, 0x13, 0x51, 0x61, 0x07,
            0x22, 0x71, 0x14, 0x32, 0x81, 0x91, 0xa1, 0x08, 0x23, 0x42, 0xb1, 0xc1, 0x15, 0x52, 0xd1, 0xf0,
            0x24, 0x33, 0x62, 0x72, 0x82, 0x09, 0x0a, 0x16, 0x17, 0x18, 0x19, 0x1a, 0x25, 0x26, 0x27, 0x28,
            0x29, 0x2a, 0x34, 0x35, 0x36, 0x37, 0x38, 0x39, 0x3a, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48, 0x49,
            0x4a, 0x53, 0x54, 0x55, 0x56, 0x57, 0x58, 0x59, 0x5a, 0x63, 0x64, 0x65, 0x66, 0x67, 0x68, 0x69,
            0x6a, 0x73, 0x74, 0x75, 0x76, 0x77, 0x78, 0x79, 0x7a, 0x83, 0x84, 0x85, 0x86, 0x87, 0x88, 0x89,
            0x8a, 0x92, 0x93, 0x94, 0x95, 0x96, 0x97, 0x98, 0x99, 0x9a, 0xa2, 0xa3, 0xa4, 0xa5, 0xa6, 0xa7,
            0xa8, 0xa9, 0xaa, 0xb2, 0xb3, 0xb4, 0xb5, 0xb6, 0xb7, 0xb8, 0xb9, 0xba, 0xc2, 0xc3, 0xc4, 0xc5,
            0xc6, 0xc7, 0xc8, 0xc9, 0xca, 0xd2, 0xd3, 0xd4, 0xd5, 0xd6, 0xd7, 0xd8, 0xd9, 0xda, 0xe1, 0xe2,
            0xe3, 0xe4, 0xe5, 0xe6, 0xe7, 0xe8, 0xe9, 0xea, 0xf1, 0xf2, 0xf3, 0xf4, 0xf5, 0xf6, 0xf7, 0xf8,
            0xf9, 0xfa,
        };
        static readonly byte[] kAcChromBits = { 0, 2, 1, 2, 4, 4, 3, 4, 7, 5, 4, 4, 0, 1, 2, 0x77 };
        static readonly byte[] kAcChromVals =
        {
            0x00, 0x01, 0x02, 0x03, 0x11, 0x04, 0x05, 0x21, 0x31, 0x06, 0x12, 0x41, 0x51, 0x07, 0x61, 0x71,
            0x13, 0x22, 0x32, 0x81, 0x08, 0x14, 0x42, 0x91, 0xa1, 0xb1, 0xc1, 0x09, 0x23, 0x33, 0x52, 0xf0,
            0x15, 0x62, 0x72, 0xd1, 0x0a, 0x16, 0x24, 0x34, 0xe1, 0x25, 0xf1, 0x17, 0x18, 0x19, 0x1a, 0x26,
            0x27, 0x28, 0x29, 0x2a, 0x35, 0x36, 0x37, 0x38, 0x39, 0x3a, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48,
            0x49, 0x4a, 0x53, 0x54, 0x55, 0x56, 0x57, 0x58, 0x59, 0x5a, 0x63, 0x64, 0x65, 0x66, 0x67, 0x68,
            0x69, 0x6a, 0x73, 0x74, 0x75, 0x76, 0x77, 0x78, 0x79, 0x7a, 0x82, 0x83, 0x84, 0x85, 0x86, 0x87,
            0x88, 0x89, 0x8a, 0x92, 0x93, 0x94, 0x95, 0x96, 0x97, 0x98, 0x99, 0x9a, 0xa2, 0xa3, 0xa4, 0xa5,
            0xa6, 0xa7, 0xa8, 0xa9, 0xaa, 0xb2, 0xb3, 0xb4, 0xb5, 0xb6, 0xb7, 0xb8, 0xb9, 0xba, 0xc2, 0xc3,
            0xc4, 0xc5, 0xc6, 0xc7, 0xc8, 0xc9, 0xca, 0xd2, 0xd3, 0xd4, 0xd5, 0xd6, 0xd7, 0xd8, 0xd9, 0xda,
            0xe2, 0xe3, 0xe4, 0xe5, 0xe6, 0xe7, 0xe8, 0xe9, 0xea, 0xf2, 0xf3, 0xf4, 0xf5, 0xf6, 0xf7, 0xf8,
            0xf9, 0xfa,
        };

        // Code and length of each symbol of a table given by its bit counts and values.
        sealed class Huffman
        {
            public readonly int[] Code = new int[256];
            public readonly int[] Size = new int[256];

            public Huffman(byte[] bits, byte[] vals)
            {
                int code = 0, k = 0;
                for (int len = 1; len <= 16; len++)
                {
                    for (int i = 0; i < bits[len - 1]; i++)
                    {
                        Code[vals[k]] = code++;
                        Size[vals[k]] = len;
                        k++;
                    }
                    code <<= 1;
                }
            }
        }

        sealed class BitWriter
        {
            readonly Stream mOut;
            int mBuf, mCount;

            public BitWriter(Stream output) { mOut = output; }

            public void Write(int code, int size)
            {
                for (int i = size - 1; i >= 0; i--)
                {
                    mBuf = (mBuf << 1) | ((code >> i) & 1);
                    if (++mCount == 8)
                    {
                        Emit();
                    }
                }
            }

            void Emit()
            {
                mOut.WriteByte((byte)mBuf);
                if (mBuf == 0xFF) mOut.WriteByte(0);
                mBuf = 0;
                mCount = 0;
            }

            // Pads the last byte with ones.
            public void Flush()
            {
                while (mCount != 0) Write(1, 1);
            }
        }

        static int[] Scale(int[] table, int quality)
        {
            quality = Mathf.Clamp(quality, 1, 100);
            int scale = quality < 50 ? 5000 / quality : 200 - quality * 2;
            int[] q = new int[64];
            for (int i = 0; i < 64; i++) q[i] = Mathf.Clamp((table[i] * scale + 50) / 100, 1, 255);
            return q;
        }

        // pixels: rows bottom first (Unity's order); the file is written top row first.
        internal static byte[] Encode(Color32[] pixels, int width, int height, int quality)
        {
            if (width <= 0 || height <= 0 || width > 65535 || height > 65535) return null;
            int[] lq = Scale(kLumQuant, quality), cq = Scale(kChromQuant, quality);
            MemoryStream ms = new MemoryStream();
            ms.Write(new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 0, 16, (byte)'J', (byte)'F', (byte)'I', (byte)'F', 0, 1, 1, 0, 0, 1, 0, 1, 0, 0 }, 0, 20);
            WriteQuant(ms, 0, lq);
            WriteQuant(ms, 1, cq);
            ms.Write(new byte[] { 0xFF, 0xC0, 0, 17, 8, (byte)(height >> 8), (byte)height, (byte)(width >> 8), (byte)width, 3, 1, 0x11, 0, 2, 0x11, 1, 3, 0x11, 1 }, 0, 19);
            WriteHuffman(ms, 0x00, kDcLumBits, kDcVals);
            WriteHuffman(ms, 0x10, kAcLumBits, kAcLumVals);
            WriteHuffman(ms, 0x01, kDcChromBits, kDcVals);
            WriteHuffman(ms, 0x11, kAcChromBits, kAcChromVals);
            ms.Write(new byte[] { 0xFF, 0xDA, 0, 12, 3, 1, 0x00, 2, 0x11, 3, 0x11, 0, 63, 0 }, 0, 14);

            Huffman dcL = new Huffman(kDcLumBits, kDcVals), acL = new Huffman(kAcLumBits, kAcLumVals);
            Huffman dcC = new Huffman(kDcChromBits, kDcVals), acC = new Huffman(kAcChromBits, kAcChromVals);
            BitWriter bw = new BitWriter(ms);
            float[] y = new float[64], cb = new float[64], cr = new float[64];
            int prevY = 0, prevCb = 0, prevCr = 0;
            for (int by = 0; by < height; by += 8)
            {
                for (int bx = 0; bx < width; bx += 8)
                {
                    for (int i = 0; i < 64; i++)
                    {
                        int px = Math.Min(bx + (i & 7), width - 1);
                        int row = Math.Min(by + (i >> 3), height - 1);
                        Color32 c = pixels[(height - 1 - row) * width + px];
                        y[i] = 0.299f * c.r + 0.587f * c.g + 0.114f * c.b - 128f;
                        cb[i] = -0.168736f * c.r - 0.331264f * c.g + 0.5f * c.b;
                        cr[i] = 0.5f * c.r - 0.418688f * c.g - 0.081312f * c.b;
                    }
                    prevY = Block(bw, y, lq, prevY, dcL, acL);
                    prevCb = Block(bw, cb, cq, prevCb, dcC, acC);
                    prevCr = Block(bw, cr, cq, prevCr, dcC, acC);
                }
            }
            bw.Flush();
            ms.WriteByte(0xFF);
            ms.WriteByte(0xD9);
            return ms.ToArray();
        }

        static void WriteQuant(Stream s, int id, int[] q)
        {
            s.Write(new byte[] { 0xFF, 0xDB, 0, 67, (byte)id }, 0, 5);
            for (int i = 0; i < 64; i++) s.WriteByte((byte)q[kZigzag[i]]);
        }

        static void WriteHuffman(Stream s, int id, byte[] bits, byte[] vals)
        {
            int len = 3 + 16 + vals.Length;
            s.Write(new byte[] { 0xFF, 0xC4, (byte)(len >> 8), (byte)len, (byte)id }, 0, 5);
            s.Write(bits, 0, 16);
            s.Write(vals, 0, vals.Length);
        }

        // DCT, quantisation and entropy coding of one 8x8 block; returns its DC value.
        static int Block(BitWriter bw, float[] data, int[] quant, int prevDc, Huffman dc, Huffman ac)
        {
            float[] tmp = new float[64];
            for (int v = 0; v < 8; v++)
            {
                for (int u = 0; u < 8; u++)
                {
                    float sum = 0f;
                    for (int x = 0; x < 8; x++) sum += data[v * 8 + x] * Cos(x, u);
                    tmp[v * 8 + u] = sum * (u == 0 ? 0.35355339f : 0.5f);
                }
            }
            int[] coef = new int[64];
            for (int u = 0; u < 8; u++)
            {
                for (int v = 0; v < 8; v++)
                {
                    float sum = 0f;
                    for (int yy = 0; yy < 8; yy++) sum += tmp[yy * 8 + u] * Cos(yy, v);
                    sum *= v == 0 ? 0.35355339f : 0.5f;
                    coef[v * 8 + u] = (int)Math.Round(sum / quant[v * 8 + u]);
                }
            }
            int dcVal = coef[0];
            Put(bw, dcVal - prevDc, dc, 0);
            int run = 0;
            for (int k = 1; k < 64; k++)
            {
                int val = coef[kZigzag[k]];
                if (val == 0)
                {
                    run++;
                    continue;
                }
                while (run > 15)
                {
                    bw.Write(ac.Code[0xF0], ac.Size[0xF0]);
                    run -= 16;
                }
                Put(bw, val, ac, run);
                run = 0;
            }
            if (run > 0) bw.Write(ac.Code[0x00], ac.Size[0x00]);
            return dcVal;
        }

        // A value as its category's code (after the zero run for AC) and its extra bits.
        static void Put(BitWriter bw, int val, Huffman table, int run)
        {
            int abs = Math.Abs(val), cat = 0;
            while (abs >> cat != 0) cat++;
            int sym = (run << 4) | cat;
            bw.Write(table.Code[sym], table.Size[sym]);
            if (cat > 0) bw.Write(val < 0 ? val + (1 << cat) - 1 : val, cat);
        }

        static readonly float[] sCos = MakeCos();

        static float[] MakeCos()
        {
            float[] c = new float[64];
            for (int x = 0; x < 8; x++)
                for (int u = 0; u < 8; u++)
                    c[x * 8 + u] = (float)Math.Cos((2 * x + 1) * u * Math.PI / 16);
            return c;
        }

        static float Cos(int x, int u) { return sCos[x * 8 + u]; }
    }
}
