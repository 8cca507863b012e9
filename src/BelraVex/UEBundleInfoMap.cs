using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Security.Cryptography;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace BelraVex
{
    public class UEBundleInfoMap
    {
        public static string BUNDLE_INFO_NAME = "BundleInfo.bytes";
        private List<UEBundle> mLstBundle = new List<UEBundle>();
        private Dictionary<string, UEBundle> mDicAssetName = new Dictionary<string, UEBundle>();
        
        public UEBundleInfoMap()
        {
        }

        public uint Version { get; set; }

        public void Release()
		{
            for (int i = 0; i < mLstBundle.Count; i++)
            {
                mLstBundle[i].Release(true);
            }
            mLstBundle.Clear();
			mDicAssetName.Clear();
			Version = 0;
		}

        public bool LoadDLCFileFromStreaming()
        {
            string dlcpath = BelraVexFileUtil.BUNDLE_STREAMING_DIRECTORY + BUNDLE_INFO_NAME;
            if (!File.Exists(dlcpath))
            {
                return false;
            }
            return LoadFromPath(dlcpath);
        }

        public bool LoadDLCFileFromPersist()
        {
            string dlcpath = BelraVexFileUtil.BUNDLE_DIRECTORY + BUNDLE_INFO_NAME;
            if (!File.Exists(dlcpath))
            {
                return false;
            }
            return LoadFromPath(dlcpath);
        }

        public bool SaveDLCFile()
        {
            string path = BelraVexFileUtil.BUNDLE_DIRECTORY + BUNDLE_INFO_NAME;
			return SaveToPath(path, Version);
        }
		
		public bool LoadFromBytes(byte[] bytes, bool binary = true)
        {
            if (null == bytes)
            {
                return false;
            }
            bool result = true;
            if (!binary)
            {
                UETextFile uetf = new UETextFile(Encoding.Unicode);
                if (!uetf.OpenRead(bytes))
                {
                    uetf.Close();
                    return false;
                }
                result = LoadText(uetf);
                uetf.Close();
            }
            else
            {
                UEBinaryFile uebf = new UEBinaryFile(Encoding.Unicode);
                if (!uebf.OpenRead(bytes))
                {
                    uebf.Close();
                    return false;
                }
                result = LoadBinary(uebf);
                uebf.Close();
            }
            return result;
        }		
		
        public bool LoadFromPath(string path, bool binary = true)
        {
            if (!binary)
            {
                UETextFile uetf = new UETextFile(Encoding.Unicode);
                if (!uetf.OpenRead(path))
                {
                    uetf.Close();
                    return false;
                }
                bool ret = LoadText(uetf);
                uetf.Close();
                return ret;
            }
            else //binary
            {
                UEBinaryFile uebf = new UEBinaryFile(Encoding.Unicode);
                if (!uebf.OpenRead(path))
                {
                    uebf.Close();
                    return false;
                }
                bool ret = LoadBinary(uebf);
                uebf.Close();
                return ret;
            }
        }

        public bool SaveToPath(string path, uint bundleid, bool binary = true)
        {
            if (!binary)
            {
                UETextFile uetf = new UETextFile(Encoding.Unicode);
                if (!uetf.OpenWrite(path, OPEN_MODE.OPEN_WRITE_CREATE))
                {
                    uetf.Close();
                    return false;
                }
                bool ret = SaveText(uetf, bundleid);
                uetf.Close();
                return ret;
            }
            else //binary
            {
                UEBinaryFile uebf = new UEBinaryFile(Encoding.Unicode);
                if (!uebf.OpenWrite(path,OPEN_MODE.OPEN_WRITE_CREATE))
                {
                    uebf.Close();
                    return false;
                }
                bool result = SaveBinary(uebf, bundleid);
                uebf.Close();
                return result;
            }
        }
		
        protected bool LoadBinary(UEBinaryFile fs)
        {
            if (null == fs)
            {
                return false;
            }
            UnLoadBundleMap();
            try
            {

                Version = fs.Reader.ReadUInt32();
                int count = fs.Reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    UEBundle ueb = new UEBundle(string.Empty);
                    if (ueb.Load(fs, Version))
                    {
                        mLstBundle.Add(ueb);
                        ueb.AddAssetDic(mDicAssetName);
                    }
                    else
                    {
                        return false;
                    }
                }

            }
            catch (Exception e)
            {
                UELogMan.LogException(e, LoggerFile.LF_DEFAULT);
                return false;
            }
            return true;
        }

        public bool Equal(UEBundleInfoMap uim)
        {
            if (mLstBundle.Count != uim.mLstBundle.Count)
            {
                return false;
            }
            for (int i = 0; i < mLstBundle.Count; i++)
            {
                if (!mLstBundle[i].Equal(uim.mLstBundle[i]))
                {
                    return false;
                }
            }
            return true;
        }

		
        protected bool SaveBinary(UEBinaryFile fs, uint version)
        {
            if (null == fs)
            {
                return false;
            }
            fs.Writer.Write(version);
            int count = mLstBundle.Count;
            fs.Writer.Write(count);
            bool result = true;
            for (int i = 0; i < count; i++)
            {
                if (!mLstBundle[i].Save(fs))
                {
                    result = false;
                }
            }
            return result;
        }

        protected bool LoadText(UETextFile fs)
        {
            if (null == fs)
            {
                return false;
            }
            UnLoadBundleMap();
            Version = uint.Parse(fs.Reader.ReadLine());
            int count = int.Parse(fs.Reader.ReadLine());
            for (int i = 0; i < count; i++)
            {
                UEBundle ueb = new UEBundle(string.Empty);
                if (ueb.LoadText(fs, Version))
                {
                    mLstBundle.Add(ueb);
                    ueb.AddAssetDic(mDicAssetName);
                }
            }
            return true;
        }

        protected bool SaveText(UETextFile fs, uint version)
        {
            if (null == fs)
            {
                return false;
            }
            fs.Writer.WriteLine(version);
            int count = mLstBundle.Count;
            fs.Writer.WriteLine(count);
            bool result = true;
            for (int i = 0; i < count; i++)
            {
                if (!mLstBundle[i].SaveText(fs))
                {
                    result = false;
                }
            }
            return result;
        }
		
		public void UnLoadBundleMap()
		{
            mLstBundle.Clear();
			mDicAssetName.Clear();
		}
		
        public UEBundle RegisterBundleName(string assetname, string bundlename)
		{
            UEBundle bundle = GetBundle(bundlename);
            if (null == bundle)
            {
                bundle = new UEBundle(bundlename);
				mLstBundle.Add(bundle);
				bundle.AddAssetDic(mDicAssetName);
            }
            bundle.AddFile(assetname);
            return bundle;
		}
		
		internal void UnRegisterByBundleName(string bundleName)
		{
			for (int i = 0; i < mLstBundle.Count; i++)
			{
				if (mLstBundle[i].BundleName == bundleName)
				{
					UEBundle removed = mLstBundle[i];
					mLstBundle.RemoveAt(i);
					List<string> staleKeys = new List<string>();
					foreach (KeyValuePair<string, UEBundle> kv in mDicAssetName)
					{
						if (ReferenceEquals(kv.Value, removed))
						{
							staleKeys.Add(kv.Key);
						}
					}
					for (int k = 0; k < staleKeys.Count; k++)
					{
						mDicAssetName.Remove(staleKeys[k]);
					}
					break;
				}
			}
		}
		
		internal UEBundle GetBundle(string bundlename)
		{
            for (int i = 0; i < mLstBundle.Count; i++)
            {
                if (mLstBundle[i].BundleName == bundlename)
                {
                    return mLstBundle[i];
                }
            }
			return null;
		}		
		
		internal bool HasAsset(string assetname)
		{
			return mDicAssetName.ContainsKey(assetname);
		}

        public UEBundle GetBundleByAssetName(string assetname)
        {
            UEBundle bundle = null;
            mDicAssetName.TryGetValue(assetname, out bundle);
            return bundle;
        }
		
		internal void RemoveBundle(UEBundle bundle)
		{
            mLstBundle.Remove(bundle);
		}

        internal string GetBundleName(string assetname)
        {
            for (int i = 0; i < mLstBundle.Count; i++)
            {
                if (mLstBundle[i].HasAsset(assetname))
                {
                    return mLstBundle[i].BundleName;
                }
            }
            return string.Empty;
        }
		
		internal int GetCount()
		{
            return mLstBundle.Count;
		}

        public List<UEBundle> GetNotUnloadBundle()
        {
            List<UEBundle> notUnLoads = new List<UEBundle>();
            for (int i = 0; i < mLstBundle.Count; i++)
            {
                if (null != mLstBundle[i].Bundle)
                {
                    notUnLoads.Add(mLstBundle[i]);
                }
            }
            return notUnLoads;
        }

        internal UEBundle GetBundleByIndex(int index)
        {
            if (index < 0 || index >= mLstBundle.Count)
            {
                return null;
            }
            return mLstBundle[index];
        }
	}
	
	public struct UEBundleLoadParam
    {
		public string Name;
		public LOADPRIORITY Priority;
		public bool SaveBundle;
		public Action<string, UEBundleLoading> CallAction;
		public bool FromStreamingAssets;
		public LOAD_ASYNC AsyncType;
        public float LoadTime;
        public void AddCallBack(Action<string, UEBundleLoading> callback)
		{
			if (null == callback)
			{
				return;
			}
			CallAction += callback;
		}
		
		public void CallBack(UEBundleLoading loading)
        {
            if (null != CallAction)
            {
                CallAction(Name, loading);
                loading.State = LoadState.Delete;
                CallAction = null;
            }
        }

        public void LoadTimeLog()
        {
            UELogMan.LogMsg("load www " + Name 
                                + " use time: " + LoadTime, LoggerFile.LF_DEFAULT);
        }
    }

}//end using
