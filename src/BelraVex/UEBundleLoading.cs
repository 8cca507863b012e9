/*
 * Loads one AssetBundle from a local file, either at once or asynchronously, and reports the
 * outcome through its param's callback. BeginLoad resolves the path, or finishes early for an
 * empty name or for a bundle the DLC manager already has loaded. Update then polls the async
 * request each frame until it finishes or MaxLoadTime seconds pass. The loading manager reads the
 * state this class sets (Done, Delete, Dead) through CanDestroy to decide when to remove it.
 */
using UnityEngine;
using System;

namespace BelraVex
{
    public class UEBundleLoading
    {
        /// <summary>
        /// Seconds of summed frame time an async load may take before it is marked Dead.
        /// </summary>
        internal static int MaxLoadTime = 15;

        private float mBeginLoadTime = 0;
        private AssetBundleCreateRequest mLoadRequest = null;
        private AssetBundle mAssetBundle = null;

        public UEBundleLoading(UEBundleLoadParam param)
        {
            Param = param;
        }

        public float LoadTime
        {
            get;
            set;
        }

        public LoadState State
        {
            get;
            set;
        }

        public UEBundleLoadParam Param
        {
            get;
            set;
        }

        public bool IsDone
        {
            get { return State == LoadState.Done; }
        }

        public float Progress
        {
            get { return GetProgerss(); }
        }

        public AssetBundle GetAssetBundle()
        {
            return mAssetBundle;
        }

        public bool IsValid()
        {
            return mAssetBundle != null;
        }

        public bool CanDestroy()
        {
            return State == LoadState.Delete || State == LoadState.Dead;
        }

        public bool IsLoading(string name)
        {
            return Param.Name == name;
        }

        bool IsFinished()
        {
            if (State != LoadState.Done) return false;
            return true;
        }

        float GetProgerss()
        {
            // No request means either a sync load or a load not yet begun, and both report as
            // complete.
            if (mLoadRequest == null) return 1;
            return mLoadRequest.progress;
        }

        public bool BeginLoad()
        {
            if (string.IsNullOrEmpty(Param.Name))
            {
                UELogMan.LogMsg("load www BeginLoad " + Param.Name + " name is null ");
                Param.CallBack(this);
                State = LoadState.Delete;
                return false;
            }

            //如果已经读过了，就不读了
            UEBundle unloadbundle = BelraVexRoot.ResMgr.DLCMan.GetBundleByBundleName(Param.Name);
            if (unloadbundle != null)
            {
                // A bundle that is already loaded is not read again; the callback runs with no
                // AssetBundle on this loader, so IsValid returns false.
                if (unloadbundle.IsLoaded)
                {
                    Param.CallBack(this);
                    State = LoadState.Delete;
                    return true;
                }
            }

            LoadTime = Time.realtimeSinceStartup;
            mBeginLoadTime = 0;
            State = LoadState.Loading;
            string path = UEWWWUtil.GetBundleFilePathForLoadFromFile(Param.Name, Param.FromStreamingAssets);

            if (Param.AsyncType == LOAD_ASYNC.SYNC) //同步加载
            {
                // The sync path creates no request, so Update does nothing for this loader
                // afterwards.
                this.mAssetBundle = AssetBundle.LoadFromFile(path);
                State = LoadState.Done;
                Param.CallBack(this);
                return true;
            }
            
            mLoadRequest = AssetBundle.LoadFromFileAsync(path);
            return true;
        }

        public void Update()
        {
            if (mLoadRequest == null || State == LoadState.Done) return;

            if (mLoadRequest.isDone)
            {
                mAssetBundle = mLoadRequest.assetBundle;
                State = LoadState.Done;
                Param.CallBack(this);
                return;
            }

            // Frame times are summed from the first Update; at 60 frames per second the 15-second
            // limit is reached after about 900 frames.
            mBeginLoadTime += Time.deltaTime;
            if(mBeginLoadTime >= MaxLoadTime)
            {
                // On timeout the callback runs without a bundle, and the Dead state lets the
                // manager remove the loader.
                Param.CallBack(this);
                State = LoadState.Dead;
                UELogMan.LogError("dead link: " + Param.Name);
            }
        }


        //协成资源释放用，置空引用，等GC回收
        public void Release()
        {
            // Only references are dropped here; the state goes back to None.
            mAssetBundle = null;

            if (mLoadRequest != null)
                mLoadRequest = null;

            State = LoadState.None;
        }
    }
}
