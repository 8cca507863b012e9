// Stands in for the Unity engine: WWW (file:// URLs and local paths read from disk; network URLs fail with an error).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly string mUrl;
        byte[] mBytes;
        string mError;
        bool mDone;
        AssetBundle mBundle;

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        /// <summary>
        /// postData and headers are ignored and nothing goes over the network, unlike Unity's WWW,
        /// which sends the data as a POST with those headers.
        /// </summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            mUrl = url;
            // Done on the next frame, as a download would be.
            EngineLoop.AddPending(new AsyncOperation(), Fetch);
        }

        /// <summary>
        /// The version and crc are ignored and nothing is cached: this is a plain new WWW of the
        /// url, unlike Unity, which keeps downloaded bundles in a cache by version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }

        void Fetch()
        {
            try
            {
                string path = LocalPath(mUrl);
                if (path == null) mError = "Cannot connect to destination host";
                else if (!File.Exists(path)) mError = "Couldn't open file " + path;
                else mBytes = File.ReadAllBytes(path);
            }
            catch (Exception ex)
            {
                mError = ex.Message;
            }
            mDone = true;
        }

        // The disk path of a file:// URL or a plain path; null for network URLs.
        static string LocalPath(string url)
        {
            if (string.IsNullOrEmpty(url)) return null;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string p = Uri.UnescapeDataString(url.Substring(7));
                // file:///C:/x on Windows
                if (p.Length > 2 && p[0] == '/' && p[2] == ':') p = p.Substring(1);
                return p;
            }
            if (url.Contains("://")) return null;
            return url;
        }

        public override bool keepWaiting { get { return !mDone; } }
        public string url { get { return mUrl; } }
        public bool isDone { get { return mDone; } }
        public float progress { get { return mDone ? 1f : 0f; } }
        public float uploadProgress { get { return mDone ? 1f : 0f; } }
        public int bytesDownloaded { get { return mBytes != null ? mBytes.Length : 0; } }
        public string error { get { return mDone ? mError : null; } }
        public byte[] bytes { get { return mDone && mBytes != null ? mBytes : new byte[0]; } }
        public string text { get { return mDone && mBytes != null ? Encoding.UTF8.GetString(mBytes) : ""; } }
        public Dictionary<string, string> responseHeaders { get { return new Dictionary<string, string>(); } }
        public ThreadPriority threadPriority { get; set; }

        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                if (mBytes != null) t.LoadImage(mBytes);
                return t;
            }
        }

        /// <summary>
        /// These clips are new AudioClip objects made without the bytes read, unlike Unity, which
        /// builds the clip from the downloaded audio.
        /// </summary>
        public AudioClip audioClip { get { return new AudioClip(); } }
        public AudioClip GetAudioClip() { return new AudioClip(); }
        public AudioClip GetAudioClip(bool threeD) { return new AudioClip(); }
        public AudioClip GetAudioClip(bool threeD, bool stream) { return new AudioClip(); }

        // The bundle of the file read (its assets in the folder named like it).
        public AssetBundle assetBundle
        {
            get
            {
                if (!mDone || mError != null) return null;
                if (mBundle == null) mBundle = AssetBundle.LoadFromFile(LocalPath(mUrl));
                return mBundle;
            }
        }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            if (mBytes != null) tex.LoadImage(mBytes);
        }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }

        public void Dispose() { mBytes = null; }
    }

}
