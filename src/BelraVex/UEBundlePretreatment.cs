/*
 * Preloads at startup the bundles that NeedLoadInInit selects, then copies their assets into the
 * parent's compressed asset manager. BeginPretreatment splits the selected bundles into dependent
 * and non-dependent maps. Every dependent bundle must be attached before assets are taken from
 * NOT_UNLOAD_AND_LOADASSET ones and the non-dependent bundles start loading. Once all of those are
 * attached too, their assets are saved, bundles not marked keep-loaded are released, and State
 * becomes FINISHED, while a failure sets LOADING_FAILED. Assets whose names contain "JiaYuan_" are
 * set aside for PreLoadJiaYuanAnim.
 */
using System.Collections.Generic;
using System;
using UnityEngine;


namespace BelraVex
{
    public class UEBundlePretreatment
    {
        UEDLCMan mParent;
        const string PNGEND = "_Png";
        /// <summary>
        /// Non-dependent bundles selected for init, keyed by bundle name; Release empties it.
        /// </summary>
        Dictionary<string, UEBundle> mDicBundle = new Dictionary<string, UEBundle>(); 
        /// <summary>
        /// Dependent bundles selected for init, keyed by bundle name; these must all be attached
        /// before the non-dependent phase starts.
        /// </summary>
        Dictionary<string, UEBundle> mDicDepBundle = new Dictionary<string, UEBundle>();
        /// <summary>
        /// Asset names set aside by SaveAsset for PreLoadJiaYuanAnim; Release does not clear it,
        /// and names are added without duplicates.
        /// </summary>
        List<string> mLoadNameListForJiaYuan = new List<string>();
        /// <summary>
        /// Clips loaded by PreLoadJiaYuanAnim, keyed by asset name; ReleaseJiaYuanAnim releases and
        /// clears them.
        /// </summary>
        Dictionary<string, AnimationClip> mAnimDicForJiaYuan = new Dictionary<string, AnimationClip>();
        public UEBundlePretreatment(UEDLCMan parent)
        {
            mParent = parent;
            this.State = BUNDLE_PRETREATMENT_STATE.NONE;
        }

        public BUNDLE_PRETREATMENT_STATE State
        {
            get;
            set;
        }

        // packa level
        internal bool IsError()
        {
            return State == BUNDLE_PRETREATMENT_STATE.LOADING_FAILED;
        }

        // package level
        internal bool IsFinished()
        {
            return State == BUNDLE_PRETREATMENT_STATE.FINISHED;
        }

        /// <summary>
        /// Forgets both maps. Keep-loaded bundles stay attached, and the others are released with
        /// false so that objects already copied out of them stay valid.
        /// </summary>
        public void Release()
        {
            var it = mDicBundle.GetEnumerator();
            while (it.MoveNext())
            {
                if (it.Current.Value.IsNotUnLoadPackage())
                {
                    continue;
                }

                it.Current.Value.Release(false);

            }
            mDicBundle.Clear();
            it = mDicDepBundle.GetEnumerator();
            while (it.MoveNext())
            {
                if (it.Current.Value.IsNotUnLoadPackage())
                {
                    continue;
                }

                it.Current.Value.Release(false);
            }

            mDicDepBundle.Clear();
        }

