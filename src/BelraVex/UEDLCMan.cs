/*
 * Fronts the asset loading system. Each request goes to either the compressed managers or the
 * plain ones, depending on CompressedLoad. Asset names containing "Assets&Resources&" are first
 * turned into resource path names. Startup runs InitDLCMan, which loads the bundle info map from
 * persistent storage or downloads it. OnLoadDLCFile records the outcome in mState, and the next
 * Update turns FINISHED into the start of pretreatment or FAILED into an error report, leaving
 * mState at END. InitialSuccess then reports true once pretreatment finishes.
 */
using System;
using System.Collections.Generic;
using BelraVex;
using UnityEngine;

namespace BelraVex
{
	public class UEDLCMan
	{
		/// <summary>
		/// Set only from the result of loading the bundle map from persistent storage; a successful
		/// download leaves it false, and Release sets it back to false.
		/// </summary>
		public bool HasInitialized = false;

		#region private varibles

		UEDownLoading mFileDownLoading;

		/// <summary>
		/// Moves from BEGIN to LOADING to FINISHED or FAILED, and then to END; UpdateState acts on
		/// FINISHED or FAILED once and then leaves it at END.
		/// </summary>
		BUNDLE_FILE_LOAD_STATE mState;

		#endregion

		public UEDLCMan()
		{
			this.LoadAsync = true;
			CompressedLoad = true;
			BundleMap = new UEBundleInfoMap();
			AssetMan = new UECommonAssetMan(this);
			SceneMan = new UESceneAssetMan(this);
			CompressedAssetMan = new UECompressedAssetMan(this);
			CompressedSceneAssetMan = new UECompressedSceneAssetMan(this);
			Pretreatment = new UEBundlePretreatment(this);
			mState = BUNDLE_FILE_LOAD_STATE.BEGIN;
		}
		#region public interface

		internal bool CompressedLoad
		{
			get;
			set;
		}

		public bool LoadAsync
		{
			get;
			set;
		}

		public uint Version
		{
			get;
			set;
		}

		public UECommonAssetMan AssetMan
		{
			get;
			private set;
		}

		public UESceneAssetMan SceneMan
		{
			get;
			private set;
		}

		public UEBundleInfoMap BundleMap
		{
			get;
			private set;
		}

		public UECompressedAssetMan CompressedAssetMan
		{
			get;
			private set;
		}

		public UECompressedSceneAssetMan CompressedSceneAssetMan
		{
			get;
			private set;
		}

		public UEBundlePretreatment Pretreatment
		{
			get;
			private set;
		}

		public int InitBundleCount
		{
			get;
			set;
		}

        internal void SetLoadingLevel(RESOURCE_LOADING_LEVEL level)
        {
            // HIGH keeps unused compressed bundles around for 5 seconds before unloading; every
            // other level unloads with no delay.
            if (level == RESOURCE_LOADING_LEVEL.HIGH)
            {
                CompressedAssetMan.UnLoadBundleDelayTime = 5.0f;
            }
            else if (level == RESOURCE_LOADING_LEVEL.COMMONLY)
            {
                CompressedAssetMan.UnLoadBundleDelayTime = 0.0f;
            }
            else
            {
                CompressedAssetMan.UnLoadBundleDelayTime = 0.0f;
            }
        }

        public bool CanLoadBundleByCount(int maxCount)
        {
            // Strictly less than, so a maxCount of 10 allows another bundle only while 9 or fewer
            // are loaded.
            return CompressedAssetMan.GetLoadedBundleCount() < maxCount;
        }

		public int GetLoadedAssetCount()
		{
			int count = 0;
			if (this.CompressedLoad)
			{
				count = this.CompressedAssetMan.DicAsset.Count;
			}
			else
			{
				count = this.AssetMan.DicAsset.Count;
			}
			return count;
		}
		public int GetLoadingAssetCount()
		{
			int count = 0;
			if (this.CompressedLoad)
			{
				count = this.CompressedAssetMan.DicLoadingAsset.Count;
			}
			else
			{
				count = this.AssetMan.DicLoadingAsset.Count;
			}
			return count;
		}
		public List<UEAsset> GetRefAssetLst()
		{
			if (this.CompressedLoad)
			{
				return CompressedAssetMan.GetRefAssetLst();
			}

			return AssetMan.GetRefAssetLst();
		}

		public void Release()
		{
			// The managers are nulled below, so nothing else on this instance can be called after
			// Release.
			this.HasInitialized = false;
			Pretreatment.Release();
			AssetMan.Release();
			AssetMan = null;
			SceneMan.Release();
			SceneMan = null;
			CompressedAssetMan.Release();
			CompressedAssetMan = null;
			CompressedSceneAssetMan.Release();
			CompressedSceneAssetMan = null;
			BundleMap.Release();
			BundleMap = null;
			mState = BUNDLE_FILE_LOAD_STATE.END;
		}

