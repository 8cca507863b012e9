/*
 * Each frame, Update polls the started loads, drops the finished ones and starts waiting requests
 * from the front until the cap is reached. LoadAsset merges a request for a name already loading
 * or waiting into that entry rather than queueing it again. Finished loads hand their result to
 * UEAssetMan.OnAssetLoaded.
 */
using System;
using System.Collections.Generic;

namespace BelraVex
{
    /// <summary>
    /// Queue of assets loading from loaded bundles: the highest priority waits least, at most
    /// UEPlatform.Platform.MaxAssetLoadCount load at once, and a SYNC request loads at once.
    /// </summary>
    public class UEAssetLoadingMan
    {
        /// <summary>
        /// Kept in descending priority order, so index 0 is always the next to start.
        /// </summary>
        List<UEAssetLoading> mLstWaiting = new List<UEAssetLoading>();
        List<UEAssetLoading> mLstLoading = new List<UEAssetLoading>();

        /// <summary>
        /// Started loads are searched before waiting ones, and names must match exactly.
        /// </summary>
        internal UEAssetLoading GetLoadAsset(string assetname)
        {
            for (int i = 0; i < mLstLoading.Count; i++)
            {
                if (mLstLoading[i].Name == assetname)
                {
                    return mLstLoading[i];
                }
            }
            for (int i = 0; i < mLstWaiting.Count; i++)
            {
                if (mLstWaiting[i].Name == assetname)
                {
                    return mLstWaiting[i];
                }
            }
            return null;
        }

        internal void LoadAsset(UEAssetLoadParam param)
        {
            UEAssetLoading loading = GetLoadAsset(param.Name);
            if (loading != null)
            {
                // This holds even for a SYNC request, which then waits on the existing queued load
                // instead of loading at once.
                loading.ResetCallBackAndStayType(param.CallAction, param.StayType);
                return;
            }
            loading = new UEAssetLoading(param);
            // A SYNC load finishes inside LoadNow, so it never enters either list.
            if (param.AsyncType == LOAD_ASYNC.SYNC)
            {
                loading.LoadNow();
                return;
            }
            // Stable insert after every request of the same or higher priority.
            int index = mLstWaiting.Count;
            for (int i = 0; i < mLstWaiting.Count; i++)
            {
                // With waiting ranks 3, 2, 2, 1 and a new rank 2, index becomes 3, after both 2s.
                if (mLstWaiting[i].Priority < param.Priority)
                {
                    index = i;
                    break;
                }
            }
            mLstWaiting.Insert(index, loading);
        }

        internal bool ReleaseAssetCallback(string assetname, Action<string, object> func)
        {
            UEAssetLoading loading = GetLoadAsset(assetname);
            if (loading == null)
            {
                return false;
            }
            // Returns true even when func was not registered; the load itself continues.
            loading.ReleaseCallBack(func);
            return true;
        }

        internal void Update()
        {
            // Iterating backwards keeps RemoveAt from skipping the next entry.
            for (int i = mLstLoading.Count - 1; i >= 0; i--)
            {
                mLstLoading[i].Update();
                if (mLstLoading[i].IsDone)
                {
                    mLstLoading.RemoveAt(i);
                }
            }
            // A cap of zero or less is treated as 1.
            int max = UEPlatform.Platform.MaxAssetLoadCount > 0 ? UEPlatform.Platform.MaxAssetLoadCount : 1;
            while (mLstLoading.Count < max && mLstWaiting.Count > 0)
            {
                UEAssetLoading loading = mLstWaiting[0];
                mLstWaiting.RemoveAt(0);
                loading.Begin();
                // Begin may finish at once with null, so that entry is not tracked.
                if (!loading.IsDone)
                {
                    mLstLoading.Add(loading);
                }
            }
        }

        internal void Release()
        {
            for (int i = 0; i < mLstLoading.Count; i++)
            {
                mLstLoading[i].Release();
            }
            mLstLoading.Clear();
            // Waiting entries are dropped without their callbacks running.
            mLstWaiting.Clear();
        }
    }
}