        // package level
        public void BeginPretreatment()
        {
            // Starts from empty maps, so a repeated call rebuilds the selection from the current
            // bundle map.
            Release();

            RESOURCE_LOADING_LEVEL loadlevel = BelraVexRoot.ResMgrImp.LoadingLevel;
            State = BUNDLE_PRETREATMENT_STATE.NONE;
            for (int i = 0; i < mParent.BundleMap.GetCount(); i++)
            {
                UEBundle bundle = mParent.BundleMap.GetBundleByIndex(i);
                if (!bundle.NeedLoadInInit(loadlevel))
                {
                    continue;
                }

                // Bundle names are the keys, so a second bundle with the same name is ignored.
                if (bundle.IsDependentPackage())
                {
                    if (mDicDepBundle.ContainsKey(bundle.BundleName))
                    {
                        continue;
                    }

                    mDicDepBundle.Add(bundle.BundleName, bundle);
                }
                else
                {
                    if (mDicBundle.ContainsKey(bundle.BundleName))
                    {
                        continue;
                    }
                    mDicBundle.Add(bundle.BundleName, bundle);
                }
            }

            // Nothing to preload, so the run finishes at once.
            if (mDicBundle.Count == 0 && mDicDepBundle.Count == 0)
            {
                State = BUNDLE_PRETREATMENT_STATE.FINISHED;

                mParent.InitBundleCount = 0;
                return;
            }

            // With no dependent bundles, the dependent phase is skipped.
            if (mDicDepBundle.Count == 0)
            {
                State = BUNDLE_PRETREATMENT_STATE.LOADING_DEPDENT_BUNDLE;

                LoadNoDepBundle();
            }
            else
            {
                if (UEPlatform.Platform.ShowLoadDebugLog)
                {
                    UELogMan.LogMsg("pretreatment BeginloadDepBundle: " + Time.realtimeSinceStartup + " count: " + mDicDepBundle.Count);
                }

                State = BUNDLE_PRETREATMENT_STATE.LOADING_BUNDLE;
                // If every dependent bundle is already attached, LoadBundle would fire no
                // callbacks, so the next phase has to be started directly here.
                if (IsALLDepBundleLoaded())
                {
                    LoadDepdentAssets();

                    LoadNoDepBundle();
                    return;
                }

                // Each completion calls OnLoadDepBundle, and the callback that finds them all
                // attached advances the run.
                var it = mDicDepBundle.GetEnumerator();
                while (it.MoveNext())
                {
                    LoadBundle(it.Current.Value, OnLoadDepBundle);
                }
            }
        }

        /// <summary>
        /// Queues a load with the loading manager, which reports back by bundle name through the
        /// callback; a null bundle fails the whole pretreatment.
        /// </summary>
        bool LoadBundle(UEBundle bundle, System.Action<string,UEBundleLoading> callback)
        {
            if (bundle == null)
            {
                State = BUNDLE_PRETREATMENT_STATE.LOADING_FAILED;
                return false;
            }

            if (bundle.IsLoaded)
            {
                // Already loaded bundles return true but never fire the callback; the callers
                // check for an already loaded set before queuing.
                return true;
            }

            UEBundleLoadParam param = new UEBundleLoadParam();
            param.Name = bundle.BundleName;
            param.CallAction = callback;
            BelraVexRoot.ResMgrImp.LoadingMan.AddLoader(param);
            return true;
        }

        void OnLoadDepBundle(string name, UEBundleLoading loading)
        {
            // Names are looked up only in the dependent map, so a name missing from it fails the
            // run.
            UEBundle bundle = GetLoadingBundleInDepDic(name);

            if (bundle == null)
            {
                State = BUNDLE_PRETREATMENT_STATE.LOADING_FAILED;

                UELogMan.LogError("Pretreatment load depdent bundle error: cant find uebundle in game! " + name);
                return;
            }

            // A bundle already attached skips straight to the completion check.
            if (!bundle.IsLoaded)
            {
                if (loading == null || !loading.IsDone)
                {
                    State = BUNDLE_PRETREATMENT_STATE.LOADING_FAILED;

                    UELogMan.LogError("Pretreatment load depdent bundle error: www is null! " + name);
                    return;
                }

                try
                {
                    // A null bundle from the loader makes SetAssetBundle return false, which fails
                    // the run.
                    if (!bundle.SetAssetBundle(loading.GetAssetBundle()))
                    {
                        State = BUNDLE_PRETREATMENT_STATE.LOADING_FAILED;
                        return;
                    }
                    // add load rate
                    mParent.CompressedAssetMan.AddLoadedBundle(bundle);
                }
                catch (Exception e)
                {
                    State = BUNDLE_PRETREATMENT_STATE.LOADING_FAILED;

                    UELogMan.LogError("Pretreatment load depdent bundle error: bundle may not match C#! " + name);
                    UELogMan.LogException(e);
                }
            }

            // Only the callback that finds every dependent bundle attached moves on; earlier ones
            // return here.
            if (!IsALLDepBundleLoaded())
            {
                return;
            }

            LoadDepdentAssets();

            LoadNoDepBundle();
        }

        void LoadNoDepBundle()
        {
            // With no non-dependent bundles, the run releases and finishes; dependent bundles
            // marked keep-loaded stay attached because Release skips them.
            if (mDicBundle.Count == 0)
            {
                this.Release();
                State = BUNDLE_PRETREATMENT_STATE.FINISHED;

                mParent.InitBundleCount = 0;
                return;
            }

            if (UEPlatform.Platform.ShowLoadDebugLog)
            {
                UELogMan.LogMsg("pretreatment BeginLoadNoDepBundle: " + Time.realtimeSinceStartup + " count: " + mDicBundle.Count);
            }

            State = BUNDLE_PRETREATMENT_STATE.LOADING_BUNDLE;
            // Same shortcut as the dependent phase: already attached bundles would fire no
            // callbacks.
            if (AllBundleLoaded())
            {
                LoadAllAssets();
                return;
            }

            var it = mDicBundle.GetEnumerator();
            while (it.MoveNext())
            {
                LoadBundle(it.Current.Value, OnLoadInitBundle);
            }
        }

