/*
 * Exercises the engine's resource manager in its Resources and bundle load modes. Each test gets a
 * scratch folder with two text assets under Assets/Resources/Config. The constructor points the
 * engine at that folder, hooks the error log, switches to Resources mode and initializes
 * BelraVexRoot; Dispose undoes those steps and deletes the folder. The tests cover reference
 * counting and clean-up by stay type, a missing or empty name, a load from a bundle listed in a
 * saved bundle info map, and the merging of queued requests for one bundle, which is reached
 * through private methods by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using BelraVex;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The engine side's resource manager (BelraVexRoot.ResMgr) in the Resources mode, over files
    /// under a scratch Assets folder.
    /// </summary>
    [Collection("Engine")]
    public class EngineSideTests : IDisposable
    {
        readonly string mRoot;
        /// <summary>
        /// Filled by OnLog while the test runs; the tests assert on its contents.
        /// </summary>
        readonly List<string> mErrors = new List<string>();

        public EngineSideTests()
        {
            // A GUID folder name keeps each test's files apart, since xUnit makes a new instance
            // for every test.
            mRoot = Path.Combine(Path.GetTempPath(), "EngineSideTests", Guid.NewGuid().ToString("N"));
            string resources = Path.Combine(mRoot, "Assets", "Resources", "Config");
            Directory.CreateDirectory(resources);
            File.WriteAllText(Path.Combine(resources, "engine_a.txt"), "a");
            File.WriteAllText(Path.Combine(resources, "engine_b.txt"), "b");
            // Persistent data lies under the scratch root, so the recursive delete in Dispose
            // removes it too.
            EngineLoop.Initialize(Path.Combine(mRoot, "Assets"), Path.Combine(mRoot, "persistent"));
            Application.logMessageReceived += OnLog;
            UEPlatform.Platform.CurResLoadType = RES_LOAD_TYPE.RESLOAD_FROM_RESOURCES;
            // Init comes after the load mode is set; the bundle test likewise sets its mode before
            // it initializes again.
            BelraVexRoot.Init();
        }

        public void Dispose()
        {
            BelraVexRoot.Release();
            Application.logMessageReceived -= OnLog;
            UEPlatform.Platform.CurResLoadType = RES_LOAD_TYPE.RESLOAD_FROM_BUNDLE;
            Directory.Delete(mRoot, true);
        }

        void OnLog(string condition, string stackTrace, LogType type)
        {
            // Only errors are collected; warnings and plain messages are ignored.
            if (type == LogType.Error)
            {
                mErrors.Add(condition);
            }
        }

        [Fact]
        public void AssetByNameIsLoadedCachedAndReleasedAsItsStayTypeSays()
        {
            UEResourceMan res = BelraVexRoot.ResMgr;
            // An asset name uses '&' where the path has a separator and leaves out the extension,
            // so this is Resources/Config/engine_a.txt.
            TextAsset first = res.GetAsset("Config&engine_a") as TextAsset;
            Assert.NotNull(first);
            Assert.Equal("a", first.text);

            object again = null;
            // The callback form hands back the same cached object and adds a second reference to
            // engine_a.
            Assert.True(res.GetAsset("Config&engine_a", (name, obj) => again = obj, LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE));
            Assert.Same(first, again);
            Assert.True(res.GetAsset("Config&engine_b", (name, obj) => { }, LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.GAME_LIFE));

            // Still referenced once: a forced clean-up keeps it.
            res.ReleaseAsset("Config&engine_a");
            // engine_a was fetched twice, so one release leaves one reference and even a forced
            // clean-up keeps it.
            BelraVexRoot.Root.CleaningUpMemory(true);
            Assert.True(res.DLCMan.AssetMan.HasAssetLoaded("Config&engine_a"));

            // No reference left: USE_LIFE goes, GAME_LIFE stays.
            res.ReleaseAsset("Config&engine_a");
            res.ReleaseAsset("Config&engine_b");
            // Both assets now have no references left; the clean-up unloads only the USE_LIFE one.
            BelraVexRoot.Root.CleaningUpMemory(true);
            Assert.False(res.DLCMan.AssetMan.HasAssetLoaded("Config&engine_a"));
            Assert.True(res.DLCMan.AssetMan.HasAssetLoaded("Config&engine_b"));
            Assert.Empty(mErrors);
        }

        [Fact]
        public void MissingAssetCallsBackWithNullAndLogsItsName()
        {
            UEResourceMan res = BelraVexRoot.ResMgr;
            string gotName = null;
            object gotObj = "not called";
            // A missing asset still calls back, with its name and a null object, and GetAsset
            // returns false.
            bool loaded = res.GetAsset("Config&no_such_asset", (name, obj) => { gotName = name; gotObj = obj; }, LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE);

            Assert.False(loaded);
            Assert.Equal("Config&no_such_asset", gotName);
            Assert.Null(gotObj);
            Assert.Null(res.GetAsset("Config&no_such_asset"));
            Assert.Contains(mErrors, e => e.Contains("cant find asset of name: Config&no_such_asset"));
            // The failed load leaves no entry in the cache.
            Assert.False(res.DLCMan.AssetMan.HasAssetLoaded("Config&no_such_asset"));
        }

        [Fact]
        public void BundleModeLoadsAnAssetFromItsBundleUnderUpdate()
        {
            // The Resources-mode root is released before the mode changes; Init then starts again
            // in bundle mode.
            BelraVexRoot.Release();
            UEPlatform.Platform.CurResLoadType = RES_LOAD_TYPE.RESLOAD_FROM_BUNDLE;
            // A bundle is a file with its assets in the folder of the same name beside it.
            string dir = BelraVexFileUtil.BUNDLE_DIRECTORY;
            Directory.CreateDirectory(Path.Combine(dir, "enginetest"));
            File.WriteAllText(Path.Combine(dir, "enginetest.bundle"), string.Empty);
            File.WriteAllText(Path.Combine(dir, "enginetest", "engine_c.txt"), "c");
            File.WriteAllText(Path.Combine(dir, "enginetest", "engine_d.txt"), "d");
            UEBundleInfoMap map = new UEBundleInfoMap();
            // Keys are full paths under Assets, with '&' separators and the file extension, each
            // mapped to the bundle file.
            map.RegisterBundleName("Assets&Resources&Config&engine_c.txt", "enginetest.bundle");
            map.RegisterBundleName("Assets&Resources&Config&engine_d.txt", "enginetest.bundle");
            // Saved under the bundle directory with BUNDLE_INFO_NAME, where InitResourceMan reads
            // the map.
            Assert.True(map.SaveToPath(dir + UEBundleInfoMap.BUNDLE_INFO_NAME, UEResourceDef.BUNDLE_VERSION));

            BelraVexRoot.Init();
            Assert.True(BelraVexRoot.ResMgr.InitResourceMan());
            TextAsset c = BelraVexRoot.ResMgr.GetAsset("Config&engine_c") as TextAsset;
            Assert.NotNull(c);
            Assert.Equal("c", c.text);
            // The short asset name resolves to the bundle its full path was registered under.
            Assert.Equal("enginetest.bundle", BelraVexRoot.ResMgr.GetBundleName("Config&engine_c"));

            // A receiver that releases its reference inside the callback leaves none behind.
            object d = null;
            Assert.True(BelraVexRoot.ResMgr.GetAsset("Config&engine_d", (name, obj) => { d = obj; BelraVexRoot.ResMgr.ReleaseAsset(name); }, LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC.SYNC));
            Assert.Equal("d", ((TextAsset)d).text);
            BelraVexRoot.Root.CleaningUpMemory(true);
            // In bundle mode loaded assets are tracked by CompressedAssetMan, so that is where the
            // absence is checked.
            Assert.False(BelraVexRoot.ResMgr.DLCMan.CompressedAssetMan.HasAssetLoaded("Config&engine_d"));

            BelraVexRoot.Release();
            Directory.Delete(dir, true);
        }

        [Fact]
        public void EveryRequestForAWaitingBundleIsCalledBack()
        {
            // Three requests for one waiting name, the second of higher priority: the loader
            // takes that priority and calls every requester back, in request order.
            LOADPRIORITY[] priorities = { LOADPRIORITY.NORMAL, LOADPRIORITY.HIGH, LOADPRIORITY.NORMAL };
            List<LOADPRIORITY> called = new List<LOADPRIORITY>();
            UEBundleLoadingMan bundles = new UEBundleLoadingMan();
            UEDownLoadingMan downloads = new UEDownLoadingMan();
            foreach (LOADPRIORITY p in priorities)
            {
                // AddLoader is private, so Call reaches it by reflection; both managers get the
                // same three requests.
                Call(bundles, "AddLoader", new UEBundleLoadParam { Name = "waiting.bundle", Priority = p, CallAction = (n, l) => called.Add(p) });
                Call(downloads, "AddLoader", new UELoadParam { Name = "waiting.bundle", Priority = p, CallAction = (n, l) => called.Add(p) });
            }
            // GetWaiting returns the single waiting entry into which all three requests for the
            // name were merged.
            UEBundleLoading bundle = (UEBundleLoading)Call(bundles, "GetWaiting", "waiting.bundle");
            Assert.Equal(LOADPRIORITY.HIGH, bundle.Param.Priority);
            // One callback run on the merged entry must reach all three requesters.
            bundle.Param.CallBack(bundle);
            Assert.Equal(priorities, called);
            UEDownLoading download = (UEDownLoading)Call(downloads, "GetWaiting", "waiting.bundle");
            Assert.Equal(LOADPRIORITY.HIGH, download.Param.Priority);
            // Cleared so the download manager's callbacks are checked on their own.
            called.Clear();
            download.Param.CallBack(download);
            Assert.Equal(priorities, called);
        }

        static object Call(object target, string method, object arg)
        {
            // Finds a non-public instance method by name and invokes it with one argument,
            // returning its result.
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new[] { arg });
        }

        [Fact]
        public void EmptyNameIsRefusedWithoutCallingBack()
        {
            bool called = false;
            // Unlike a missing name, an empty name is refused before any callback runs.
            Assert.False(BelraVexRoot.ResMgr.GetAsset(string.Empty, (name, obj) => called = true, LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE));
            Assert.False(called);
        }
    }
}
