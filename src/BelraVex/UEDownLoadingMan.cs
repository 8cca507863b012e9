/*
 * Queues WWW download loaders and runs only a limited number at once. The limit comes from the
 * platform setting when that is positive, and is 3 otherwise. AddLoader merges requests for the
 * same name. Update advances the running loaders, removes one finished loader per frame, and
 * starts the highest-priority waiting one when a slot is free and the resource manager allows it.
 * ReleaseDownLoading cancels a single loader by name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace BelraVex
{
    public class UEDownLoadingMan
    {
        List<UEDownLoading> mLstWaiting = new List<UEDownLoading>();
        List<UEDownLoading> mLstLoading = new List<UEDownLoading>();

        bool mSortDirty = false;

        public UEDownLoadingMan()
        {
            MaxLoadingNum = 3;
            // A platform value of zero or less keeps the default of 3.
            if (UEPlatform.Platform.MaxBundleLoadCount > 0)
            {
                MaxLoadingNum = UEPlatform.Platform.MaxBundleLoadCount;
            }
                
        }

        internal int MaxLoadingNum
        {
            get;
            set;
        }

        internal void Release()
        {
            mLstWaiting.Clear();
            // Releasing a running loader disposes its WWW and drops its callbacks without calling
            // them.
            for (int i = 0; i < mLstLoading.Count; i++)
            {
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

        /// <summary>
        /// Releases the loader and removes it from its list.
        /// </summary>
        internal bool ReleaseDownLoading(string bundlename)
        {
            UEDownLoading loading = GetWaiting(bundlename);
            if (loading != null)
            {
                mLstWaiting.Remove(loading);
                // Release clears the callbacks, so callers of a cancelled load are never called
                // back.
                loading.Release();
                return true;
            }

            loading = GetLoading(bundlename);
            if (loading != null)
            {
                mLstLoading.Remove(loading);
                loading.Release();
                return true;
            }

            return false;
        }

        internal UEDownLoading GetLoadingInMan(string bundlename)
        {
            // The waiting list is searched first, then the running one.
            UEDownLoading dl = GetWaiting(bundlename);
            if (dl != null) return dl;
            return GetLoading(bundlename);
        }

        internal UEDownLoading GetLoading(string name)
        {
            for (int i = 0; i < mLstLoading.Count; i++)
            {
                if (mLstLoading[i].IsLoading(name))
                    return mLstLoading[i];
            }
            return null;
        }

        internal UEDownLoading GetWaiting(string name)
        {
            for (int i = 0; i < mLstWaiting.Count; i++)
            {
                if (mLstWaiting[i].IsLoading(name))
                    return mLstWaiting[i];
            }
            return null;
        }

        internal UEDownLoading GetDownLoadingByIndex(int index)
        {
            if (index < 0 || index >= mLstLoading.Count)
            {
                return null;
            }
            return mLstLoading[index];
        }

        internal UEDownLoading GetWaitForLoaderByIndex(int index)
        {
            if (index < 0 || index >= mLstWaiting.Count)
            {
                return null;
            }
            return mLstWaiting[index];
        }

        /// <summary>
        /// Returns true only when a new loader is queued. A waiting duplicate adds its callback to
        /// the waiting ones and, on a strictly higher priority, the waiting loader takes the rest
        /// of its param; a loading duplicate is ignored.
        /// </summary>
        internal bool AddLoader(UELoadParam param)
        {
            UEDownLoading loading = GetWaiting(param.Name);
            if (loading != null)
            {
                // UELoadParam is a struct, so this is a copy; the added callback and any
                // replacement reach the loader only through the assignment to loading.Param below.
                UELoadParam waiting = loading.Param;
                waiting.AddCallBack(param.CallAction);
                if (waiting.Priority < param.Priority)
                {
                    // The new param takes the combined delegates before it replaces the waiting
                    // one, so no earlier caller is lost. Example: the waiting loader holds A, the
                    // new param holds B at a higher priority; the loader ends with the new
                    // priority and both A and B.
                    param.CallAction = waiting.CallAction;
                    waiting = param;
                    mSortDirty = true;
                }
                loading.Param = waiting;
                return false;
            }

            loading = GetLoading(param.Name);
            if (loading != null)
            {
                return false;
            }

            UEDownLoading newloader = new UEDownLoading(param);
            newloader.State = LoadState.Wait;
            mLstWaiting.Add(newloader);
            mSortDirty = true;
            return true;
        }

        internal void Update()
        {
            for (int i = 0; i < mLstLoading.Count; i++)
            {
                UEDownLoading loading = mLstLoading[i];
                loading.Update();
                if (loading.CanDestroy())
                {
                    // Only the first destroyable loader is removed, and the break leaves the later
                    // loaders without an update until the next frame.
                    mLstLoading.RemoveAt(i);
                    loading.Release();
                    break;
                }
            }

            // When ResMgr reports that the count limit is reached, no new loader starts this
            // frame; the running loaders have already been updated above.
            if (!BelraVexRoot.ResMgr.CanLoadBundleByCount(MaxLoadingNum)) return;

            if (mLstLoading.Count < MaxLoadingNum && mLstWaiting.Count > 0)
            {
                // At most one waiting loader starts per frame.
                SortLoader();
                UEDownLoading newload = mLstWaiting[0];
                mLstWaiting.RemoveAt(0);
                
                mLstLoading.Add(newload);
                newload.BeginLoad();
                // Updating right away lets a request that is already done finish in the same
                // frame.
                newload.Update();
            }
        }

        void SortLoader()
        {
            if (!mSortDirty) return;
            mSortDirty = false;

            if (mLstWaiting.Count >= 2)
            {
                // List.Sort with SortLoaderByPriority puts larger LOADPRIORITY values at the head,
                // which the next start takes.
                mLstWaiting.Sort(SortLoaderByPriority);
            }
        }

        /// <summary>
        /// Higher priority first. Ties return 0, so their order is unspecified.
        /// </summary>
        int SortLoaderByPriority(UEDownLoading l, UEDownLoading r)
        {
            if (r.Param.Priority < l.Param.Priority) return -1;
            else if (r.Param.Priority > l.Param.Priority) return 1;
            else return 0;
        }
    }
}