		public void OnLeaveScene(bool skip = false)
		{
			// All four managers are told, whatever CompressedLoad is set to.
			AssetMan.OnLeaveScene(skip);
			SceneMan.OnLeaveScene(skip);
			CompressedAssetMan.OnLeaveScene(skip);
			CompressedSceneAssetMan.OnLeaveScene(skip);
		}

		internal bool OnSceneLevelLoaded()
		{
			return CompressedSceneAssetMan.OnSceneLevelLoaded();
		}

		internal bool InitialSuccess()
		{
			// END is reached only after UpdateState has handled FINISHED or FAILED, so this stays
			// false while the bundle map is still loading.
			if (mState != BUNDLE_FILE_LOAD_STATE.END)
			{
				return false;
			}

			if (Pretreatment.IsError())
			{
				// The error is reported again on every call for as long as pretreatment stays in
				// error.
				UEMainFrame.Get().OnDLCPretreatmentError();
				return false;
			}

			return Pretreatment.IsFinished();
		}

		public bool InitGameData()
		{
			bool ret = true;
			
			InitBundleCount = 1;

			// Always returns true; pretreatment progress is read later through InitialSuccess.
			Pretreatment.BeginPretreatment();
            
			return ret;
		}

		public bool HasAsset(string assetname)
		{
			// Names in the '&'-joined Assets/Resources form are converted so the bundle map sees a
			// resource path name.
			if (assetname.Contains("Assets&Resources&"))
			{
				assetname = BelraVexFileUtil.GetResourcePathNameByPath(assetname);
			}
			return GetBundleByAssetName(assetname) != null;
		}

		public bool HasAssetInLoadedDic(string assetname)
		{
			if (assetname.Contains("Assets&Resources&"))
			{
				assetname = BelraVexFileUtil.GetResourcePathNameByPath(assetname);
			}
			// Only the compressed managers are checked, whatever CompressedLoad is set to.
			if (CompressedAssetMan.HasAssetInLoadedDic(assetname))
			{
				return true;
			}

			if (CompressedSceneAssetMan.HasAssetInLoadedDic(assetname))
			{
				return true;
			}
			return false;
		}

		public UEBundle GetBundleByBundleName(string bundlename)
		{
			return BundleMap.GetBundle(bundlename);
		}

		public UEBundle GetBundleByAssetName(string assetname)
		{
			if (assetname.Contains("Assets&Resources&"))
			{
				assetname = BelraVexFileUtil.GetResourcePathNameByPath(assetname);
			}
			return BundleMap.GetBundleByAssetName(assetname);
		}

		internal object GetAsset(string assetname)
		{
			if (assetname.Contains("Assets&Resources&"))
			{
				assetname = BelraVexFileUtil.GetResourcePathNameByPath(assetname);
			}
			object asset = null;
			if (CompressedLoad)
			{
				asset = CompressedAssetMan.GetAssetInTime(assetname);
			}
			else
			{
				asset = AssetMan.GetAssetInTime(assetname);
			}
			return asset;
		}

		internal bool GetAsset(string assetname, Action<string, object> callback, LOADPRIORITY priority = LOADPRIORITY.NORMAL,
			ASSET_STAY_TYPE staytype = ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC async = LOAD_ASYNC.ASYNC)
		{
			if (assetname.Contains("Assets&Resources&"))
			{
				assetname = BelraVexFileUtil.GetResourcePathNameByPath(assetname);
			}
			// A null or empty name gets no manager, so the request returns false without loading
			// anything.
			UEAssetMan assetman = GetAssetMan(assetname);
			if (assetman != null)
			{
				return assetman.GetAsset(assetname, callback, staytype, priority, async);
			}

			return false;
		}

		internal bool InitGameData(string bundlename)
		{
			// Only the compressed manager can load an init bundle; with CompressedLoad off this
			// always returns false.
			if (CompressedLoad)
			{
				return CompressedAssetMan.LoadInitBundle(bundlename);
			}
			return false;
		}

		internal void PreloadBundle(string bundlename)
		{
			if (CompressedLoad)
			{
				CompressedAssetMan.PreloadBundleAssets(bundlename);
			}
			else
			{
				AssetMan.PreloadBundle(bundlename);
			}
		}

		internal bool GetScene(string name, System.Action callback = null)
		{
			if (CompressedLoad)
			{
				return this.CompressedSceneAssetMan.GetScene(name, callback);
			}
			return this.SceneMan.GetScene(name, callback);
		}

