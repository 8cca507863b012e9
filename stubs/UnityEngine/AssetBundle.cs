// Stands in for the Unity engine: AssetBundle over folders under Assets/ (a bundle file's assets sit in the folder named like it).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundleRequest : AsyncOperation
    {
        internal Object mAsset;
        internal Object[] mAll;

        public Object asset { get { return mAsset; } }
        public Object[] allAssets { get { return mAll ?? (mAsset != null ? new[] { mAsset } : new Object[0]); } }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle mBundle;

        public AssetBundle assetBundle { get { return mBundle; } }
    }

    public class AssetBundle : Object
    {
        static readonly List<AssetBundle> sLoaded = new List<AssetBundle>();

        // Folder holding the bundle's assets (null: a bundle read from memory, placeholders only).
        readonly string mRoot;
        readonly string mPath;
        readonly List<Object> mAssets = new List<Object>();

        AssetBundle(string path, string root)
        {
            mPath = path;
            mRoot = root;
            name = path != null ? Path.GetFileName(path) : "";
        }

        public bool isStreamedSceneAssetBundle { get { return false; } }

        // Null (with an error, as Unity) when the file is missing or already loaded.
        public static AssetBundle LoadFromFile(string path) { return LoadFromFile(path, 0u, 0ul); }
        public static AssetBundle LoadFromFile(string path, uint crc) { return LoadFromFile(path, crc, 0ul); }

        /// <summary>
        /// The crc and offset are ignored here, where Unity fails the load on a CRC mismatch and
        /// reads the archive starting at the offset.
        /// </summary>
        public static AssetBundle LoadFromFile(string path, uint crc, ulong offset)
        {
            if (string.IsNullOrEmpty(path) || (!File.Exists(path) && !Directory.Exists(path)))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            string full = Path.GetFullPath(path);
            if (sLoaded.Exists(b => b.mPath == full))
            {
                Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            string root = Directory.Exists(full) ? full : Path.Combine(Path.GetDirectoryName(full), Path.GetFileNameWithoutExtension(full));
            AssetBundle b = new AssetBundle(full, Directory.Exists(root) ? root : null);
            sLoaded.Add(b);
            return b;
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return LoadFromFileAsync(path, 0u); }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc)
        {
            AssetBundleCreateRequest req = new AssetBundleCreateRequest();
            EngineLoop.AddPending(req, () => req.mBundle = LoadFromFile(path, crc));
            return req;
        }

        public static AssetBundle LoadFromMemory(byte[] binary) { return LoadFromMemory(binary, 0u); }

        public static AssetBundle LoadFromMemory(byte[] binary, uint crc)
        {
            if (binary == null || binary.Length == 0) return null;
            // The bytes are not read: any non-empty array gives an empty bundle that is not added
            // to the loaded list, so UnloadAllAssetBundles never reaches it; Unity builds the
            // bundle from the data.
            return new AssetBundle(null, null);
        }

        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary)
        {
            AssetBundleCreateRequest req = new AssetBundleCreateRequest();
            EngineLoop.AddPending(req, () => req.mBundle = LoadFromMemory(binary));
            return req;
        }

        public bool Contains(string name) { return mRoot != null && AssetFiles.FindFile(mRoot, AssetName(name)) != null; }

        // Asset names may be full asset paths ("assets/ui/x.prefab"): the file name is looked up too.
        static string AssetName(string name) { return name.Replace('\\', '/'); }

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }

        public Object LoadAsset(string name, Type type)
        {
            if (mDestroyed || string.IsNullOrEmpty(name)) return null;
            Object o = null;
            if (mRoot != null)
            {
                string n = AssetName(name);
                string file = AssetFiles.FindFile(mRoot, n) ?? AssetFiles.FindFile(mRoot, Path.GetFileName(n));
                if (file != null) o = AssetFiles.FromFile(file, type);
            }
            // A missing asset asked for as Object or GameObject yields a built placeholder here,
            // where Unity returns null.
            if (o == null && (type == typeof(Object) || type == typeof(GameObject))) o = PrefabPlaceholder.Build(name);
            if (o != null && !mAssets.Contains(o)) mAssets.Add(o);
            return o;
        }

        public AssetBundleRequest LoadAssetAsync(string name) { return LoadAssetAsync(name, typeof(Object)); }
        public AssetBundleRequest LoadAssetAsync<T>(string name) { return LoadAssetAsync(name, typeof(T)); }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            AssetBundleRequest req = new AssetBundleRequest();
            EngineLoop.AddPending(req, () => req.mAsset = LoadAsset(name, type));
            return req;
        }

        public Object[] LoadAllAssets() { return LoadAllAssets(typeof(Object)); }

        public T[] LoadAllAssets<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in LoadAllAssets(typeof(T))) list.Add((T)o);
            return list.ToArray();
        }

        public Object[] LoadAllAssets(Type type)
        {
            List<Object> list = new List<Object>();
            if (mRoot == null) return list.ToArray();
            foreach (string f in Directory.GetFiles(mRoot, "*", SearchOption.AllDirectories))
            {
                if (f.EndsWith(".meta")) continue;
                Object o = AssetFiles.FromFile(f, type);
                if (o != null) list.Add(o);
            }
            mAssets.AddRange(list);
            return list.ToArray();
        }

        public AssetBundleRequest LoadAllAssetsAsync()
        {
            AssetBundleRequest req = new AssetBundleRequest();
            EngineLoop.AddPending(req, () => req.mAll = LoadAllAssets());
            return req;
        }

        public string[] GetAllAssetNames()
        {
            List<string> names = new List<string>();
            if (mRoot == null) return names.ToArray();
            foreach (string f in Directory.GetFiles(mRoot, "*", SearchOption.AllDirectories))
            {
                // Names are relative to the bundle's folder here, where Unity lists full lowercase
                // asset paths that begin with assets/.
                if (!f.EndsWith(".meta")) names.Add(Path.GetRelativePath(mRoot, f).Replace('\\', '/').ToLowerInvariant());
            }
            return names.ToArray();
        }

        public string[] GetAllScenePaths() { return new string[0]; }

        // Unload(true) also destroys the assets loaded from the bundle.
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object o in mAssets) DestroyImmediate(o);
            }
            mAssets.Clear();
            sLoaded.Remove(this);
            mDestroyed = true;
        }

        public static void UnloadAllAssetBundles(bool unloadAllObjects)
        {
            foreach (AssetBundle b in sLoaded.ToArray()) b.Unload(unloadAllObjects);
        }
    }
}
