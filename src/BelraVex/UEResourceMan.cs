/*
 * Sets up and drives the resource layer. A resource manager owns five loader objects, forwards
 * most asset, bundle and scene requests to the DLC manager, and cuts many calls short when the
 * game does not load from bundles. Start must run first, because the other members reach the
 * objects it creates; Release tears them down and nulls them. Update ticks the asset loader, the
 * bundle loader and the DLC manager, in that order. The loading level caps concurrent bundle loads
 * and is passed on to the DLC manager.
 */
using UnityEngine;
using System;

namespace BelraVex
{
    /// <summary>
    /// Holds the pack and bundle format numbers as constants; the class has no instance state.
    /// </summary>
    public class UEResourceDef
    {
        /// <summary>
        /// pack版本号
        /// </summary>
        public const uint PACK_VERSION = 1;
        /// <summary>
        /// bundle版本号
        /// </summary>
        public const uint BUNDLE_VERSION = 7;

        public UEResourceDef()
        { }
    }

    public class ResDebugData
    {
        public int   Count;
        public float Time;
        public string Name;

        public ResDebugData()
        {
        }

        /// <summary>
        /// Resets only the count and the time; Name is left as it is.
        /// </summary>
        public void Clear()
        {
            this.Count = 0;
            this.Time  = 0;
        }
    }

    /// <summary>
    /// 资源管理类
    /// ，支持：ab包管理、本地文件管理、编辑器资源管理
    ///</summary>
    public class UEResourceMan
    {
        // 最快模式下加载bundle的最大加载个数
        public const int FASTEST_BUNDLE_COUNT  = 3;
        // 正常模式下加载bundle的最大加载个数
        public const int COMMENLY_BUNDLE_COUNT = 2;
        // 慢速模式下加载bundle的最大加载个数
        public const int SLOW_BUNDLE_COUNT     = 1;
        // 最快模式下，卸载预加载资源的时间过期时间
        public const int FASTEST_UNLOADBUNDLE_TIME = 5;
        // 正常模式下，卸载预加载资源的时间过期时间
        public const int COMMENLY_UNLOADBUNDLE_TIME = 0;
        // 慢速模式下，卸载预加载资源的时间过期时间
        public const int SLOW_UNLOADBUNDLE_TIME = 0;

        /// <summary>
        /// bundle/assetbundle加载类
        /// </summary>
        public UELoadLocalResMan    LocalLoadingMan { get; private set; }

        /// <summary>
        /// 核心的bundle加载考虑类, 管理bundle及bundle之间的关系
        /// </summary>
        public UEDLCMan    DLCMan { get; set; }
        /// <summary>
        /// 编辑器加载类, 运行过程中加载编辑器的资源
        /// </summary>
        public UEEditLoadMan    EditLoadMan { get; set; }
        /// <summary>
        /// 队列管理类, 主要用于管理加载队列,在加载bundle的过程中，进行比较有效管理当前正在加载的bundle
        /// </summary>
        public UEBundleLoadingMan               LoadingMan { get; private set; }
        /// <summary>
        /// 指定资源的加载类,应用与对某一类bundle进行加载执行
        /// </summary>
        public UEAssetLoadingMan                AssetLoadingMan { get; private set; }


        /// <summary>
        /// Backing flag for IsReady. InitResourceMan and Release also set it directly.
        /// </summary>
        protected bool                IsResReady        = false;

        public   bool                IsDebug { get; set; }

        /// <summary>
        /// 设置/获取资源池是否准备就绪
        /// </summary>
        internal bool IsReady
        {
            // Outside bundle mode the getter always reports ready, whatever value was stored.
            get 
            { 
                // 非bundle模式是平常的pc的资源加载，直接是就绪的
                if (!BelraVexRoot.LoadFromBundle) {
                    return true;
                }
                return IsResReady; 
            }

            set
            {
                // The flag is stored even outside bundle mode, where the getter ignores it.
                IsResReady = value;
            }
        }

        /// <summary>
        /// 资源管理里运行性能速度常用属性
        /// </summary> 
        internal RESOURCE_LOADING_LEVEL LoadingLevel { get; set; }

        /// <summary>
        /// 资源管理里压缩加载规则属性
        /// </summary>
        internal bool                CompressedLoad { get { return DLCMan.CompressedLoad; } set { DLCMan.CompressedLoad = value; }}
        /// <summary>
        /// 资源管理里异步加载规则属性
        /// </summary>
        internal bool                LoadAsync { get { return DLCMan.LoadAsync; } set { DLCMan.LoadAsync = value; }}