        void OnLoadInitBundle(string name, UEBundleLoading loading)
        {
            UEBundle bundle = GetLoadingBundle(name);
            if (bundle == null)
            {
                State = BUNDLE_PRETREATMENT_STATE.LOADING_FAILED;

                UELogMan.LogError("load bundle error: cant find uebundle in game! " + name);
                return;
            }

            // A missing or unfinished loading object fails the run before anything is attached.
            if (loading == null || !loading.IsDone)
            {
                State = BUNDLE_PRETREATMENT_STATE.LOADING_FAILED;

                UELogMan.LogError("load bundle error: www is null! " + name);
                return;
            }

            try
            {
                if (!bundle.SetAssetBundle(loading.GetAssetBundle()))
                {
                    State = BUNDLE_PRETREATMENT_STATE.LOADING_FAILED;
                    UELogMan.LogError("Pretreatment load depdent bundle error: bundle may not match C#! " + name);
                    return;
                }
            }
            catch (Exception e)
            {
                State = BUNDLE_PRETREATMENT_STATE.LOADING_FAILED;

                UELogMan.LogError("Pretreatment load depdent bundle error: bundle may not match C#! " + name);
                UELogMan.LogException(e);
            }

            // Waits until the last non-dependent bundle is attached.
            if (!AllBundleLoaded())
            {
                return;
            }

            if (UEPlatform.Platform.ShowLoadDebugLog)
            {
                UELogMan.LogMsg("pretreatment AfterLoadNoDepBundle: " + Time.realtimeSinceStartup + " count: " + mDicBundle.Count);
            }

            LoadAllAssets();
        }

        void LoadDepdentAssets()
        {
            var it = mDicDepBundle.GetEnumerator();
            while (it.MoveNext())
            {
                // Of the dependent bundles, only NOT_UNLOAD_AND_LOADASSET ones have their assets
                // copied out.
                if (it.Current.Value.BundleState != BUNDLE_STATE.NOT_UNLOAD_AND_LOADASSET_DEPENDENT_PACKAGE)
                {
                    continue;
                }

                SaveAsset(it.Current.Value);
            }
        }

        void LoadAllAssets()
        {
            if (UEPlatform.Platform.ShowLoadDebugLog)
            {
                UELogMan.LogMsg("Pretreatment BeginLoadAllAssets: " + Time.realtimeSinceStartup + " count: " + mDicBundle.Count);
            }

            var it = mDicBundle.GetEnumerator();
            while (it.MoveNext())
            {
                // Only NO_DEPENDENT_PACKAGE and UI_ATLAS_NO_DEPENDENT_PACKAGE bundles are copied;
                // a NOT_UNLOAD_NO_DEPENDENT_PACKAGE bundle is attached here but gives no assets.
                if (it.Current.Value.BundleState != BUNDLE_STATE.NO_DEPENDENT_PACKAGE &&
                    it.Current.Value.BundleState != BUNDLE_STATE.UI_ATLAS_NO_DEPENDENT_PACKAGE)
                {
                    continue;
                }

                SaveAsset(it.Current.Value);
            }

            if (UEPlatform.Platform.ShowLoadDebugLog)
            {
                UELogMan.LogMsg("Pretreatment AfterLoadAllAssets: " + Time.realtimeSinceStartup + " count: " + mDicBundle.Count);
            }

            // Release comes after copying so that the unload with false leaves the saved objects
            // valid.
            this.Release();
            State = BUNDLE_PRETREATMENT_STATE.FINISHED;
            mParent.InitBundleCount = 0;
        }

        public void PreLoadJiaYuanAnim()
        {
            // Requests each set-aside name synchronously through the resource manager; results
            // arrive in OnLoadAnimResForJiaYuan.
            for (int i = 0; i < mLoadNameListForJiaYuan.Count; i++)
            {
                BelraVexRoot.ResMgr.GetAsset(mLoadNameListForJiaYuan[i], OnLoadAnimResForJiaYuan, 
                       LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC.SYNC);
            }
        }

