/*
 * Describes one asset bundle: its manifest entry, the loaded Unity AssetBundle, the assets handed
 * out from it and the callbacks waiting on them. Load or LoadText read the manifest entry and Save
 * or SaveText write it; Load also builds a list of full in-bundle names that pairs by index with
 * the short names in SetFile. A quote state becomes QUOTE while any asset reference is held, and
 * FREE, with FreeTime stamped, when the last one is released. CanUnLoad then waits MaxStayTime
 * seconds, and UnloadBundle acts only when the state is FREE.
 */
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;


namespace BelraVex
{
    public class UEBundle
    {
        const string PNGEND = "_Png";

        /// <summary>
        /// New bundles start as NO_DEPENDENT_PACKAGE with a 180-second stay after release; Load or
        /// LoadText overwrite the state when the manifest version carries it.
        /// </summary>
        public UEBundle(string bundlename)
        {
            BundleName = bundlename;
            LstCallBack = new List<AssetCallBack>();
            BundleState = BUNDLE_STATE.NO_DEPENDENT_PACKAGE;
            MaxStayTime = 180.0f;
        }

        /// <summary>
        /// Short asset names used as lookup keys. AddFile keeps them unique, and after Load entry i
        /// here and entry i in mAssetNameSet describe the same asset.
        /// </summary>
        List<string> mSetFile = new List<string>();

        /// <summary>
        /// Full in-bundle asset names, filled only by Load. LoadAsset and LoadAssetAsync read this
        /// list at the index found in mSetFile.
        /// </summary>
        List<string> mAssetNameSet = new List<string>();

        /// <summary>
        /// The attached Unity bundle; null means not loaded, which is what IsLoaded reports.
        /// </summary>
        AssetBundle mPreLoad;

        /// <summary>
        /// Maps an asset name to the hash codes of its holders. A key is removed when its list
        /// empties, so Count is the number of distinct assets in use.
        /// </summary>
        Dictionary<string, List<int>> mAssetReference = new Dictionary<string, List<int>>();
        /// <summary>
        /// Gates unloading: CanUnLoad and UnloadBundle act only when this is FREE.
        /// </summary>
        BUNDLE_QUOTE_STATE mQuoteState;

        public string BundleName
        {
            get;
            set;
        }

        public int Size
        {
            get;
            set;
        }

        public string MD5
        {
            get;
            set;
        }

        public List<string> SetFile
        {
            get { return mSetFile; }
        }

        public AssetBundle Bundle
        {
            get { return mPreLoad; }
            set { mPreLoad = value; }
        }

        public UNBUNDLE_PRIORITY Priority
        {
            get;
            set;
        }

        public AssetBundleRequest Request
        {
            get;
            set;
        }

        public float FreeTime
        {
            get;
            set;
        }

        public ASSET_STAY_TYPE StayType
        {
            get;
            set;
        }

        public BUNDLE_STATE BundleState
        {
            get;
            set;
        }

        public float MaxStayTime
        {
            get;
            set;
        }

        // package level
        public bool IsLoaded
        {
            get { return mPreLoad != null; }
        }

        public List<AssetCallBack> LstCallBack
        {
            get;
            set;
        }

        // package level
        internal int GetReferenceCount()
        {
            // Counts distinct referenced asset names, not holders: two hash codes on one asset
            // count as 1.
            return mAssetReference.Count;
        }

        // package level
        public bool NeedLoadInInit(RESOURCE_LOADING_LEVEL level)
        {
            // Dependent packages and packages marked not to unload always load during init,
            // whatever the loading level.
            if (BundleState == BUNDLE_STATE.NOT_UNLOAD_NO_DEPENDENT_PACKAGE ||
                BundleState == BUNDLE_STATE.NOT_UNLOAD_DEPENDENT_PACKAGE ||
                BundleState == BUNDLE_STATE.DEPENDENT_PACKAGE ||
                BundleState == BUNDLE_STATE.NOT_UNLOAD_AND_LOADASSET_DEPENDENT_PACKAGE)
            {
                return true;
            }

            // At or above UN_BUNDLE_LIFE_ASSET_LOAD only game-life and scene-life bundles load.
            // Below it, any stay type declared after SLEF_LIFE loads, so this depends on the
            // enum's declared order.
            if (level >= RESOURCE_LOADING_LEVEL.UN_BUNDLE_LIFE_ASSET_LOAD)
            {
                return StayType == ASSET_STAY_TYPE.GAME_LIFE || StayType == ASSET_STAY_TYPE.SCENE_LIEF;
            }

            return StayType > ASSET_STAY_TYPE.SLEF_LIFE;
        }