        internal void Start()
        {
			// Every manager is created here. Until Start runs, the manager properties are null,
			// and CompressedLoad, LoadAsync and the forwarding methods would throw a
			// NullReferenceException.
			this.DLCMan     = new UEDLCMan();
            this.EditLoadMan   = new UEEditLoadMan();

            this.LoadingMan   = new UEBundleLoadingMan();
            this.AssetLoadingMan = new UEAssetLoadingMan();
            this.LocalLoadingMan = new UELoadLocalResMan();

            return;
        }

        /// <summary>
        /// 设置资源的加载速度完整性规则
        /// 1、慢速模式：省内存, 加载速度慢
        /// 2、正常模式：耗内存适中，加载速度适中
        /// 3、快速模式：耗内存, 加载速度快
        /// </summary>
        /// <param name="level"></param>
        internal void SetLoadingLevel(RESOURCE_LOADING_LEVEL level)
        {
            this.LoadingLevel = level;
            // FASTEST allows 3 concurrent bundle loads and COMMONLY allows 2. Any other level,
            // SLOW included, allows 1.
            if (level == RESOURCE_LOADING_LEVEL.FASTEST) {
                this.LoadingMan.MaxLoadingNum = FASTEST_BUNDLE_COUNT;
            }
            else if (level == RESOURCE_LOADING_LEVEL.COMMONLY) {
                this.LoadingMan.MaxLoadingNum = COMMENLY_BUNDLE_COUNT;
            }
            else {
                this.LoadingMan.MaxLoadingNum = SLOW_BUNDLE_COUNT;
            }
            // The DLC manager also receives the level, after the loading queue's cap has been set.
            this.DLCMan.SetLoadingLevel(level);
        }

        internal void Release()
        {
            // Clearing the flag first makes IsReady report false in bundle mode once teardown
            // starts. Each manager is released and then nulled, so Start has to run again before
            // the manager is reused.
            IsResReady = false;

            this.LoadingMan.Release();
            this.LoadingMan = null;

            this.AssetLoadingMan.Release();
            this.AssetLoadingMan = null;

            this.DLCMan.Release();
            this.DLCMan = null;

            this.EditLoadMan.Release();
            this.EditLoadMan = null;

            this.LocalLoadingMan.Release();
            this.LocalLoadingMan = null;
        }

        internal void Update()
        {
            this.AssetLoadingMan.Update();
            this.LoadingMan.Update();
            this.DLCMan.Update();
        }

        internal void OnEnterScene()
        {
        }

        internal void OnLeaveScene(bool skip = false)
        {
            this.DLCMan.OnLeaveScene(skip);
        }

        internal bool OnSceneLevelLoaded()
        {
            // Non-bundle mode has no scene bundles to wait for, so it reports the scene as loaded
            // at once.
            if (!BelraVexRoot.LoadFromBundle) {
                return true;
            }
            return this.DLCMan.OnSceneLevelLoaded();
        }

        /// <summary>
        /// 当前level加载规则是否可以对更多的bundle进行加载
        /// </summary>
        /// <param name="maxCount"></param>
        public bool CanLoadBundleByCount(int maxCount)
        {
            // Only levels at or above SLOW in the enum's order ask the DLC manager; the others
            // always allow another bundle.
            if (LoadingLevel >= RESOURCE_LOADING_LEVEL.SLOW) {
                return DLCMan.CanLoadBundleByCount(maxCount);
            }
            return true;
        }

        /// <summary>
        /// gc
        /// </summary>
        public void GCCollect()
        {
            // Forces an immediate full garbage collection of the managed heap, which can stall the
            // frame when the heap is large.
            GC.Collect();
        }

        /// <summary>
        /// 获取特定依赖文件的bundle名称
        /// 主要用于后台资源加载后上报资源下载的log信息
        /// </summary>
        /// <param name="assetname">e.g:foo.prefab</param>
        /// <returns>e.g:game-chinesecommonres.assetbundle</returns>
        public string GetBundleName(string assetname)
        {
            if (string.IsNullOrEmpty(assetname)) {
                return string.Empty;
            }
            // An empty result means either that the name was empty or that no bundle is known for
            // the asset.
            UEBundle bundle = this.DLCMan.GetBundleByAssetName(assetname);
            if (bundle != null) {
                return bundle.BundleName;
            }
            return string.Empty;
        }

