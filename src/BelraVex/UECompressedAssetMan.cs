using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Security.Cryptography;
#if UNITY_EDITOR
using UnityEditor;
#endif
namespace BelraVex
{
    public class UECompressedAssetMan : UEAssetMan
    {       
        public UECompressedAssetMan(UEDLCMan parent) : base(parent)
		{
		}
               
		internal UEAssetLoading GetAssetLoading(string assetname)
		{
			return BelraVexRoot.ResMgrImp.AssetLoadingMan.GetLoadAsset(assetname);
		}
		
		internal override bool GetAsset(string name, Action<string,  object> callback, ASSET_STAY_TYPE staytype = ASSET_STAY_TYPE.USE_LIFE, LOADPRIORITY priority = LOADPRIORITY.NORMAL, LOAD_ASYNC async = LOAD_ASYNC.ASYNC)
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
			UEAssetLoading loading = GetAssetLoading(name);
			if (null != loading)
			{
				loading.ResetCallBackAndStayType(callback, staytype);
				return true;
			}
            UEBundle bundle = GetBundle(name);
			if (null == bundle)
			{
				if (null != callback)
					callback(name, null);
				UELogMan.LogError("cant find bundle of asset: " + name, LoggerFile.LF_DEFAULT);
				return false;
			}
			bundle.MaxStayTime = UnLoadBundleDelayTime;
			if (InLoadedDic(bundle.BundleName))
			{
				UEAssetLoadParam param;
				param = new UEAssetLoadParam();
				param.Name = name;
				param.Bundle = bundle;
				param.AssetMan = this;
				param.CallAction = callback;
				param.Priority = priority;
				param.StayType = staytype;
				param.AsyncType = async;
				BelraVexRoot.ResMgrImp.AssetLoadingMan.LoadAsset(param);
				return true;
			}
			bundle.AddAssetCallBack(name, callback, null, priority, staytype, async);
			if (InLoadingBundle(bundle.BundleName))
			{
				return true;
			}
			UEBundleLoadParam loadparam;
			loadparam = new UEBundleLoadParam();
			loadparam.Name = bundle.BundleName;
			loadparam.CallAction = OnLoadBundle;
			loadparam.Priority = priority;
			BelraVexRoot.ResMgrImp.LoadingMan.AddLoader(loadparam);			
			mDicLoadingBundle.Add(bundle.BundleName, bundle);
			return true;
        }       
		
		internal bool PreloadBundleAssets(string bundleName)
		{
			UEBundle bundle = GetBundleByBundleName(bundleName);
			if (null == bundle)
			{
				return false;
			}
            
			if (bundle.IsLoaded)
			{
				return true;
			}
			if (InLoadingBundle(bundleName))
			{
				return true;
			}
			UEBundleLoadParam loadparam;
			loadparam = new UEBundleLoadParam();
			loadparam.Name = bundle.BundleName;
			loadparam.CallAction = OnPreLoadBundleAssets;			
			BelraVexRoot.ResMgrImp.LoadingMan.AddLoader(loadparam);			
			mDicLoadingBundle.Add(bundle.BundleName, bundle);
			return true;			
		}
		
		void OnPreLoadBundleAssets(string name, UEBundleLoading loading)
        {
		    UEBundle bundle = GetLoadingBundle(name);
            if (null == bundle)
            {
                return;
            }
            if (null == loading || !loading.IsDone)
            {
                UELogMan.LogError("load bundle error: www is null! " + name, LoggerFile.LF_DEFAULT);
                SendLoadBundleErrorCallBack(bundle);
                ReleaseInLoadBundleError(bundle);
                mDicLoadingBundle.Remove(name);
                return;
            }
            bundle.SetAssetBundle(loading.GetAssetBundle());
            mDicLoadingBundle.Remove(name);
            float loadtime = Time.realtimeSinceStartup;
            foreach (string each in bundle.SetFile)
            {
                if (mDicAsset.ContainsKey(each))
                {
                    continue;
                }
                UnityEngine.Object asset = bundle.LoadAsset(each);
                if (null == asset)
                {
                    continue;
                }
                UEAsset newass = new UEAsset(each, asset);
                newass.SetStayType(ASSET_STAY_TYPE.SCENE_LIEF);
                mDicAsset.Add(each, newass);
            }
			for (int i = 0; i < bundle.LstCallBack.Count; ++i)
			{
				LoadAsset(bundle.LstCallBack[i].AssetName, bundle.LstCallBack[i].Callback, mParent.LoadAsync, bundle);
			}
			bundle.LstCallBack.Clear();
			bundle.Release(false);
		}
		