        // package level
        public string GetBundlePathName()
        {
            // Path of the bundle file under the persistent data directory, used by LoadScene and
            // PreLoadBundle; LoadAsset builds its path through UEWWWUtil instead.
            return BelraVexRoot.PersistentDataPath + "/" + BundleName;
        }

        internal string GetUIAtlasPathNameByLanguage()
        {
            // Example: bundle "ui&atlas&main.bundle" gives "ui&atlas&main"; its last segment
            // "main" is then appended, making "ui&atlas&main&main".
            string atlaspath = BundleName.Replace(".bundle", string.Empty);

            int lastindex = atlaspath.LastIndexOf("&");
            // Without an '&' there is no segment to repeat, and the empty result makes
            // ProcessUIAtlasByLanguage load nothing for this bundle.
            if (lastindex == -1)
            {
                return string.Empty;
            }

            try
            {
                string modex = atlaspath.Substring(lastindex + 1);
                atlaspath = atlaspath + "&" + modex;

                // The localized path is returned only if the bundle lists it among its full names;
                // otherwise, or if the lookup throws, the unlocalized doubled path is returned.
                string name = UELanguage.Get().GetLocalizeFilePath(atlaspath);
                if (mAssetNameSet.Contains(name))
                {
                    return name;
                }
            }
            catch (Exception e)
            {
                UELogMan.LogException(e);
            }

            return atlaspath;
        }

        // package level
        internal void AddFile(string file)
        {
            // Duplicates are ignored so each short name appears once.
            if (mSetFile.Contains(file))
            {
                return;
            }

            mSetFile.Add(file);
        }

        // package level
        internal bool HasAsset(string assetname)
        {
            // Matches the short names in SetFile, not the full in-bundle names.
            return mSetFile.Contains(assetname);
        }

        // package level
        internal bool IsDependentPackage()
        {
            // NOT_UNLOAD_NO_DEPENDENT_PACKAGE is keep-loaded but not dependent, so it is the one
            // not-unload state left out here.
            return BundleState == BUNDLE_STATE.NOT_UNLOAD_DEPENDENT_PACKAGE ||
                BundleState == BUNDLE_STATE.DEPENDENT_PACKAGE ||
                BundleState == BUNDLE_STATE.NOT_UNLOAD_AND_LOADASSET_DEPENDENT_PACKAGE;
        }

        // package level
        internal bool IsNotUnLoadPackage()
        {
            // Bundles in these states are refused by CanUnLoad and skipped by the pretreatment's
            // Release.
            return BundleState == BUNDLE_STATE.NOT_UNLOAD_DEPENDENT_PACKAGE ||
                BundleState == BUNDLE_STATE.NOT_UNLOAD_NO_DEPENDENT_PACKAGE ||
                BundleState == BUNDLE_STATE.NOT_UNLOAD_AND_LOADASSET_DEPENDENT_PACKAGE;
        }

        // package level
        internal bool CanUnLoad()
        {
            // Three checks in order: no references held (FREE), not a keep-loaded package, and
            // MaxStayTime elapsed since FreeTime. Example: freed at 100 s with the default 180, it
            // becomes unloadable at 280 s.
            if (mQuoteState != BUNDLE_QUOTE_STATE.FREE)
            {
                return false;
            }

            if (IsNotUnLoadPackage())
            {
                return false;
            }

            return Time.realtimeSinceStartup - FreeTime >= MaxStayTime;
        }

