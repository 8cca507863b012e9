// Stands in for the Unity engine: textures (sizes and pixels kept in memory; nothing is drawn).
using System;
using System.IO;

namespace UnityEngine
{
    public class Texture : Object
    {
        internal int mWidth;
        internal int mHeight;

        public virtual int width { get { return mWidth; } set { mWidth = value; } }
        public virtual int height { get { return mHeight; } set { mHeight = value; } }
    }

    public class Texture2D : Texture
    {
        Color32[] mPixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        /// <summary>
        /// The mipmap flag is ignored and no mip levels exist here, while Unity allocates a mip
        /// chain when the flag is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            format_ = format;
            Alloc(width, height);
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap) { }

        TextureFormat format_;
        public TextureFormat format { get { return format_; } }

        internal override Object CloneObject()
        {
            Texture2D t = (Texture2D)base.CloneObject();
            t.mPixels = (Color32[])mPixels.Clone();
            return t;
        }

        void Alloc(int w, int h)
        {
            mWidth = Math.Max(0, w);
            mHeight = Math.Max(0, h);
            mPixels = new Color32[mWidth * mHeight];
        }

        public Color GetPixel(int x, int y)
        {
            if (mWidth == 0 || mHeight == 0) return Color.clear;
            x = Mathf.Clamp(x, 0, mWidth - 1);
            y = Mathf.Clamp(y, 0, mHeight - 1);
            return mPixels[y * mWidth + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= mWidth || y >= mHeight) return;
            mPixels[y * mWidth + x] = color;
        }

        /// <summary>
        /// Apply does nothing here, while Unity uploads the changed pixels to the graphics card.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

        // Takes the size from a PNG or JPEG header; the pixels stay blank (images are not decoded here).
        public bool LoadImage(byte[] data)
        {
            int w, h;
            if (!ImageSize(data, out w, out h)) return false;
            Alloc(w, h);
            for (int i = 0; i < mPixels.Length; i++) mPixels[i] = new Color32(255, 255, 255, 255);
            return true;
        }

        public bool LoadImage(byte[] data, bool markNonReadable) { return LoadImage(data); }

        internal static bool ImageSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null || d.Length < 24) return false;
            if (d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return true;
            }
            if (d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF) return false;
                    byte marker = d[i + 1];
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return true;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }

        // The pixels as a baseline JPEG file.
        public byte[] EncodeToJPG() { return EncodeToJPG(75); }

        public byte[] EncodeToJPG(int quality) { return JpegEncoder.Encode(mPixels, mWidth, mHeight, quality); }

        // Reads from the active render target; nothing is drawn here, so the screen is black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            ReadPixels(source, destX, destY, true);
        }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    SetPixel(destX + x, destY + y, Color.black);
        }
    }

    public class RenderTexture : Texture
    {
        bool mCreated;

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            mWidth = width;
            mHeight = height;
            this.depth = depth;
            this.format = format;
        }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public bool useMipMap { get; set; }

        public static RenderTexture active { get; set; }

        /// <summary>
        /// Each call makes a new texture, while Unity hands out pooled ones that ReleaseTemporary
        /// returns to its pool.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            return new RenderTexture(width, height, depthBuffer, format);
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            temp.Release();
        }

        /// <summary>
        /// This only sets a flag and reports success, while Unity allocates the texture on the
        /// graphics hardware and can return false.
        /// </summary>
        public bool Create()
        {
            mCreated = true;
            return true;
        }

        public bool IsCreated() { return mCreated; }
        public void Release() { mCreated = false; }
        public void DiscardContents() { }

    }
}