		internal bool LoadInitBundle(string bundlename)
		{
			UEBundle bundle = GetBundleByBundleName(bundlename);
			if (null == bundle)
			{
				return false;
			}
            
			if (bundle.IsLoaded)
			{
				return true;
			}
			if (InLoadingBundle(bundlename))
			{
				return true;
			}
			UEBundleLoadParam loadparam;
			loadparam = new UEBundleLoadParam();
			loadparam.Name = bundle.BundleName;
			loadparam.CallAction = OnLoadInitBundle;			
			BelraVexRoot.ResMgrImp.LoadingMan.AddLoader(loadparam);			
			mDicLoadingBundle.Add(bundle.BundleName, bundle);
			return true;			
		}
		
		protected void OnLoadInitBundle(string name, UEBundleLoading loading)
        {
            UEBundle bundle = GetLoadingBundle(name);
            if (null == bundle)
            {
                UELogMan.LogError("load bundle error: cant find uebundle in game! " + name, LoggerFile.LF_DEFAULT);
                return;
            }
            if (null == loading || !loading.IsDone)
            {
                UELogMan.LogError("load bundle error: www is null! " + name, LoggerFile.LF_DEFAULT);
                mDicLoadingBundle.Remove(name);
                mParent.InitBundleCount--;
                return;
            }
            bundle.SetAssetBundle(loading.GetAssetBundle());
            mDicLoadingBundle.Remove(name);
			if (bundle.BundleState == BUNDLE_STATE.NOT_UNLOAD_DEPENDENT_PACKAGE || bundle.BundleState == BUNDLE_STATE.NOT_UNLOAD_AND_LOADASSET_DEPENDENT_PACKAGE)
			{
				mParent.InitBundleCount--;
				return;
			}
            float loadtime = Time.realtimeSinceStartup;
			
            foreach (string each in bundle.SetFile)
            {
                if (mDicAsset.ContainsKey(each))
                {
                    continue;
                }
                UnityEngine.Object asset = bundle.LoadAsset(each);
                if (null == asset)
                {
                    continue;
                }
                UEAsset newass = new UEAsset(each, asset);
                newass.SetStayType(bundle.StayType);
                mDicAsset.Add(each, newass);
				
				if (UEPlatform.Platform.ShowLoadDebugLog)
					UELogMan.LogMsg("OnInitAsset: " + each + " bundle:" + bundle.BundleName, LoggerFile.LF_DEFAULT);
            }
            bundle.Release(false);
			mParent.InitBundleCount--;
		}
		
        internal override bool ReleaseAssetCallback(string assetname, Action<string, object> func)
		{
			if (BelraVexRoot.ResMgrImp.AssetLoadingMan.ReleaseAssetCallback(assetname, func))
			{
				return true;
			}
            UEBundle ueb = GetLoadingBundleByAssetName(assetname);
            if (null == ueb)
            {
                return false;
            }
            ueb.ReleaseAssetCallBack(assetname, func);
			return true;
		}

		protected void OnLoadBundle(string name, UEBundleLoading loading)
        {            
            UEBundle bundle = GetLoadingBundle(name);
            if (null == bundle)
            {
                UELogMan.LogError("onloadbundle but not in loading map! " + name, LoggerFile.LF_DEFAULT);
                return;
            }

            if (!bundle.SetAssetBundle(loading.GetAssetBundle()))
            {
                SendLoadBundleErrorCallBack(bundle);
				ReleaseInLoadBundleError(bundle);
                return;
            }
            mDicLoadingBundle.Remove(name);
            if (mDicBundle.ContainsKey(name))
            {
                UELogMan.LogError("add bundle error: " + name, LoggerFile.LF_DEFAULT);
            }
            else
            {
                mDicBundle.Add(name, bundle);
            }
			AsyncLoadAsset(bundle);
        }
        
        private void SendLoadBundleErrorCallBack(UEBundle bundle)
        {
            if (null == bundle || null == bundle.LstCallBack)
            {
                return;
            }
            for (int i = 0; i < bundle.LstCallBack.Count; i++)
            {
                AssetCallBack curcallback = bundle.LstCallBack[i];
                if (null != curcallback.Callback)
                {
                    curcallback.Callback(curcallback.AssetName, null);
                    curcallback.Callback = null;
                }
            }
            bundle.LstCallBack.Clear();
        }

        protected void LoadAssetFromBundle(UEBundle bundle)
        {
            for (int i = 0; i < bundle.LstCallBack.Count; i++)
            {
				LoadAsset(bundle.LstCallBack[i].AssetName, bundle.LstCallBack[i].Callback, mParent.LoadAsync, bundle);
            }
        }

    }

}//end using