        /// <summary>
        /// Attaches the bundle without touching the quote state, unlike SetAssetBundle.
        /// </summary>
        internal void SetEffectDependentBundle(AssetBundle bundle)
        {
            this.mPreLoad = bundle;
        }

        // package level
        internal bool SetAssetBundle(AssetBundle bundle)
        {
            // A null bundle sets the state to FREE but leaves any bundle attached earlier in place
            // and does not stamp FreeTime.
            if (null == bundle)
            {
                mQuoteState = BUNDLE_QUOTE_STATE.FREE;

                UELogMan.LogError("SetAssetBundle assetbundle is null may be bundle not matching c#: " + BundleName);

                return false;
            }

            mPreLoad = bundle;
            // Only NONE advances to LOADED, so a bundle that is already QUOTE or FREE keeps its
            // state when reattached.
            if (mQuoteState == BUNDLE_QUOTE_STATE.NONE)
            {
                mQuoteState = BUNDLE_QUOTE_STATE.LOADED;
            }

            return true;
        }

        // package level
        internal void AddAssetReference(string assetname, int hashcode)
        {
            // The same hash code can be added twice for one asset, and each add then needs its own
            // release, since release removes one occurrence.
            if (!mAssetReference.ContainsKey(assetname))
            {
				List<int> reference = new List<int>();
                reference.Add(hashcode);
                mAssetReference.Add(assetname, reference);
            }
            else
            {
                mAssetReference[assetname].Add(hashcode);
            }

            // Count is at least 1 here, so every add sets QUOTE, even from FREE, which stops a
            // pending unload.
            if (mAssetReference.Count > 0)
            {
                mQuoteState = BUNDLE_QUOTE_STATE.QUOTE;
            }
        }

        // package level
        internal void ReleaseAssetReference(string assetname, int hashcode)
        {
            List<int> reference = null;
            if (mAssetReference.TryGetValue(assetname, out reference))
            {
                // Removes a single occurrence; an unknown name or hash code changes nothing except
                // through the check below.
                if (reference.Contains(hashcode))
                {
                    reference.Remove(hashcode);
                }

                if (reference.Count == 0)
                {
                    mAssetReference.Remove(assetname);
                }
            }

            // Only the change from QUOTE to FREE stamps FreeTime, which starts the MaxStayTime
            // countdown in CanUnLoad.
            if (mAssetReference.Count == 0 && mQuoteState == BUNDLE_QUOTE_STATE.QUOTE)
            {
                mQuoteState = BUNDLE_QUOTE_STATE.FREE;
                FreeTime = Time.realtimeSinceStartup;
            }
        }

        internal bool CheckBundle()
        {
            // Reports whether the bundle file exists locally; FileInfo.Exists returns false for a
            // missing file rather than throwing.
            string localpath = BelraVexRoot.PersistentDataPath + "//" + BundleName;
            FileInfo info = new FileInfo(localpath);
            if (info.Exists)
            {
                return true;
            }

            return false;
        }
        

        // package level
        internal void AddAssetCallBack(string assetname, Action<string, object> callabck, Action scenecallback = null,
            LOADPRIORITY prority = LOADPRIORITY.NORMAL, ASSET_STAY_TYPE staytype = ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC async = LOAD_ASYNC.ASYNC)
        {
            // At most one AssetCallBack is created per asset name, so a later request for the same
            // asset overwrites priority, stay type and async mode with its own values.
            AssetCallBack cb = GetAssetCallBack(assetname);
            if (cb == null)
            {
                cb = new AssetCallBack();
                cb.AssetName = assetname;
                this.LstCallBack.Add(cb);
            }

            cb.Priority = prority;
            // Removing before adding keeps a delegate subscribed only once when the same request
            // repeats.
            cb.Callback -= callabck;
            cb.Callback += callabck;
            cb.StayType = staytype;
            cb.AsyncType = async;


            if (scenecallback != null)
            {
                cb.SceneCallBack -= scenecallback;
                cb.SceneCallBack += scenecallback;
            }
        }

