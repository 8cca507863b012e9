/*
 * Queues bundle loaders and runs only a limited number of them at once. AddLoader merges requests
 * for a name that is already queued. Update advances the running loaders, removes one that has
 * finished, and starts the highest-priority waiting loader when a slot is free. Waiting loaders
 * are sorted only when an add or a priority change has marked the order dirty.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace BelraVex
{
    public class UEBundleLoadingMan
    {
        /// <summary>
        /// Loaders not yet begun; after SortLoader the head is the next one to start.
        /// </summary>
        List<UEBundleLoading> mLstWaiting = new List<UEBundleLoading>();
        /// <summary>
        /// Loaders that have begun and have not yet been removed. Update is what keeps their count
        /// within MaxLoadingNum.
        /// </summary>
        List<UEBundleLoading> mLstLoading = new List<UEBundleLoading>();

        /// <summary>
        /// Set when the waiting order may be stale and cleared by SortLoader, so frames with no
        /// change skip sorting.
        /// </summary>
        bool mSortDirty = false;

        public UEBundleLoadingMan()
        {
            MaxLoadingNum = 3;
        }

        internal int MaxLoadingNum
        {
            get;
            set;
        }

        internal void Release()
        {
            mLstWaiting.Clear();
            for (int i = 0; i < mLstLoading.Count; i++)
            {
                // Running loaders are released, while waiting ones are only dropped from the list.
                mLstLoading[i].Release();
            }
            mLstLoading.Clear();
        }

        internal int GetDownLoadingCount()
        {
            return mLstLoading.Count;
        }

        internal int GetWaitingCount()
        {
            return mLstWaiting.Count;
        }

        internal UEBundleLoading GetLoadingInMan(string bundlename)
        {
            // Waiting loaders are searched first, then running ones.
            UEBundleLoading dl = GetWaiting(bundlename);
            if (dl != null) return dl;
            return GetLoading(bundlename);
        }

        internal UEBundleLoading GetLoading(string name)
        {
            for (int i = 0; i < mLstLoading.Count; i++)
            {
                if (mLstLoading[i].IsLoading(name))
                    return mLstLoading[i];
            }
            return null;
        }

        internal UEBundleLoading GetWaiting(string name)
        {
            for (int i = 0; i < mLstWaiting.Count; i++)
            {
                if (mLstWaiting[i].IsLoading(name))
                    return mLstWaiting[i];
            }
            return null;
        }

        internal UEBundleLoading GetDownLoadingByIndex(int index)
        {
            if (index < 0 || index >= mLstLoading.Count)
            {
                return null;
            }
            return mLstLoading[index];
        }

        internal UEBundleLoading GetWaitForLoaderByIndex(int index)
        {
            if (index < 0 || index >= mLstWaiting.Count)
            {
                return null;
            }
            return mLstWaiting[index];
        }

        /// <summary>
        /// Returns true only when a new loader is queued. A duplicate that is still waiting adds
        /// its callback to the waiting ones and, when its priority is strictly higher, the waiting
        /// loader takes the rest of its param; a duplicate already loading is ignored.
        /// </summary>
        internal bool AddLoader(UEBundleLoadParam param)
        {
            UEBundleLoading loading = GetWaiting(param.Name);
            if (loading != null)
            {
                UEBundleLoadParam waiting = loading.Param;
                // The incoming callback is merged into the waiting param first, so if the new
                // param wins below it takes the combined callbacks. Example: the waiting loader
                // holds callback A at a lower priority and the new param brings B at a higher one;
                // the loader ends up with the new param's fields and both A and B.
                waiting.AddCallBack(param.CallAction);
                if (waiting.Priority < param.Priority)
                {
                    param.CallAction = waiting.CallAction;
                    waiting = param;
                    mSortDirty = true;
                }
                // Writing the param back through the setter is what makes the merge or replacement
                // hold on the loader.
                loading.Param = waiting;
                return false;
            }

            loading = GetLoading(param.Name);
            if (loading != null)
            {
                return false;
            }

            UEBundleLoading newloader = new UEBundleLoading(param);
            newloader.State = LoadState.Wait;
            mLstWaiting.Add(newloader);
            mSortDirty = true;
            return true;
        }

        internal void Update()
        {
            for (int i = 0; i < mLstLoading.Count; i++)
            {
                UEBundleLoading loading = mLstLoading[i];
                loading.Update();
                if (loading.CanDestroy())
                {
                    // At most one loader is removed per frame; the break also skips updating the
                    // loaders after it until the next frame.
                    mLstLoading.RemoveAt(i);
                    loading.Release();
                    break;
                }
            }

            // At most one waiting loader starts per frame, so filling 3 free slots takes 3 frames.
            if (mLstLoading.Count < MaxLoadingNum && mLstWaiting.Count > 0)
            {
                SortLoader();
                UEBundleLoading newload = mLstWaiting[0];
                mLstWaiting.RemoveAt(0);
                
                mLstLoading.Add(newload);
                // Calling Update right after BeginLoad lets an async request that already reports
                // done finish in the same frame. A sync load has no request, so this call returns
                // at once.
                newload.BeginLoad();
                newload.Update();
            }
        }

        void SortLoader()
        {
            if (!mSortDirty) return;
            mSortDirty = false;

            if (mLstWaiting.Count >= 2)
            {
                mLstWaiting.Sort(SortLoaderByPriority);
            }
        }

        /// <summary>
        /// Orders higher priority first. Equal priorities compare as 0; List.Sort is not stable,
        /// so ties have no guaranteed order.
        /// </summary>
        int SortLoaderByPriority(UEBundleLoading l, UEBundleLoading r)
        {
            if (r.Param.Priority < l.Param.Priority) return -1;
            else if (r.Param.Priority > l.Param.Priority) return 1;
            else return 0;
        }
    }
}
