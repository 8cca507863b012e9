using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Security.Cryptography;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace BelraVex
{
	public class UESceneAssetMan : UEAssetMan
    {
		float mLoadTime = 0;
        string mCurScene = string.Empty;
		
        public UESceneAssetMan(UEDLCMan parent) : base(parent)
		{
		}			
		
		internal bool GetScene(string assetname, Action callBack)
        {            
            if (string.IsNullOrEmpty(assetname))
            {
                UELogMan.LogError("can not find scene scenename is empty! ", LoggerFile.LF_DEFAULT);
                return false;
            }
			UEBundle bundle = mParent.GetBundleByAssetName(assetname);
			if (null == bundle)
			{
				UELogMan.LogError("can not find scene: " + assetname + " in DLC Man!", LoggerFile.LF_DEFAULT);
				return false;
			}
			if (mCurScene == assetname.Replace(".unity3d", string.Empty))
			{
				return false;
			}
			if (null == bundle.LoadScene(assetname))
			{
				return false;
			}
			if (null != callBack)
			{
				callBack();
			}
			string sceneName = assetname.Replace(".unity3d", string.Empty);
			LoadScene(sceneName);
			return true;
		}
		
		private void LoadScene(string name)
		{
			mLoadTime = Time.realtimeSinceStartup;
			UELogMan.LogMsg("Begin load Scene: " + mLoadTime, LoggerFile.LF_DEFAULT);
			mCurScene = name;
			UEScene uels = BelraVexRoot.SceneImp;
			uels.OnEnterScene += OnLevelLoaded;
		    Application.LoadLevelAsync(name);			
		}
		
		private void OnLevelLoaded()
		{
			UEScene uels = BelraVexRoot.SceneImp;
			uels.OnEnterScene -= OnLevelLoaded;		
            UEBundle bundle = GetBundle(mCurScene + ".unity3d");
            if (null != bundle)
            {
                bundle.UnloadBundle(false);
            }
			UELogMan.LogMsg("load Scene time: " + (Time.realtimeSinceStartup - mLoadTime), LoggerFile.LF_DEFAULT);			
		}

        public override bool HasAssetLoaded(string name)
        {
            return false;
        }
    }

}//end using