        #region DLC
        /// <summary>
        /// 非编辑器的情况，检查外网包是否是最新版本
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public bool IsDLCLatestVersion(uint version)
        {
            // Until the DLC manager is initialised this reports false. After that it compares
            // versions inclusively: with a DLC version of 5, asking about 4 or 5 gives true, and
            // asking about 6 gives false.
            if (!DLCMan.HasInitialized) {
                return false;
            }
            return (DLCMan.Version >= version);
        }
        #endregion

        /// <summary>
        /// 根据是否编辑器条件，初始化资源池
        /// </summary>
        /// <returns></returns>
        public bool InitResourceMan()
        {
            // A call made after a successful initialisation returns immediately without
            // initialising again.
            if (IsResReady)
                return true;

            // 不是bundle模式，是编辑器或多语言
            if(!BelraVexRoot.LoadFromBundle)
            {
                // Outside bundle mode, only multi-language setups need the editor loader
                // initialised, and its result becomes the ready flag.
                if (UEDistrictConf.IsMultiLanguage()) {
                    IsResReady = this.EditLoadMan.InitEditLoad();
                }
                else {
                    IsResReady = true;
                }
                return IsResReady;
            }
            // 准备bundle资源池
            IsResReady = true;
            // The flag is set before DLCMan initialises. A failed InitDLCMan is logged and clears
            // the flag, so the call returns false and can be retried.
            if (DLCMan.InitDLCMan()) {
                
            }
            else {
                UELogMan.LogError("init res man error load bundlemap error!", LoggerFile.LF_DEFAULT);
                IsResReady = false;
            }
            return IsResReady;
        }

        public bool IsGameDataInit()
        {
            if (!BelraVexRoot.LoadFromBundle) {
                return true;
            }

            // In bundle mode, whether game data is ready is whatever the DLC manager reports.
            return DLCMan.InitialSuccess();
        }

        /// <summary>
        /// 获取游戏的资源加载策略数据，如加载模式，包括是否是压缩加载，加载模式里是否异步
        /// 获取的资源信息保存为文件名：gamedata.conf
        /// </summary>
        public bool InitGameData()
        {
            // Unlike the methods around it, this one does not check bundle mode; it always goes to
            // the DLC manager.
            return DLCMan.InitGameData();
        }

        /// <summary>
        /// 获取已加载的资源，如没有则会中断执行，同步加载该资源
        /// 建议不用，应用GetAsset
        /// </summary>
        /// <param name="assetname">e.g:Assets&Resources&Char_Model&Body&ch_body012&ch_body012_attack00.prefab</param>
        public object GetAsset(string assetname)
        {
            object asset = null;
            bool   hasInstance    = false;

            // An empty name returns null before the DLC manager is asked.
            if (string.IsNullOrEmpty(assetname)) {
                return null;
            }
            asset = DLCMan.GetAsset(assetname);
            return asset;
        }


        /// <summary>
        /// 异步加载特定资源，优于GetAsset
        /// </summary>
        /// <param name="assetname">e.g:Assets&Resources&Char_Model&Body&ch_body012&ch_body012_attack00.prefab</param>
        /// <param name="callback">加载完的回调方法，回调参数1为:已加载路径名称 参数2:Object对象</param>
        /// <param name="priority">优先级</param>
        /// <param name="staytype">驻留方式</param>
        /// <returns>true:已加载 false no</returns>
        public virtual bool GetAsset(string assetname, Action<string, object> callback, LOADPRIORITY priority = LOADPRIORITY.NORMAL, ASSET_STAY_TYPE staytype = ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC async = LOAD_ASYNC.ASYNC)
        {
            if (string.IsNullOrEmpty(assetname)) {
                return false;
            }

            bool loaded = false;

            // The return value is the DLC manager's answer. The callback, priority, stay type and
            // async mode are passed on unchanged.
            loaded = DLCMan.GetAsset(assetname, callback, priority, staytype, async);
            return loaded;
        }

