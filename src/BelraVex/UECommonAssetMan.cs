using System;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Asset manager for uncompressed loading. Outside bundle mode (the editor mode) it serves
    /// assets from the Resources folder through the resource manager's UEEditLoadMan, at once,
    /// and keeps them as their ASSET_STAY_TYPE says; in bundle mode it loads from bundles.
    /// </summary>
    public class UECommonAssetMan : UEAssetMan
    {
        public UECommonAssetMan(UEDLCMan parent) : base(parent)
        {
        }

        internal override bool GetAsset(string name, Action<string, object> callback, ASSET_STAY_TYPE staytype = ASSET_STAY_TYPE.USE_LIFE, LOADPRIORITY priority = LOADPRIORITY.NORMAL, LOAD_ASYNC async = LOAD_ASYNC.ASYNC)
        {
            if (BelraVexRoot.LoadFromBundle)
            {
                return base.GetAsset(name, callback, staytype, priority, async);
            }
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            UEAsset asset = GetResourcesAsset(name);
            if (asset == null)
            {
                if (callback != null)
                {
                    callback(name, null);
                }
                return false;
            }
            asset.SetStayType(staytype);
            if (callback != null)
            {
                callback(name, asset.GetAsset(false));
            }
            return true;
        }

        internal override object GetAssetInTime(string name)
        {
            if (BelraVexRoot.LoadFromBundle)
            {
                return base.GetAssetInTime(name);
            }
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            UEAsset asset = GetResourcesAsset(name);
            if (asset == null)
            {
                return null;
            }
            return asset.GetAsset(false);
        }

        /// <summary>
        /// The cached asset, or the one UEEditLoadMan loads from Resources (it logs a missing
        /// name); null when missing.
        /// </summary>
        UEAsset GetResourcesAsset(string name)
        {
            UEAsset asset;
            if (mDicAsset.TryGetValue(name, out asset) && asset.Asset != null)
            {
                return asset;
            }
            object found = null;
            BelraVexRoot.ResMgrImp.EditLoadMan.GetAsset(name, delegate(string n, object obj) { found = obj; });
            UnityEngine.Object uobj = found as UnityEngine.Object;
            if (uobj == null)
            {
                return null;
            }
            return AddAsset(name, uobj);
        }

        /// <summary>
        /// Loads every asset of a bundle and keeps them for the scene. Outside bundle mode
        /// there are no bundles to preload.
        /// </summary>
        internal void PreloadBundle(string bundlename)
        {
            if (!BelraVexRoot.LoadFromBundle)
            {
                return;
            }
            UEBundle bundle = GetBundleByBundleName(bundlename);
            if (bundle == null)
            {
                UELogMan.LogError("cant find bundle to preload: " + bundlename, LoggerFile.LF_DEFAULT);
                return;
            }
            for (int i = 0; i < bundle.SetFile.Count; i++)
            {
                string each = bundle.SetFile[i];
                if (mDicAsset.ContainsKey(each))
                {
                    continue;
                }
                UnityEngine.Object obj = bundle.LoadAsset(each);
                if (obj == null)
                {
                    continue;
                }
                UEAsset asset = AddAsset(each, obj);
                asset.SetStayType(ASSET_STAY_TYPE.SCENE_LIEF);
            }
            AddLoadedBundle(bundle);
        }
    }
}
