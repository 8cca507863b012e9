using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// One asset loading from its bundle over frames; every caller asking for it meanwhile is
    /// added, and all get the asset (or null) when it is done.
    /// </summary>
    public class UEAssetLoading
    {
        UEAssetLoadParam mParam;
        List<Action<string, object>> mLstCallBack = new List<Action<string, object>>();
        AssetBundleRequest mRequest;

        internal UEAssetLoading(UEAssetLoadParam param)
        {
            mParam = param;
            StayType = param.StayType;
            AddCallBack(param.CallAction);
        }

        internal string Name
        {
            get { return mParam.Name; }
        }

        internal LOADPRIORITY Priority
        {
            get { return mParam.Priority; }
        }

        internal ASSET_STAY_TYPE StayType { get; private set; }

        internal bool IsDone { get; private set; }

        internal bool IsStarted
        {
            get { return mRequest != null; }
        }

        void AddCallBack(Action<string, object> callback)
        {
            if (callback != null && !mLstCallBack.Contains(callback))
            {
                mLstCallBack.Add(callback);
            }
        }

        /// <summary>
        /// A later request for the same asset adds its callback; the stay type only rises.
        /// </summary>
        internal void ResetCallBackAndStayType(Action<string, object> callback, ASSET_STAY_TYPE staytype)
        {
            AddCallBack(callback);
            if (staytype > StayType)
            {
                StayType = staytype;
            }
        }

        internal bool ReleaseCallBack(Action<string, object> callback)
        {
            return mLstCallBack.Remove(callback);
        }

        /// <summary>
        /// Starts the bundle's asynchronous load; a request that can't start finishes with null.
        /// </summary>
        internal void Begin()
        {
            mRequest = mParam.Bundle.LoadAssetAsync(mParam.Name);
            if (mRequest == null)
            {
                Finish(null);
            }
        }

        /// <summary>
        /// Loads at once instead of over frames.
        /// </summary>
        internal void LoadNow()
        {
            Finish(mParam.Bundle.LoadAsset(mParam.Name));
        }

        internal void Update()
        {
            if (IsDone || mRequest == null)
            {
                return;
            }
            if (mRequest.isDone)
            {
                Finish(mRequest.asset);
            }
        }

        void Finish(UnityEngine.Object obj)
        {
            IsDone = true;
            mRequest = null;
            Action<string, object> all = null;
            for (int i = 0; i < mLstCallBack.Count; i++)
            {
                all += mLstCallBack[i];
            }
            mLstCallBack.Clear();
            mParam.AssetMan.OnAssetLoaded(mParam.Name, obj, mParam.Bundle, StayType, all);
        }

        internal void Release()
        {
            mLstCallBack.Clear();
            mRequest = null;
            IsDone = true;
        }
    }
}