        void OnLoadAnimResForJiaYuan(string name, object obj)
        {
            // The first result per name is kept. An object that is not an AnimationClip is stored
            // as null because of the as-cast.
            if (!mAnimDicForJiaYuan.ContainsKey(name))
            {
                mAnimDicForJiaYuan.Add(name, obj as AnimationClip);
            }
        }

        public void ReleaseJiaYuanAnim()
        {
            // Releases each stored name from the resource manager before the map is cleared.
            var it = mAnimDicForJiaYuan.GetEnumerator();
            while (it.MoveNext())
            {
                BelraVexRoot.ResMgr.ReleaseAsset(it.Current.Key, false);
            }

            mAnimDicForJiaYuan.Clear();
        }


        #region save asset
        void SaveAsset(UEBundle bundle)
        {
            if (bundle == null)
            {
                return;
            }

            // The start time is used only for the debug log below.
            float time = Time.realtimeSinceStartup;
            if (bundle.BundleState == BUNDLE_STATE.UI_ATLAS_NO_DEPENDENT_PACKAGE)
            {
                ProcessUIAtlasByLanguage(bundle);
            }
            else
            {
                var it = bundle.SetFile.GetEnumerator();
                while (it.MoveNext())
                {
                    // Assets the parent already holds are skipped so that a repeated pretreatment
                    // does not add them twice.
                    if (mParent.HasAssetInLoadedDic(it.Current))
                    {
                        continue;
                    }

                    // for jiayuan anim playing speed too fast
                    if (it.Current.Contains("JiaYuan_"))
                    {
                        if (!mLoadNameListForJiaYuan.Contains(it.Current))
                        {
                            mLoadNameListForJiaYuan.Add(it.Current);
                        }

                        continue;
                    }

                    // LoadAsset opens the bundle file if needed; a missing asset gives null and is
                    // skipped.
                    UnityEngine.Object obj = bundle.LoadAsset(it.Current);
                    if (null != obj)
                    {
                        UEAsset asset = mParent.CompressedAssetMan.AddAsset(it.Current, obj);
                        // The stored asset inherits the bundle's stay type.
                        asset.SetStayType(bundle.StayType);
                    }
                }
            }

            if (UEPlatform.Platform.ShowLoadDebugLog)
            {
                UELogMan.LogMsg("SaveAsset : " + bundle.BundleName + " time: " + (Time.realtimeSinceStartup - time) + " count: " + bundle.SetFile.Count, LoggerFile.LF_DEFAULT);
            }
        }

        /// <summary>
        /// Loads only the single atlas path chosen for the current language, as a GameObject;
        /// SaveAsset ignores the return value.
        /// </summary>
        bool ProcessUIAtlasByLanguage(UEBundle bundle)
        {
            if (bundle == null || bundle.BundleState != BUNDLE_STATE.UI_ATLAS_NO_DEPENDENT_PACKAGE)
            {
                return true;
            }

            string path = bundle.GetUIAtlasPathNameByLanguage();
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            // An atlas the parent already holds is not loaded again.
            if (mParent.HasAssetInLoadedDic(path))
            {
                return true;
            }

            GameObject atlasobject = bundle.LoadAsset(path) as GameObject;
            if (null == atlasobject)
            {
                return false;
            }

            UEAsset asset = mParent.CompressedAssetMan.AddAsset(path, atlasobject);
            asset.SetStayType(bundle.StayType);

            return true;
        }


        #endregion


        #region dic
        bool IsALLDepBundleLoaded()
        {
            bool isloaded = true;

            var it = mDicDepBundle.GetEnumerator();
            while (it.MoveNext())
            {
                // The &= visits every entry without an early exit; an empty map counts as all
                // loaded.
                isloaded &= it.Current.Value.IsLoaded;
            }

            return isloaded;
        }

        bool AllBundleLoaded()
        {
            bool isloaded = true;

            var it = mDicBundle.GetEnumerator();
            while (it.MoveNext())
            {
                isloaded &= it.Current.Value.IsLoaded;
            }

            return isloaded;
        }

        UEBundle GetLoadingBundleInDepDic(string bundlename)
        {
            UEBundle value = null;
            // Null when the name was not selected for this phase, which the callbacks treat as a
            // failure.
            mDicDepBundle.TryGetValue(bundlename, out value);
            return value;
        }

        UEBundle GetLoadingBundle(string bundlename)
        {
            UEBundle value = null;
            mDicBundle.TryGetValue(bundlename, out value);
            return value;
        }

        #endregion
    }
}