        // package level
        internal void ReleaseAssetCallBack(string assetname, Action<string, object> callabck)
        {
            // Every entry with the name is visited; entries stay in the list after their callback
            // is released.
            int count = this.LstCallBack.Count;
            for (int i = 0; i < count; i++)
            {
                if (this.LstCallBack[i].AssetName == assetname)
                {
                    this.LstCallBack[i].ReleaseCallBack(callabck);
                }
            }
        }

        // package level
        internal AssetCallBack GetAssetCallBack(string assetname)
        {
            // Linear scan that returns the first entry with a matching name, or null.
            int count = this.LstCallBack.Count;
            for (int i = 0; i < count; i++)
            {
                if (this.LstCallBack[i].AssetName == assetname)
                {
                    return this.LstCallBack[i];
                }
            }

            return null;
        }

        // package level
        internal AssetBundleRequest LoadAssetAsync(string assetname)
        {
            // Unlike LoadAsset, this does not open the bundle file on demand, so the bundle must
            // already be attached.
            if (null == mPreLoad)
            {
                UELogMan.LogError("assetbundle is null: " + BundleName);
                return null;
            }

            // this will lead to bundle loading so big tips so we set it always lowest
            Application.backgroundLoadingPriority = ThreadPriority.Low;
            // The short name is found in mSetFile, and the same index picks the full name from
            // mAssetNameSet; an unknown name returns null.
            int index = mSetFile.IndexOf(assetname);
            if (index == -1)
            {
                return null;
            }

            string realassetname = mAssetNameSet[index];
            // The request is also kept in Request so it can be polled later; Release clears it.
            this.Request = mPreLoad.LoadAssetAsync(realassetname, typeof(UnityEngine.Object));
            return this.Request;
        }

        // package level
        internal UnityEngine.Object LoadAsset(string assetname)
        {
            UnityEngine.Object obj = null;
            if (null == mPreLoad)
            {
                // Opening the file here sets FREE and stamps FreeTime, so with no references held
                // the bundle becomes unloadable after MaxStayTime.
                mPreLoad = AssetBundle.LoadFromFile(UEWWWUtil.GetBundleFilePathForLoadFromFile(BundleName));
                mQuoteState = BUNDLE_QUOTE_STATE.FREE;
                FreeTime = Time.realtimeSinceStartup;
            }

            if (null != mPreLoad)
            {
                int index = mSetFile.IndexOf(assetname);
                if (index == -1)
                {
                    return null;
                }

                string realassetname = mAssetNameSet[index];
                // Returns null when Unity finds no asset of that name.
                obj = mPreLoad.LoadAsset(realassetname, typeof(UnityEngine.Object));
            }
            else
            {
                UELogMan.LogError("assetbundle is null: " + BundleName);
            }

            return obj;
        }

        // package level
        internal UnityEngine.Object[] LoadAllAssets()
        {
            // Returns null rather than an empty array when no bundle is attached.
            if (null == mPreLoad)
            {
                return null;
            }

            return mPreLoad.LoadAllAssets();
        }

        // package level
        internal AssetBundle LoadScene(string scenename)
        {
            // The scene name is not used; the whole bundle file is opened and attached, and the
            // quote state is left as it was.
            mPreLoad = AssetBundle.LoadFromFile(GetBundlePathName());
            return mPreLoad;
        }

        // package level
        internal void PreLoadBundle()
        {
            mPreLoad =  AssetBundle.LoadFromFile(GetBundlePathName());
        }

        // package level
        internal bool UnloadBundle(bool allasset = false)
        {
            // A missing bundle counts as already unloaded and returns true; otherwise it unloads
            // only in the FREE state, and false means the state was anything else.
            if (null == mPreLoad)
            {
                UELogMan.LogError(" unload bundle error no bundle exist: " + BundleName);
                return true;
            }

            if (mQuoteState == BUNDLE_QUOTE_STATE.FREE)
            {
                // Resetting to NONE lets a later SetAssetBundle move the bundle to LOADED again.
                mQuoteState = BUNDLE_QUOTE_STATE.NONE;
                mPreLoad.Unload(allasset);
                mPreLoad = null;
                return true;
            }

            return false;
        }