        /// <summary>
        /// 只提前加载资源
        /// </summary>
        /// <param name="assetname">e.g:Char_Model&Body&ch_body012&ch_body012_attack00.prefab</param>
        /// <param name="callback">加载完的回调方法，回调参数1为:已加载路径名称 参数2:Object对象</param>
        /// <param name="priority">优先级</param>
        /// <param name="staytype">驻留方式</param>
        /// <returns>true:已加载 false no</returns>
        public virtual bool PreloadAsset(string assetname, Action<string, object> callback = null, LOADPRIORITY priority = LOADPRIORITY.NORMAL, ASSET_STAY_TYPE staytype = ASSET_STAY_TYPE.USE_LIFE)
        {
            if (string.IsNullOrEmpty(assetname)) {
                return false;
            }
            // A name that does not contain Assets&Resources& anywhere gets it added at the front.
            // For example, Char_Model&Body&x.prefab becomes
            // Assets&Resources&Char_Model&Body&x.prefab.
            if (!assetname.Contains("Assets&Resources&")) {
                assetname = "Assets&Resources&" + assetname;
            }
            // Outside bundle mode nothing is preloaded and the call returns false, even though the
            // name has already been prefixed.
            if(!BelraVexRoot.LoadFromBundle)
            {
                return false;
            }
            // Preloads always request asynchronous loading.
            return DLCMan.GetAsset(assetname, callback, priority, staytype, LOAD_ASYNC.ASYNC);
        }

        /// <summary>
        /// 只预加载bundle
        /// </summary>
        /// <param name="bundlename">e.g:whole-character_model-body.resbnd</param>
        public virtual void PreloadBundle(string bundlename)
        {
            // Does nothing outside bundle mode.
            if (!BelraVexRoot.LoadFromBundle)
            {
                return;
            }
            DLCMan.PreloadBundle(bundlename);
        }

        /// <summary>
        /// 获取场景的资源
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool GetScene(string name, Action callback = null)
        {
            bool loaded = false;

            // Unlike the asset calls, this passes the name on without an empty check, in either
            // load mode.
            loaded = DLCMan.GetScene(name, callback);

            return loaded;
        }

        /// <summary>
        /// 释放已加载的特定资源,如不存在则会抛异常
        /// </summary>
        /// <param name="assetname"></param>
        /// <param name="removeindic">调试用，只用于仅仅移除资源是否加载的开关字段</param>
        public void ReleaseAsset(string assetname, bool removeindic = false)
        {
            if (string.IsNullOrEmpty(assetname)) {
                return;
            }
            // Empty names are ignored here. Any other name goes to the DLC manager together with
            // the debug flag.
            DLCMan.ReleaseAsset(assetname, removeindic);
        }

        /// <summary>
        /// 释放已加载的特定资源回调,如不存在则会抛异常
        /// </summary>
        /// <param name="assetname"></param>
        public bool ReleaseAssetCallback(string assetname, Action<string, object> func)
        {
            // Returns false without calling the DLC manager when the name is empty or the callback
            // is null.
            if (string.IsNullOrEmpty(assetname) || null == func) {
                return false;
            }
            return DLCMan.ReleaseAssetCallback(assetname, func);
        }

        #region EDITOR ASSET LOAD



        /// <summary>
        /// 核心策略：执行运行编辑器时加载编辑器资源
        /// </summary>
        /// <param name="name">e.g: Assets/Resources/Char_Model/Head/ch_head00/ch_head00.prefab</param>
        /// <returns>T or null</returns>
        public UnityEngine.Object GetObjectInResources(string name)
        {
            // Returns null outside the editor. Inside the editor, the as cast also gives null when
            // the loaded object is not a UnityEngine.Object.
            if (!BelraVexRoot.IsEditor) {
                return null;
            }
            return EditLoadMan.GetObjectInResources(name) as UnityEngine.Object;
        }
        #endregion


        #region Asset Logic



        /// <summary>
        /// 是否是已加载的特定资源
        /// </summary>
        /// <param name="assetname"></param>
        /// <returns></returns>
        public bool HasAsset(string assetname)
        {
            // Empty names report the asset as not loaded.
            if (string.IsNullOrEmpty(assetname)) {
                return false;
            }
            bool contain = false;

            contain = DLCMan.HasAsset(assetname);

            return contain;
        }

        /// <summary>
        /// 获取资源加载策略的调试信息
        /// </summary>
        /// <returns></returns>
        public string GetDebugLoadLevelInfo()
        {
            // Builds the text from the system memory in MB and the loading level, and only SLOW
            // gets the low-end message. For example, 4096 MB at COMMONLY gives "内存：4096 MB"
            // followed by the high-end message.
            string strinfo = "内存：" + SystemInfo.systemMemorySize.ToString() + " MB";
            if (LoadingLevel == RESOURCE_LOADING_LEVEL.SLOW) {
                strinfo += " 用的是低配机的加载配置！";
            }
            else {
                strinfo += " 用的是高配机的加载配置！";
            }

            return strinfo;
        }
    }
        #endregion
}