		internal void ReleaseAsset(string assetname, bool removeindic = false)
		{
			if (assetname.Contains("Assets&Resources&"))
			{
				assetname = BelraVexFileUtil.GetResourcePathNameByPath(assetname);
			}
			UEAssetMan assetman = GetAssetMan(assetname);
			if ( assetman != null )
			{
				assetman.ReleaseAssetReference(assetname, removeindic);
			}
		}

		internal bool ReleaseAssetCallback(string assetname, Action<string, object> func)
		{
			if (assetname.Contains("Assets&Resources&"))
			{
				assetname = BelraVexFileUtil.GetResourcePathNameByPath(assetname);
			}
			// An empty name or a missing callback is turned down before any manager is asked.
			if ( string.IsNullOrEmpty(assetname) || null == func)
			{
				return false;
			}
			UEAssetMan assetman = GetAssetMan(assetname);
			if (assetman != null)
			{
				return assetman.ReleaseAssetCallback(assetname, func);
			}

			return false;
		}

		public UnityEngine.Object LoadAssetByAssetName(string assetname)
		{
			if (assetname.Contains("Assets&Resources&"))
			{
				assetname = BelraVexFileUtil.GetResourcePathNameByPath(assetname);
			}
			UEBundle bundle = GetBundleByAssetName(assetname);
			// Returns null when no bundle in the map lists this asset.
			if ( bundle == null )
			{
				return null;
			}
			return bundle.LoadAsset(assetname);
		}

		public void Update()
		{
			if (mFileDownLoading != null)
			{
				if (mFileDownLoading.CanDestroy())
				{
					mFileDownLoading.Release();
					mFileDownLoading = null;
				}
				else
				{
					mFileDownLoading.Update();
				}

			}

			UpdateState();

			// Only the managers that match CompressedLoad are updated each frame.
			if (CompressedLoad)
			{
				CompressedAssetMan.Update();
				CompressedSceneAssetMan.Update();
			}
			else
			{
				AssetMan.Update();
				SceneMan.Update();
			}
		}
		#endregion

		#region protect function

		protected UEAssetMan GetAssetMan(string assetname)
		{

			// Empty names get no manager, and callers treat that as failure.
			if (string.IsNullOrEmpty(assetname))
			{
				return null;
			}
			if (CompressedLoad)
			{
				return this.CompressedAssetMan;
			}
			else
			{
				return this.AssetMan;
			}
		}

		#endregion
		#region private function

		void UpdateState()
		{
			// Both branches call ReleaseStateInfo first, which moves mState to END so each outcome
			// is handled only once.
			if ( mState == BUNDLE_FILE_LOAD_STATE.FAILED )
			{
				ReleaseStateInfo();
				UEMainFrame.Get().OnInitDLCError();
			}
			else if ( mState == BUNDLE_FILE_LOAD_STATE.FINISHED )
			{
				ReleaseStateInfo();
				InitGameData();
			}
		}

		void ReleaseStateInfo()
		{
			mState = BUNDLE_FILE_LOAD_STATE.END;
			if (mFileDownLoading != null)
			{
				mFileDownLoading.Release();
				mFileDownLoading = null;
			}
		}

		#endregion

		public bool InitDLCMan()
		{
			// Acts only in BEGIN or LOADING; later calls do nothing. Every path returns true, and
			// failures show up only through mState.
			if ( mState != BUNDLE_FILE_LOAD_STATE.BEGIN && mState != BUNDLE_FILE_LOAD_STATE.LOADING )
			{
				return true;
			}
			// Success here skips the download and goes straight to FINISHED, so the next Update
			// starts pretreatment.
			this.HasInitialized = BundleMap.LoadDLCFileFromPersist();
			if (!HasInitialized)
			{
				mState = BUNDLE_FILE_LOAD_STATE.LOADING;
				UELoadParam param = new UELoadParam();
				param.Name = UEBundleInfoMap.BUNDLE_INFO_NAME;
				param.CallAction = OnLoadDLCFile;
				// An existing loader is reused as it is, so the new param applies only when none
				// exists yet.
				if (mFileDownLoading == null)
				{
					mFileDownLoading = new UEDownLoading(param);
				}

				if (!mFileDownLoading.BeginLoad())
				{
					// Failure is not reported here; the next Update sees FAILED and calls
					// OnInitDLCError.
					mState = BUNDLE_FILE_LOAD_STATE.FAILED;
					return true;
				}
				mFileDownLoading.Update();
			}
			else
			{
				mState = BUNDLE_FILE_LOAD_STATE.FINISHED;
			}

			return true;
		}