        // package level
        internal void Release(bool all = true)
        {
            // Drops references, callbacks and the pending request and resets the quote state
            // without checking it. With all true, Unity also destroys objects already loaded from
            // the bundle; UEBundlePretreatment passes false.
            mAssetReference.Clear();
            this.LstCallBack.Clear();
            this.Request = null;
            mQuoteState = BUNDLE_QUOTE_STATE.NONE;
            if (null != mPreLoad)
            {
                mPreLoad.Unload(all);
                mPreLoad = null;
            }
        }

        /// <summary>
        /// Maps each short asset name to this bundle; a name another bundle already owns keeps its
        /// first owner and is logged.
        /// </summary>
        public void AddAssetDic(Dictionary<string, UEBundle> dic)
        {
            var it = SetFile.GetEnumerator();
            while (it.MoveNext())
            {
                if (!dic.ContainsKey(it.Current))
                {
                    dic.Add(it.Current, this);
                }
                else
                {
                    UELogMan.LogError("bundle add asset dic error: is in dic of " + it.Current + " bundlename:" + BundleName);
                }
            }
        }

        // build level
        public bool LoadText(UETextFile fs, uint version)
        {
            // Line format: name, size, MD5, then priority if version > 3, stay type if > 4, state
            // if > 5, then a count and that many short names. Enum lines are parsed by member
            // name, as SaveText writes them, and a malformed line throws out of this method.
            if (fs == null)
            {
                return false;
            }

            SetFile.Clear();

            BundleName = fs.Reader.ReadLine();
            Size = int.Parse(fs.Reader.ReadLine());
            MD5 = fs.Reader.ReadLine();
            
            // we dont do this for keep old version compaltiable
            if (version > 3)
            {
                Priority = (UNBUNDLE_PRIORITY)Enum.Parse(typeof(UNBUNDLE_PRIORITY), fs.Reader.ReadLine());
            }

            if (version > 4)
            {
                StayType = (ASSET_STAY_TYPE)Enum.Parse(typeof(ASSET_STAY_TYPE), fs.Reader.ReadLine());
            }

            if (version > 5)
            {
                BundleState = (BUNDLE_STATE)Enum.Parse(typeof(BUNDLE_STATE), fs.Reader.ReadLine());
            }

            int num = int.Parse(fs.Reader.ReadLine());
            for (int index = 0; index < num; ++index)
            {
                SetFile.Add(fs.Reader.ReadLine());
            }

            return true;
        }


        // build level
        public bool SaveText(UETextFile fs)
        {
            if (fs == null)
            {
                return false;
            }

            // Always writes the newest layout with all three enum lines, so the output must be
            // read back with a version above 5.
            fs.Writer.WriteLine(BundleName);
            fs.Writer.WriteLine(Size);
            fs.Writer.WriteLine(MD5);
            fs.Writer.WriteLine(Priority);
            fs.Writer.WriteLine(StayType);
            fs.Writer.WriteLine(BundleState);

            int num = SetFile.Count;
            fs.Writer.WriteLine(num);
            var it = SetFile.GetEnumerator();
            while (it.MoveNext())
            {
                fs.Writer.WriteLine(it.Current);
            }

            return true;
        }

