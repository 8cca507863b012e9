using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Security.Cryptography;
using UnityEngine.SceneManagement;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace BelraVex
{
	public class UECompressedSceneAssetMan : UEAssetMan
    {
		string mNewScene = string.Empty;
        string mCurScene = string.Empty;
		string mCurSceneBundleName = string.Empty;
        SCENE_LOADING_STATE mState; 

        public UECompressedSceneAssetMan(UEDLCMan parent) : base(parent)
		{
            mState = SCENE_LOADING_STATE.NONE;
		}			
		
		internal bool GetScene(string assetname, Action callBack)
        {            
            if (string.IsNullOrEmpty(assetname))
            {
				UELogMan.LogError("SceneMan: can not find scene scenename is empty!  state: " + mState + " curscene: " + mCurScene
                                    + " newscene: " + mNewScene, LoggerFile.LF_DEFAULT);
                return false;
            }
            if (mCurScene.Equals(assetname) || mNewScene.Equals(assetname))
            {
                UELogMan.LogError("SceneMan: load the same scene of " + assetname + " state: " + mState + " curscene: " 
                                  + mCurScene + " newscene: " + mNewScene, LoggerFile.LF_DEFAULT);
                return false;
            }
			UEBundle bundle = GetBundle(assetname);
			if (null == bundle)
			{
                UELogMan.LogError("can not find scene in bundlemap of " + assetname + " state: " + mState + " curscene: " 
                                  + mCurScene + " newscene: " + mNewScene, LoggerFile.LF_DEFAULT);
				if (null != callBack)
				{
					callBack(); //指定加载失败 必须用户回调指定场景加载重试
				}
				return false;
			}
            mNewScene = assetname;
            if (bundle.IsLoaded)
            {
                UELogMan.LogError("GetScene of bundle is loaded" + bundle.BundleName + " state: " + mState + " curscene: "
                                  + mCurScene + " newscene: " + mNewScene, LoggerFile.LF_DEFAULT);
                if (mState == SCENE_LOADING_STATE.SCENE_LOADING)
                {
                    mState = SCENE_LOADING_STATE.SCENE_BUNDLE_CHANGE_LOADED;
                }
                else if (mState == SCENE_LOADING_STATE.SCENE_LOADED || mState == SCENE_LOADING_STATE.NONE)
                {
                    mState = SCENE_LOADING_STATE.SCENE_BUNDLE_LOADED;
                }
                LoadScene();
                return true;
            }
            if (mState == SCENE_LOADING_STATE.SCENE_LOADING)
            {
                mState = SCENE_LOADING_STATE.SCENE_BUNDLE_CHANGED_LOADING;
            }
            else
            {
                mState = SCENE_LOADING_STATE.SCENE_BUNDLE_LOADING;
            }
			bundle.AddAssetCallBack(bundle.BundleName, null, null, LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC.ASYNC);
			UEBundleLoadParam param;
			param = new UEBundleLoadParam();
			param.Name = bundle.BundleName;
			param.CallAction = OnLoadBundle;
            param.Priority = LOADPRIORITY.HIGHEST;
            param.AsyncType = LOAD_ASYNC.SYNC;

            UELogMan.LogMsg("GetScene of load scenebundle " + bundle.BundleName + " state: " + mState + " curscene: "
                                  + mCurScene + " newscene: " + mNewScene, LoggerFile.LF_DEFAULT);
            BelraVexRoot.ResMgrImp.LoadingMan.AddLoader(param);
            if (mDicLoadingBundle.ContainsKey(bundle.BundleName))
            {
                UELogMan.LogError("UECompressedSceneAssetMan GetScene() is already loading bundle " + bundle.BundleName + " state: " + mState + " curscene: "
                                  + mCurScene + " newscene: " + mNewScene, LoggerFile.LF_DEFAULT);
            }
            else
            {
                mDicLoadingBundle.Add(bundle.BundleName, bundle);
            }
			return true;
		}
		
        private void ReleaseInLoading()
        {
            if (string.IsNullOrEmpty(mNewScene))
            {
                UELogMan.LogMsg("ReleaseInLoading curscene is null! curscene: "
                                  + mCurScene + " newscene: " + mNewScene, LoggerFile.LF_DEFAULT);
                return;
            }

            UEBundle bundle = GetBundle(mCurScene);
            if (null == bundle)
            {
                UELogMan.LogMsg("ReleaseInLoading bundle is null!" + mCurScene 
                                + " state: " + mState + " curscene: " + mCurScene + " newscene: " + mNewScene, LoggerFile.LF_DEFAULT);
                return;
            }
            if (mState == SCENE_LOADING_STATE.SCENE_BUNDLE_LOADING)
            {
                UEBundleLoading loading = BelraVexRoot.ResMgrImp.LoadingMan.GetLoadingInMan(bundle.BundleName);
                if (null != loading)
                {
                    loading.Release();
                    UELogMan.LogError("ReleaseInLoading of load scenebundle " + bundle.BundleName + " state: " + mState + " curscene: "
                                   + mCurScene + " newscene: " + mNewScene, LoggerFile.LF_DEFAULT);
                }
                else
                {
                    UELogMan.LogMsg("ReleaseInLoading downloading is null!" + bundle.BundleName
                                   + " state: " + mState + " curscene: " + mCurScene + " newscene: " + mNewScene, LoggerFile.LF_DEFAULT);
                }
                
                if (mDicLoadingBundle.ContainsKey(bundle.BundleName))
                {
                    mDicLoadingBundle[bundle.BundleName].Release(true);
                    mDicLoadingBundle.Remove(bundle.BundleName);
                }
            }
            else if (mState == SCENE_LOADING_STATE.SCENE_LOADING)
            {
                mState = SCENE_LOADING_STATE.SCENE_BUNDLE_CHANGE_LOADED;
                UELogMan.LogMsg("ReleaseInLoading of scene loading change: " + bundle.BundleName
                                   + " state: " + mState + " curscene: " + mCurScene + " newscene: " + mNewScene, LoggerFile.LF_DEFAULT);
            }
            
        }
		
		protected void OnLoadBundle(string name, UEBundleLoading loading)
        {
            UEBundle bundle = GetLoadingBundle(name);
            if (null == bundle)
            {
                UELogMan.LogMsg("UECompressedSceneAssetMan OnLoadBundle of null: " + name + " state: " + mState, LoggerFile.LF_DEFAULT);
                return;
            }

            if (null != loading && loading.IsDone)
            {
                bundle.SetAssetBundle(loading.GetAssetBundle());
                mDicLoadingBundle.Remove(name);
                mDicBundle.Add(name, bundle);
                if (mState == SCENE_LOADING_STATE.SCENE_BUNDLE_CHANGED_LOADING)
                {
                    mState = SCENE_LOADING_STATE.SCENE_BUNDLE_CHANGE_LOADED;
                }
                else if (mState == SCENE_LOADING_STATE.SCENE_BUNDLE_LOADING)
                {
                    mState = SCENE_LOADING_STATE.SCENE_BUNDLE_LOADED;
                }
                UELogMan.LogMsg("OnLoadBundle of set bundle begin load scene: " + name 
                                + " state: " + mState + " curscene: " + mCurScene + " newscene: " + mNewScene, LoggerFile.LF_DEFAULT);
                bundle.AddAssetReference(name, name.GetHashCode());
                LoadScene();

            }
            else
            {
                string isDoneStr = loading == null ? string.Empty : loading.IsDone.ToString();
                UELogMan.LogMsg("OnLoadBundle of loading bundle failed: " + name + " isdone: " + isDoneStr
                                + " state: " + mState + " curscene: " + mCurScene + " newscene: " + mNewScene, LoggerFile.LF_DEFAULT);
                mDicLoadingBundle.Remove(name);
            }
        }

        private void LoadScene()
        {
            if (mState != SCENE_LOADING_STATE.SCENE_BUNDLE_LOADED && mState != SCENE_LOADING_STATE.SCENE_BUNDLE_CHANGE_LOADED)
            {
                UELogMan.LogError("LoadScene error: " + mNewScene + " load state: " + mState + " curscene: " + mCurScene +
                    " newscene: " + mNewScene, LoggerFile.LF_DEFAULT);
                return;
            }
            UELogMan.LogMsg("LoadScene curstate: " + mState + " begin load scene: " + mNewScene, LoggerFile.LF_DEFAULT);
            mCurScene = mNewScene;
            mState = SCENE_LOADING_STATE.SCENE_LOADING;
            string sceneName = BelraVexFileUtil.GetFileNameWithoutExtentByPathName(mCurScene);
		    SceneManager.LoadSceneAsync(sceneName);
            UEBundle bundle = GetBundle(mCurScene);
            if (null != bundle)
            {
                mCurSceneBundleName = bundle.BundleName;
            }
        }

        public bool OnSceneLevelLoaded()
        {
            if (mState == SCENE_LOADING_STATE.SCENE_BUNDLE_CHANGE_LOADED 
                && !string.IsNullOrEmpty(mNewScene) && mNewScene != mCurScene)
            {
                LoadScene();
                UELogMan.LogMsg("OnSceneLevelLoaded mNewScene: " + mNewScene + " Cur scene: " + mCurScene + " load state: " + mState, LoggerFile.LF_DEFAULT);
                return false;
            }
            else if (mState == SCENE_LOADING_STATE.SCENE_BUNDLE_CHANGED_LOADING)
            {
                UELogMan.LogMsg("OnSceneLevelLoaded curstate: " + mState + " mNewScene: " + mNewScene + " mCurScene: " + mCurScene, LoggerFile.LF_DEFAULT);
                UnloadBundle(mCurScene + ".unity3d", false);
                return false;
            }
            else
            {
                UELogMan.LogMsg("OnSceneLevelLoaded curstate: " + mState + " mNewScene: " + mNewScene + " mCurScene: " + mCurScene, LoggerFile.LF_DEFAULT);
                if (mState == SCENE_LOADING_STATE.SCENE_LOADING)
                {
                    mState = SCENE_LOADING_STATE.SCENE_LOADED;
                }
                UnloadBundle(mCurSceneBundleName, false);                
                return true;
            }
        }
		
		internal override void Release()
        {	
			base.Release();
            UELogMan.LogMsg("Release: " + mState + " mNewScene: " + mNewScene + " mCurScene: " + mCurScene, LoggerFile.LF_DEFAULT);
            mNewScene = string.Empty;
            mCurScene = string.Empty;
            mState = SCENE_LOADING_STATE.NONE;
        }

        public override bool HasAssetLoaded(string name)
        {
            return false;
        }
    }

}//end using
