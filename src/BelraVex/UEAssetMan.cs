using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Base of the asset managers: keeps the loaded assets (by name), the loaded bundles and the
    /// bundles being loaded, hands assets out with a reference each, and frees them as their
    /// ASSET_STAY_TYPE allows.
    /// </summary>
    public class UEAssetMan
    {
        protected UEDLCMan mParent;
        protected Dictionary<string, UEAsset> mDicAsset = new Dictionary<string, UEAsset>();
        protected Dictionary<string, UEBundle> mDicBundle = new Dictionary<string, UEBundle>();
        protected Dictionary<string, UEBundle> mDicLoadingBundle = new Dictionary<string, UEBundle>();

        public UEAssetMan(UEDLCMan parent)
        {
            mParent = parent;
        }

        /// <summary>
        /// Seconds a freed bundle stays loaded before it may unload.
        /// </summary>
        public float UnLoadBundleDelayTime { get; set; }

        public Dictionary<string, UEAsset> DicAsset
        {
            get { return mDicAsset; }
        }

        /// <summary>
        /// Bundles still loading, whose assets are waiting for them.
        /// </summary>
        public Dictionary<string, UEBundle> DicLoadingAsset
        {
            get { return mDicLoadingBundle; }
        }

        protected static RESOURCE_LOADING_LEVEL CurLoadingLevel
        {
            get
            {
                if (BelraVexRoot.ResMgrImp == null)
                {
                    return RESOURCE_LOADING_LEVEL.NORMAL;
                }
                return BelraVexRoot.ResMgrImp.LoadingLevel;
            }
        }

        public virtual bool HasAssetLoaded(string name)
        {
            UEAsset asset;
            return mDicAsset.TryGetValue(name, out asset) && asset.Asset != null;
        }

        internal bool HasAssetInLoadedDic(string name)
        {
            return mDicAsset.ContainsKey(name);
        }

        internal UEBundle GetBundle(string assetname)
        {
            return mParent.GetBundleByAssetName(assetname);
        }

        internal UEBundle GetBundleByBundleName(string bundlename)
        {
            return mParent.GetBundleByBundleName(bundlename);
        }

        internal bool InLoadedDic(string bundlename)
        {
            return mDicBundle.ContainsKey(bundlename);
        }

        internal bool InLoadingBundle(string bundlename)
        {
            return mDicLoadingBundle.ContainsKey(bundlename);
        }

        internal UEBundle GetLoadingBundle(string bundlename)
        {
            UEBundle bundle;
            mDicLoadingBundle.TryGetValue(bundlename, out bundle);
            return bundle;
        }

        internal UEBundle GetLoadingBundleByAssetName(string assetname)
        {
            UEBundle bundle = GetBundle(assetname);
            if (bundle == null || !InLoadingBundle(bundle.BundleName))
            {
                return null;
            }
            return bundle;
        }

        internal int GetLoadedBundleCount()
        {
            return mDicBundle.Count;
        }

        internal void AddLoadedBundle(UEBundle bundle)
        {
            if (bundle != null && !mDicBundle.ContainsKey(bundle.BundleName))
            {
                mDicBundle.Add(bundle.BundleName, bundle);
            }
        }

        /// <summary>
        /// Registers a loaded object under name; an existing entry is kept and returned.
        /// </summary>
        internal UEAsset AddAsset(string name, UnityEngine.Object obj)
        {
            UEAsset asset;
            if (mDicAsset.TryGetValue(name, out asset))
            {
                if (asset.Asset == null)
                {
                    asset.SetAsset(obj);
                }
                return asset;
            }
            asset = new UEAsset(name, obj);
            mDicAsset.Add(name, asset);
            return asset;
        }

        /// <summary>
        /// Delivers a loaded asset at once; otherwise loads it from its bundle, loading the bundle
        /// first when needed. The callback gets null (and the error is logged) when no bundle
        /// holds the asset.
        /// </summary>
        internal virtual bool GetAsset(string name, Action<string, object> callback, ASSET_STAY_TYPE staytype = ASSET_STAY_TYPE.USE_LIFE, LOADPRIORITY priority = LOADPRIORITY.NORMAL, LOAD_ASYNC async = LOAD_ASYNC.ASYNC)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            if (HasAssetLoaded(name))
            {
                UEAsset asset = mDicAsset[name];
                asset.SetStayType(staytype);
                if (null != callback)
                {
                    callback(name, asset.GetAsset(false));
                }
                return true;
            }
            UEBundle bundle = GetBundle(name);
            if (null == bundle)
            {
                if (null != callback)
                {
                    callback(name, null);
                }
                UELogMan.LogError("cant find bundle of asset: " + name, LoggerFile.LF_DEFAULT);
                return false;
            }
            bundle.MaxStayTime = UnLoadBundleDelayTime;
            bundle.AddAssetCallBack(name, callback, null, priority, staytype, async);
            if (InLoadedDic(bundle.BundleName))
            {
                AsyncLoadAsset(bundle);
                return true;
            }
            if (InLoadingBundle(bundle.BundleName))
            {
                return true;
            }
            UEBundleLoadParam loadparam = new UEBundleLoadParam();
            loadparam.Name = bundle.BundleName;
            loadparam.CallAction = OnLoadBundleFinished;
            loadparam.Priority = priority;
            loadparam.AsyncType = async;
            BelraVexRoot.ResMgrImp.LoadingMan.AddLoader(loadparam);
            mDicLoadingBundle.Add(bundle.BundleName, bundle);
            return true;
        }

        void OnLoadBundleFinished(string name, UEBundleLoading loading)
        {
            UEBundle bundle = GetLoadingBundle(name);
            if (null == bundle)
            {
                UELogMan.LogError("onloadbundle but not in loading map! " + name, LoggerFile.LF_DEFAULT);
                return;
            }
            if (null == loading || !bundle.SetAssetBundle(loading.GetAssetBundle()))
            {
                for (int i = 0; i < bundle.LstCallBack.Count; i++)
                {
                    if (bundle.LstCallBack[i].Callback != null)
                    {
                        bundle.LstCallBack[i].Callback(bundle.LstCallBack[i].AssetName, null);
                    }
                }
                ReleaseInLoadBundleError(bundle);
                return;
            }
            mDicLoadingBundle.Remove(name);
            AddLoadedBundle(bundle);
            AsyncLoadAsset(bundle);
        }

        /// <summary>
        /// Loads the assets waiting on a loaded bundle.
        /// </summary>
        internal void AsyncLoadAsset(UEBundle bundle)
        {
            for (int i = 0; i < bundle.LstCallBack.Count; i++)
            {
                AssetCallBack cb = bundle.LstCallBack[i];
                LoadAsset(cb.AssetName, cb.Callback, mParent.LoadAsync && cb.AsyncType == LOAD_ASYNC.ASYNC, bundle);
            }
            bundle.LstCallBack.Clear();
        }

        /// <summary>
        /// Loads one asset of a loaded bundle: over frames through the asset loading queue when
        /// async, else at once. Priority and stay type come from the bundle's waiting request.
        /// </summary>
        internal void LoadAsset(string name, Action<string, object> callback, bool async, UEBundle bundle)
        {
            AssetCallBack info = bundle.GetAssetCallBack(name);
            ASSET_STAY_TYPE staytype = info != null ? info.StayType : ASSET_STAY_TYPE.USE_LIFE;
            LOADPRIORITY priority = info != null ? info.Priority : LOADPRIORITY.NORMAL;
            if (HasAssetLoaded(name))
            {
                UEAsset loaded = mDicAsset[name];
                loaded.SetStayType(staytype);
                loaded.AddCallBack(callback);
                loaded.CallBack();
                return;
            }
            if (async)
            {
                UEAssetLoadParam param = new UEAssetLoadParam();
                param.Name = name;
                param.Bundle = bundle;
                param.AssetMan = this;
                param.CallAction = callback;
                param.Priority = priority;
                param.StayType = staytype;
                param.AsyncType = LOAD_ASYNC.ASYNC;
                BelraVexRoot.ResMgrImp.AssetLoadingMan.LoadAsset(param);
                return;
            }
            UnityEngine.Object obj = bundle.LoadAsset(name);
            OnAssetLoaded(name, obj, bundle, staytype, callback);
        }

        /// <summary>
        /// Registers an object loaded from bundle and delivers it to callback (null when the
        /// load failed). The bundle counts the asset as one of its holders.
        /// </summary>
        internal UEAsset OnAssetLoaded(string name, UnityEngine.Object obj, UEBundle bundle, ASSET_STAY_TYPE staytype, Action<string, object> callback)
        {
            if (obj == null)
            {
                UELogMan.LogError("load asset error: " + name + " bundle: " + (bundle != null ? bundle.BundleName : string.Empty), LoggerFile.LF_DEFAULT);
                if (callback != null)
                {
                    callback(name, null);
                }
                return null;
            }
            bool isnew = !mDicAsset.ContainsKey(name);
            UEAsset asset = AddAsset(name, obj);
            asset.SetStayType(staytype);
            if (isnew && bundle != null)
            {
                bundle.AddAssetReference(name, asset.GetHashCode());
            }
            asset.AddCallBack(callback);
            asset.CallBack();
            return asset;
        }

        /// <summary>
        /// The loaded asset at once, with a reference; loads it from its bundle synchronously
        /// when needed. Null (with the error logged) when it can't be found.
        /// </summary>
        internal virtual object GetAssetInTime(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            UEAsset asset;
            if (mDicAsset.TryGetValue(name, out asset) && asset.Asset != null)
            {
                return asset.GetAsset(false);
            }
            UEBundle bundle = GetBundle(name);
            if (null == bundle)
            {
                UELogMan.LogError("cant find bundle of asset: " + name, LoggerFile.LF_DEFAULT);
                return null;
            }
            UnityEngine.Object obj = bundle.LoadAsset(name);
            if (obj == null)
            {
                UELogMan.LogError("load asset error: " + name + " bundle: " + bundle.BundleName, LoggerFile.LF_DEFAULT);
                return null;
            }
            AddLoadedBundle(bundle);
            bool isnew = !mDicAsset.ContainsKey(name);
            asset = AddAsset(name, obj);
            if (isnew)
            {
                bundle.AddAssetReference(name, asset.GetHashCode());
            }
            return asset.GetAsset(false);
        }

        /// <summary>
        /// Gives back one reference; with removeindic the asset is dropped at once when its stay
        /// type allows a forced release.
        /// </summary>
        internal void ReleaseAssetReference(string name, bool removeindic = false)
        {
            UEAsset asset;
            if (!mDicAsset.TryGetValue(name, out asset))
            {
                return;
            }
            asset.ReleaseAssetReference();
            if (removeindic && asset.CanRelease(true, CurLoadingLevel))
            {
                FreeAsset(name);
            }
        }

        /// <summary>
        /// Withdraws a callback still waiting for its bundle.
        /// </summary>
        internal virtual bool ReleaseAssetCallback(string assetname, Action<string, object> func)
        {
            UEBundle bundle = GetLoadingBundleByAssetName(assetname);
            if (null == bundle)
            {
                return false;
            }
            bundle.ReleaseAssetCallBack(assetname, func);
            return true;
        }

        internal void ReleaseBundleReference(string assetname, int hashcode)
        {
            UEBundle bundle = GetBundle(assetname);
            if (bundle != null)
            {
                bundle.ReleaseAssetReference(assetname, hashcode);
            }
        }

        internal void ReleaseInLoadBundleError(UEBundle bundle)
        {
            mDicLoadingBundle.Remove(bundle.BundleName);
            bundle.Release(true);
        }

        /// <summary>
        /// Unloads a loaded bundle given by its bundle name or by the name of an asset in it;
        /// only a bundle nobody references unloads.
        /// </summary>
        internal void UnloadBundle(string name, bool allasset)
        {
            UEBundle bundle;
            if (!mDicBundle.TryGetValue(name, out bundle))
            {
                bundle = GetBundle(name);
                if (bundle == null || !mDicBundle.ContainsKey(bundle.BundleName))
                {
                    return;
                }
            }
            if (bundle.UnloadBundle(allasset))
            {
                mDicBundle.Remove(bundle.BundleName);
            }
        }

        internal List<UEAsset> GetRefAssetLst()
        {
            List<UEAsset> lst = new List<UEAsset>();
            foreach (UEAsset asset in mDicAsset.Values)
            {
                if (asset.Reference > 0)
                {
                    lst.Add(asset);
                }
            }
            return lst;
        }

        /// <summary>
        /// Assets kept beyond their use: every stay type after SLEF_LIFE.
        /// </summary>
        internal List<UEAsset> GetStayAssetLst()
        {
            List<UEAsset> lst = new List<UEAsset>();
            foreach (UEAsset asset in mDicAsset.Values)
            {
                if (asset.AssetStayType > ASSET_STAY_TYPE.SLEF_LIFE)
                {
                    lst.Add(asset);
                }
            }
            return lst;
        }

        /// <summary>
        /// Writes one line per loaded asset: name, references, stay type, bundle.
        /// </summary>
        internal void SaveLoadedAssets(UETextFile file)
        {
            foreach (UEAsset asset in mDicAsset.Values)
            {
                file.Writer.WriteLine(asset.AssetName + "\t" + asset.Reference + "\t" + asset.AssetStayType + "\t" + asset.GetBundleName());
            }
        }

        /// <summary>
        /// Leaving a scene drops every asset a forced release allows (unless skip) and unloads the
        /// bundles nobody references any more.
        /// </summary>
        internal void OnLeaveScene(bool skip = false)
        {
            if (skip)
            {
                return;
            }
            RESOURCE_LOADING_LEVEL level = CurLoadingLevel;
            List<string> lstFree = new List<string>();
            foreach (KeyValuePair<string, UEAsset> each in mDicAsset)
            {
                if (each.Value.CanRelease(true, level))
                {
                    lstFree.Add(each.Key);
                }
            }
            for (int i = 0; i < lstFree.Count; i++)
            {
                FreeAsset(lstFree[i]);
            }
            UnloadFreeBundles(true);
        }

        /// <summary>
        /// Each frame drops the assets whose release delay has passed and unloads the bundles
        /// whose stay time has passed.
        /// </summary>
        internal void Update()
        {
            if (mDicAsset.Count > 0)
            {
                RESOURCE_LOADING_LEVEL level = CurLoadingLevel;
                List<string> lstFree = null;
                foreach (KeyValuePair<string, UEAsset> each in mDicAsset)
                {
                    if (each.Value.CanRelease(false, level))
                    {
                        if (lstFree == null)
                        {
                            lstFree = new List<string>();
                        }
                        lstFree.Add(each.Key);
                    }
                }
                if (lstFree != null)
                {
                    for (int i = 0; i < lstFree.Count; i++)
                    {
                        FreeAsset(lstFree[i]);
                    }
                }
            }
            UnloadFreeBundles(false);
        }

        void UnloadFreeBundles(bool force)
        {
            if (mDicBundle.Count == 0)
            {
                return;
            }
            List<string> lstUnload = null;
            foreach (KeyValuePair<string, UEBundle> each in mDicBundle)
            {
                bool can = force ? (each.Value.GetReferenceCount() == 0 && !each.Value.IsNotUnLoadPackage()) : each.Value.CanUnLoad();
                if (can)
                {
                    if (lstUnload == null)
                    {
                        lstUnload = new List<string>();
                    }
                    lstUnload.Add(each.Key);
                }
            }
            if (lstUnload == null)
            {
                return;
            }
            for (int i = 0; i < lstUnload.Count; i++)
            {
                if (mDicBundle[lstUnload[i]].UnloadBundle(false))
                {
                    mDicBundle.Remove(lstUnload[i]);
                }
            }
        }

        /// <summary>
        /// Drops one asset and its hold on its bundle.
        /// </summary>
        protected void FreeAsset(string name)
        {
            UEAsset asset;
            if (!mDicAsset.TryGetValue(name, out asset))
            {
                return;
            }
            ReleaseBundleReference(name, asset.GetHashCode());
            asset.Release();
            mDicAsset.Remove(name);
        }

        internal virtual void Release()
        {
            foreach (UEAsset asset in mDicAsset.Values)
            {
                asset.Release();
            }
            mDicAsset.Clear();
            foreach (UEBundle bundle in mDicBundle.Values)
            {
                bundle.Release(true);
            }
            mDicBundle.Clear();
            foreach (UEBundle bundle in mDicLoadingBundle.Values)
            {
                bundle.Release(true);
            }
            mDicLoadingBundle.Clear();
        }
    }
}