        /// <summary>
        /// Binary layout: name, size, MD5, priority if version &gt; 3, stay type always, state if
        /// version &gt; 5, then a count and that many names. A read error is caught, logged and
        /// reported as false, and the lists stay partly filled.
        /// </summary>
        public bool Load(UEBinaryFile fs, uint version)
        {
            if (fs == null)
            {
                return false;
            }

            SetFile.Clear();
            mAssetNameSet.Clear();

            try
            {
                BundleName = EditSLBinary.LoadString(fs);
                Size = fs.Reader.ReadInt32();
                MD5 = EditSLBinary.LoadString(fs);

                if (version > 3)
                {
                    Priority = (UNBUNDLE_PRIORITY)fs.Reader.ReadInt32();
                }

                StayType = (ASSET_STAY_TYPE)fs.Reader.ReadInt32();

                if (version > 5)
                {
                    BundleState = (BUNDLE_STATE)fs.Reader.ReadInt32();
                }

                int num = fs.Reader.ReadInt32();
                for (int index = 0; index < num; ++index)
                {
                    string file = EditSLBinary.LoadString(fs);
                    string compressfilename = string.Empty;
                    // Example: "Assets&Resources&ui&Icon.prefab" loses its prefix to give
                    // "ui&Icon.prefab", then its extension to give the short name "ui&Icon". A
                    // name with neither prefix gets an empty short name.
                    if (file.Contains("Assets&Resources&"))
                    {
                        compressfilename = file.Replace("Assets&Resources&", string.Empty);
                    }
                    else if (file.Contains("Assets&BundleResources&"))
                    {
                        compressfilename = file.Replace("Assets&BundleResources&", string.Empty);
                    }

                    compressfilename = Path.GetFileNameWithoutExtension(compressfilename);

                    // The full name is converted by BelraVexFileUtil.GetPathByName. For scenes,
                    // the short name goes through the same conversion and has its extension
                    // stripped a second time.
                    file = BelraVexFileUtil.GetPathByName(file);
                    if (file.EndsWith(".unity"))
                    {
                        compressfilename = BelraVexFileUtil.GetPathByName(compressfilename);
                        compressfilename = Path.GetFileNameWithoutExtension(compressfilename);
                    }

                    // Both lists grow together, which keeps their indexes paired for LoadAsset.
                    mAssetNameSet.Add(file);
                    this.SetFile.Add(compressfilename);
                }
            }
            catch (Exception e)
            {
                UELogMan.LogErrorInEitorPack("load bundle error: " + BundleName + " version: " + version);
                UELogMan.LogException(e);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes every field regardless of version, which matches Load for versions above 5; only
        /// the short names from SetFile are written, not the full names.
        /// </summary>
        public bool Save(UEBinaryFile fs)
        {
            if (fs == null)
            {
                return false;
            }

            EditSLBinary.SaveString(fs, BundleName);
            fs.Writer.Write(Size);
            EditSLBinary.SaveString(fs, MD5);
            fs.Writer.Write((int)Priority);

            fs.Writer.Write((int)StayType);
            fs.Writer.Write((int)BundleState);

            int num = SetFile.Count;
            fs.Writer.Write(num);
            var it = SetFile.GetEnumerator();
            while (it.MoveNext())
            {
                EditSLBinary.SaveString(fs, it.Current);
            }

            return true;
        }

        /// <summary>
        /// Compares name, priority, stay type, state, then the asset names in order, ignoring case
        /// for strings; Size and MD5 are not compared.
        /// </summary>
        public bool Equal(UEBundle bundle)
        {
            if (!BelraVexFileUtil.StringEqualsIgnoreCase(BundleName, bundle.BundleName))
            {
                return false;
            }

            if (Priority != bundle.Priority)
            {
                return false;
            }

            if (StayType != bundle.StayType)
            {
                return false;
            }

            if (BundleState != bundle.BundleState)
            {
                return false;
            }

            if (SetFile.Count != bundle.SetFile.Count)
            {
                return false;
            }

            var item = SetFile.GetEnumerator();
            var itembundle = bundle.SetFile.GetEnumerator();

            while (item.MoveNext() && itembundle.MoveNext())
            {
                if (!BelraVexFileUtil.StringEqualsIgnoreCase(item.Current, itembundle.Current))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Ascending by FreeTime, so the bundle freed earliest sorts first; a null on either side
        /// compares as equal.
        /// </summary>
        public static int SortByTime(UEBundle leftbundle, UEBundle rightbundle)
        {
            if (leftbundle == null || rightbundle == null)
            {
                return 0;
            }

            if (leftbundle.FreeTime < rightbundle.FreeTime)
            {
                return -1;
            }
            else if (leftbundle.FreeTime == rightbundle.FreeTime)
            {
                return 0;
            }

            return 1;
        }
    }
}
