/*
 * Preloads a list of assets when a scene is entered and calls OnPreCached when the blocking loads
 * are done. SetLstItem copies the given items into fresh ones that point back to this manager.
 * PreCache starts every item and counts those whose BeginCache returns false. Each blocking item's
 * load callback calls DecCount, and OnPreCached runs once the count reaches zero, or at once if
 * nothing was counted. ".mod" paths load through UEModelData; other paths go through the resource
 * manager's PreloadAsset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

namespace BelraVex
{
    /// <summary>
    /// 一个缓存项
    /// </summary> 
    public class UEPreCacheItem
    {
        /// <summary>
        /// Set by SetLstItem. While it is null, a finished load does not count down the manager.
        /// </summary>
        public UEScnPreCacheMan ScnParent { get; set; }
        public PRECACHETYPE PreCacheType { get; set; }
        public string PathName { get; set; }
        public ASSET_STAY_TYPE StayType { get; set; }
        public LOADPRIORITY Priority { get; set; }
        /// <summary>
        /// Owners must fill this list themselves, because SetLstItem does not copy it. A null list
        /// makes IsMonsterInLst return false.
        /// </summary>
        public List<int> NpcTid { get; set; }
        public PRE_CACHE_STATE State { get; set; }
        public bool Cached { get; set; }
        /// <summary>
        /// Created in the constructor with the item's priority and stay type. It reports completion
        /// through OnModelFinished.
        /// </summary>
        private UEModelData mModelData;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pathname"></param>
        /// <param name="ctype"></param>
        /// <param name="stype"></param>
        /// <param name="priority"></param>
        public UEPreCacheItem(string pathname, PRECACHETYPE ctype, ASSET_STAY_TYPE stype, LOADPRIORITY priority)
        {
            PreCacheType = ctype;
            PathName     = pathname;
            StayType     = stype;
            Priority     = priority;
            State        = PRE_CACHE_STATE.INIT_DATA;

            this.mModelData = new UEModelData();
            mModelData.LoadPriority = priority;
            mModelData.StayType = stype;
            mModelData.OnFinishedCallBack = this.OnModelFinished;
        }

        /// <summary>
        /// 是否在 缓存交互NPCtid列表
        /// </summary>
        /// <param name="tid"></param>
        /// <returns></returns>
        public bool IsMonsterInLst(int tid)
        {
            if (NpcTid == null)
            {
                return false;
            }

            return NpcTid.Contains(tid);
        }
        /// <summary>
        /// 是否加载成功 非响应块缓存
        /// </summary>
        /// <returns></returns>
        public bool IsLoaded()
        {
            return (State == PRE_CACHE_STATE.LOADED);
        }
        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            // Clears Cached and detaches any pending callback and model data. State is left as it
            // was.
            Cached = false;
            OnLeaveScene();
        }
        /// <summary>
        /// 开始缓存
        /// </summary>
        /// <returns></returns>
        public bool BeginCache()
        {
            // An empty path counts as a finished failure: the method returns true, so PreCache
            // does not wait for it.
            if (string.IsNullOrEmpty(PathName))
            {
                State = PRE_CACHE_STATE.FAILED;
                Cached = true;
                return true;
            }
            // Resetting first detaches the callback from a previous run before a new load starts.
            this.Reset();
            bool boResult = true;
            if (this.PathName.EndsWith(".mod"))
            {
                boResult = this.mModelData.LoadModel(this.PathName);
            }
            else
            {
                boResult = BelraVexRoot.ResMgrImp.PreloadAsset(PathName, OnCacheLoaded, Priority, StayType);
            }
            // Non-blocking items are marked loaded at once while the load carries on. They return
            // true and are never counted, and their callbacks do not call DecCount.
            if (PreCacheType == PRECACHETYPE.UNBLOCK)
            {
                State = PRE_CACHE_STATE.LOADED;
                Cached = true;
                return true;
            }
            State = PRE_CACHE_STATE.LOADING;

            // A load that started returns false, so PreCache counts it. A load that failed to
            // start returns true and is not waited for, though State stays LOADING.
            return !boResult;
        }

        private void OnModelFinished()
        {
            State = PRE_CACHE_STATE.LOADED;
            Cached = true;
            if (this.PreCacheType == PRECACHETYPE.BLOCK && this.ScnParent != null)
            {
                this.ScnParent.DecCount();
            }

        }

        private void OnCacheLoaded(string name, System.Object obj)
        {
            State = PRE_CACHE_STATE.LOADED;
            Cached = true;
            // The asset is released as soon as it arrives, so the item keeps no hold on it.
            BelraVexRoot.ResMgrImp.ReleaseAsset(name);
            if (PreCacheType == PRECACHETYPE.BLOCK && ScnParent != null)
            {
                ScnParent.DecCount();
            }
        }
        /// <summary>
        /// 离开场景，如果仍是正在加载的话，强制清理掉对应的回调函数
        ///（加载完成后，由于和缓存回调不一样，会延迟一帧被释放，正常应该是被主析构掉的）
        /// </summary>
        public void OnLeaveScene()
        {
            //如果是模型文件，不需要清理回掉和 quoteref
            if (this.PathName != null && !this.PathName.EndsWith(".mod"))
            {
                // Compares enum values, so the callback is detached for LOADING and any state
                // ordered after it in PRE_CACHE_STATE.
                if (this.State >= PRE_CACHE_STATE.LOADING)
                {
                    BelraVexRoot.ResMgrImp.ReleaseAssetCallback(PathName, OnCacheLoaded);
                }
            }
            if (this.mModelData != null)
            {
                this.mModelData.Release();
            }
        }
    }

    /// <summary>
    /// 场景缓存管理器 用于提前缓存，如npc资源
    /// </summary>
    public class UEScnPreCacheMan
    {
        public System.Action OnPreCached { get; set; }
        public List<UEPreCacheItem> LstCacheItem { get; set; }
        /// <summary>
        /// The number of blocking loads still outstanding; PreCache sets it and DecCount lowers it.
        /// </summary>
        private int Count { get; set; }
        //屏蔽缓存功能 因卡死严重 暂时屏蔽使用
        public static bool NeedCache = false;

        private List<UEActorEntity> mLstEntity = new List<UEActorEntity>();
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="OnLoaded"></param>
        public UEScnPreCacheMan(System.Action OnLoaded)
        {
            this.LstCacheItem   = new List<UEPreCacheItem>();
            this.OnPreCached    = OnLoaded;
        }
        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            // Each item is reset before the list is cleared, so no old item can call DecCount
            // later.
            for (int i = 0; i < this.LstCacheItem.Count; i++)
            {
                this.LstCacheItem[i].Reset();
            }

            this.LstCacheItem.Clear();
            this.Count = 0;

        }
        /// <summary>
        /// 设置缓存列表
        /// </summary>
        /// <param name="lst"></param>
        public void SetLstItem(List<UEPreCacheItem> lst)
        {
            this.Reset();
            if (lst == null)
            {
                return;
            }
            for (int i = 0; i < lst.Count; i++)
            {
                // Only the path, cache type, stay type and priority are copied into a new item
                // that is bound to this manager.
                UEPreCacheItem item = new UEPreCacheItem(lst[i].PathName, lst[i].PreCacheType, lst[i].StayType, lst[i].Priority);
                item.ScnParent = this;
                this.LstCacheItem.Add(item);
            }
        }
        /// <summary>
        /// 缓存
        /// </summary>
        public void PreCache()
        {
            // Three items, two blocking that start fine and one non-blocking, give Count 2. Two
            // callbacks then take it to 1 and 0, and OnPreCached runs.
            Count = 0;
            for (int i = 0; i < LstCacheItem.Count; i++)
            {
                if (!LstCacheItem[i].BeginCache())
                {
                    Count++;
                }
             
            }

            // When nothing is outstanding, the callback runs right away, inside PreCache.
            if (Count == 0)
            {
                if (OnPreCached != null)
                    OnPreCached();
            }
        }

        /// <summary>
        /// 减1
        /// </summary>
        public void DecCount()
        {
            Count--;
            // Uses "at or below" zero, so the callback also runs if the count overshoots past
            // zero.
            if (0 >= Count)
            {
                if (OnPreCached != null)
                    OnPreCached();
            }
        }
    }
}
