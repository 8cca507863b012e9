// Stands in for the Unity engine: Resources (files under Assets/Resources) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] mBytes;

        public TextAsset() : this(new byte[0]) { }
        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? "")) { }
        internal TextAsset(byte[] bytes) { mBytes = bytes; }

        public byte[] bytes { get { return (byte[])mBytes.Clone(); } }

        // UTF-8 text; a byte order mark is dropped.
        public string text
        {
            get
            {
                int skip = mBytes.Length >= 3 && mBytes[0] == 0xEF && mBytes[1] == 0xBB && mBytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(mBytes, skip, mBytes.Length - skip);
            }
        }

        public override string ToString() { return text; }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object mAsset;

        public Object asset { get { return mAsset; } }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> sCache = new Dictionary<string, Object>();

        static string Root { get { return Path.Combine(Application.dataPath, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        // The asset at Assets/Resources/<path>.<ext>; a prefab with no file is a blank placeholder.
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            string key = path + "|" + systemTypeInstance.FullName;
            Object cached;
            if (sCache.TryGetValue(key, out cached) && cached != null) return cached;
            Object o = AssetFiles.LoadFrom(Root, path.Replace('\\', '/'), systemTypeInstance);
            if (o != null) sCache[key] = o;
            return o;
        }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            ResourceRequest req = new ResourceRequest();
            EngineLoop.AddPending(req, () => req.mAsset = Load(path, type));
            return req;
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

        public static Object[] LoadAll(string path, Type type)
        {
            List<Object> list = new List<Object>();
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return list.ToArray();
            foreach (string f in Directory.GetFiles(dir))
            {
                Object o = Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)).Replace('\\', '/'), type);
                if (o != null && !list.Contains(o)) list.Add(o);
            }
            return list.ToArray();
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in LoadAll(path, typeof(T))) list.Add((T)o);
            return list.ToArray();
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            List<string> keys = new List<string>();
            foreach (KeyValuePair<string, Object> p in sCache)
            {
                if (ReferenceEquals(p.Value, assetToUnload)) keys.Add(p.Key);
            }
            foreach (string k in keys) sCache.Remove(k);
        }

        // Loaded assets are dropped from the cache; the next Load reads them again.
        public static AsyncOperation UnloadUnusedAssets()
        {
            sCache.Clear();
            AsyncOperation op = new AsyncOperation();
            EngineLoop.AddPending(op, null);
            return op;
        }
    }

    // Reads asset files by their extension; builds prefab placeholders.
    internal static class AssetFiles
    {
        static readonly string[] sTextExt = { ".txt", ".bytes", ".xml", ".json", ".csv", ".html", ".htm", ".yaml", ".fnt", ".lua" };
        static readonly string[] sImageExt = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp" };
        static readonly string[] sAudioExt = { ".wav", ".mp3", ".ogg" };

        // The file <root>/<path>.* (or <root>/<path> when the path carries its extension).
        internal static string FindFile(string root, string path)
        {
            string full = Path.Combine(root, path);
            if (File.Exists(full)) return full;
            string dir = Path.GetDirectoryName(full);
            string name = Path.GetFileName(full);
            if (!Directory.Exists(dir) || name.Length == 0) return null;
            foreach (string f in Directory.GetFiles(dir, name + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta")) return f;
            }
            return null;
        }

        internal static Object LoadFrom(string root, string path, Type type)
        {
            string file = FindFile(root, path);
            if (file != null)
            {
                Object o = FromFile(file, type);
                if (o != null) return o;
            }
            // Unity's Resources.Load gives null for a missing asset, but this stub still builds a
            // placeholder when Object or GameObject is requested.
            if (type == typeof(Object) || type == typeof(GameObject)) return PrefabPlaceholder.Build(path);
            return null;
        }

        internal static Object FromFile(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(file);
            Object o;
            if (Array.IndexOf(sTextExt, ext) >= 0)
            {
                o = new TextAsset(File.ReadAllBytes(file));
            }
            else if (Array.IndexOf(sImageExt, ext) >= 0)
            {
                Texture2D t = new Texture2D(0, 0);
                if (!t.LoadImage(File.ReadAllBytes(file))) t = new Texture2D(4, 4);
                o = t;
            }
            else if (Array.IndexOf(sAudioExt, ext) >= 0)
            {
                // Audio files give an empty clip because the file's samples are not read, unlike
                // Unity, which imports the audio data.
                o = new AudioClip();
            }
            else if (ext == ".mat")
            {
                // The material file's contents are ignored and every material gets the Standard
                // shader, while Unity keeps the shader and properties saved with the material.
                o = new Material(Shader.Find("Standard"));
            }
            else if (ext == ".shader")
            {
                o = Shader.Find(name);
            }
            else if (ext == ".anim")
            {
                o = new AnimationClip();
            }
            else
            {
                // A prefab (or other object file): its layout is not read, the placeholder stands for it.
                o = PrefabPlaceholder.Build(name);
                if (o == null) o = new GameObject(name, true);
            }
            if (o == null) return null;
            o.name = name;
            if (!type.IsInstanceOfType(o))
            {
                // A Component type asks for the prefab's component.
                GameObject go = o as GameObject;
                if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
                return null;
            }
            return o;
        }
    }
}