		void OnLoadDLCFile(string name, UEDownLoading loading)
		{
			if ( loading == null || loading.WWWLoad == null )
			{
				UELogMan.LogError("OnLoadDLCFile loading is error " + name, LoggerFile.LF_DEFAULT);
                
				mState = BUNDLE_FILE_LOAD_STATE.FAILED;
				return;
			}
            
			// A non-null WWW error string counts as failure even if bytes came back.
			if ( loading.WWWLoad.error != null)
			{
				UELogMan.LogError("load bundle " + name + " error: " + loading.WWWLoad.error, LoggerFile.LF_DEFAULT);
				mState = BUNDLE_FILE_LOAD_STATE.FAILED;
				return;
			}

			byte[] btData = loading.WWWLoad.bytes;

			if (btData == null)
			{
				mState = BUNDLE_FILE_LOAD_STATE.FAILED;
				return;
			}

			// A map that cannot be parsed from the bytes is treated like a failed download.
			if (!BundleMap.LoadFromBytes(btData, true))
			{
				mState = BUNDLE_FILE_LOAD_STATE.FAILED;
				return;
			}

			mState = BUNDLE_FILE_LOAD_STATE.FINISHED;
		}

		internal void ReleaseBundleReference(string assetname, int hashcode)
		{
			CompressedAssetMan.ReleaseBundleReference(assetname, hashcode);
		}

		internal void AddLoadedBundle(UEBundle bundle)
		{
			CompressedAssetMan.AddLoadedBundle(bundle);
		}

		public string GetDebugStayAssetInfo()
		{
			string ret = string.Empty;
			List<string> lstMap = new List<string>(); 
			List<string> lstConfig = new List<string>();
			List<string> lstUI = new List<string>();
			List<string> lstMaleFile = new List<string>();
			List<string> lstFemaleFile = new List<string>();
			// 保留
			List<UEAsset> assets = CompressedAssetMan.GetStayAssetLst();
			for ( int i = 0;i < assets.Count;i++ )
			{
				UEBundle bundle = GetBundleByAssetName(assets[i].AssetName);
				if ( bundle != null )
				{
					if ( bundle.BundleName.Equals("Data.bundle") )
					{
						lstMap.Add(assets[i].AssetName);
					}
					else if (bundle.BundleName.Equals("Config.bundle"))
					{
						lstConfig.Add(assets[i].AssetName);
					}
					else if (bundle.BundleName.Equals("Interface.bundle"))
					{
						lstUI.Add(assets[i].AssetName);
					}
						//player
					else if (bundle.BundleName.Equals("Model&Player&base&male.bundle"))
					{
						lstMaleFile.Add(assets[i].AssetName);
					}
					else if (bundle.BundleName.Equals("Model&Player&base&female.bundle"))
					{
						lstFemaleFile.Add(assets[i].AssetName);
					}
				}
			}
			// One line per group in the order Data, Config, male, female, interface, each name
			// preceded by a space, e.g. "Data: a b\nConfig:\nmale:\nfemale:\ninterface:" when only
			// Data holds two assets.
			ret += "Data:";
			for ( int i = 0;i < lstMap.Count;i++ )
			{
				ret = ret + " " + lstMap[i];
			}
			ret += "\nConfig:";
			for (int i = 0; i < lstConfig.Count; i++)
			{
				ret = ret + " " + lstConfig[i];
			}
			ret += "\nmale:";
			for (int i = 0; i < lstMaleFile.Count; i++)
			{
				ret = ret + " " + lstMaleFile[i];
			}
			ret += "\nfemale:";
			for (int i = 0; i < lstFemaleFile.Count; i++)
			{
				ret = ret + " " + lstFemaleFile[i];
			}
			ret += "\ninterface:";
			for (int i = 0; i < lstUI.Count; i++)
			{
				ret = ret + " " + lstUI[i];
			}
			return ret;
		}

		public void SaveLoadedAssets()
		{
			string filepath = BelraVexRoot.PersistentDataPath + "/AssetInfo.txt";
			UETextFile file = new UETextFile();
			// The file is closed even when it could not be opened.
			if ( !file.OpenWrite(filepath, OPEN_MODE.OPEN_WRITE_CREATE) )
			{
				file.Close();
				return;
			}
			// Only the compressed manager writes entries; otherwise the file is just opened and
			// closed.
			if (CompressedLoad)
			{
				CompressedAssetMan.SaveLoadedAssets(file);
			}
			file.Close();
		}

		static int SortDebugData(ResDebugData left, ResDebugData right)
		{
			// Null on either side compares as equal; otherwise the larger Time sorts first, and
			// equal Times return 1.
			if (left == null || right == null)
			{
				return 0;
			}
			if (left.Time > right.Time)
			{
				return -1;
			}
			return 1;
		}
	}
}
