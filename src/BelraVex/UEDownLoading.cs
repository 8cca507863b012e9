/*
 * Downloads one file through Unity's WWW, can write its bytes to the persistent data path, and
 * reports the result to every callback gathered in its UELoadParam. The param is a struct that
 * carries the name, priority, save flag and a combined delegate. Calling its CallBack runs the
 * delegates once, marks the loader Delete and clears them. UEDownLoading drives the request frame
 * by frame through BeginLoad and Update, and the manager removes a loader once it is marked Delete
 * or Dead.
 */
using UnityEngine;
using System;

namespace BelraVex
{
    public struct UELoadParam
    {
        public string          Name;           //读的文件名
        public LOADPRIORITY    Priority;       //加载优先级
        public bool            SaveBundle;     //是否保存到磁盘
        public Action<string, UEDownLoading> CallAction;
        public bool FromStreamingAssets;

        //加载时间
        public float LoadTime;

        //把委托累加起来，之后一次释放全部
        public void AddCallBack(Action<string, UEDownLoading> callback)
        {
            if (callback == null)
                return;
            CallAction += callback;             //add
        }

        public void CallBack(UEDownLoading loading)
        {
            if (UEPlatform.Platform.ShowLoadDebugLog)
            {
                LoadTimeLog();
            }

            if (Priority == LOADPRIORITY.HIGHEST)
            {
                UELogMan.LogMsg("load www callback " + Name + " use time: " + LoadTime + " acton: " + CallAction);
            }

            // The loader is marked Delete only when some callback is present. CallAction is then
            // cleared, so a second CallBack on the same stored param invokes nothing.
            if (CallAction != null)
            {
                CallAction(Name, loading);
                loading.State = LoadState.Delete;
                CallAction = null;
            }
        }

        //解决强行结束loader后，引用仍然存在问题
        public void ReleaseReferenceLoading()
        {
            CallAction = null;
        }

        public void LoadTimeLog()
        {
            UELogMan.LogMsg("load www " + Name + " use time: " + LoadTime);
        }
    }

    //提供下载列表和下载状态
    public class UEDownLoading
    {
        internal static int MaxLoadTime = 15;

        /// <summary>
        /// This is held as a field and called as mParam.CallBack, so the struct's changes (cleared
        /// delegates, LoadTime) land on this stored value; the Param getter hands out a copy.
        /// </summary>
        private UELoadParam mParam;
        private float mBeginLoadTime = 0;
        private UnityEngine.WWW mLoad = null;

        public UEDownLoading(UELoadParam param)
        {
            mParam = param;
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

        public UnityEngine.WWW WWWLoad { get { return mLoad; } }

        public UELoadParam Param
        {
            get { return mParam; }
            set { mParam = value; }
        }

        public bool IsDone 
        { 
            get { return State == LoadState.Done; }
        }

        //普通模式一次下载, 简单显示用进度，真正的进度要知道文件大小
        public float Progress
        {
            get { return GetProgerss(); }
        }

        public bool IsValid()
        {
            // A loader is valid when the request exists and reported no error text.
            return mLoad != null && string.IsNullOrEmpty(mLoad.error);
        }

        public bool CanDestroy()
        {
            return State == LoadState.Delete || State == LoadState.Dead;
        }

        public bool IsLoading(string name)
        {
            return mParam.Name == name;
        }

        bool IsFinished()
        {
            if (State != LoadState.Done) return false;
            return true;
        }

        float GetProgerss()
        {
            return mLoad.progress;
        }

        public bool BeginLoad()
        {
            if (string.IsNullOrEmpty(mParam.Name))
            {
                UELogMan.LogMsg("load www BeginLoad " + mParam.Name + " name is null ");
                mParam.CallBack(this);
                State = LoadState.Delete;
                return false;
            }

            if (mParam.Priority == LOADPRIORITY.HIGHEST)
            {
                UELogMan.LogMsg("load www BeginLoad " + mParam.Name + " use time: " + LoadTime);
            }
            LoadTime = Time.realtimeSinceStartup;
            mLoad = UEWWWUtil.CreateWWW(mParam.Name, mParam.FromStreamingAssets);
            mBeginLoadTime = 0;
            State = LoadState.Loading;
            return true;
        }

        bool SaveAssetBundle()
        {
            if (!mParam.SaveBundle)
            {
                return true;
            }

            // Missing bytes mark the loader Delete without any callback, so the manager removes it
            // and Release drops the delegates.
            byte[] bytes = mLoad.bytes;
            if (bytes == null) 
            {
                State = LoadState.Delete;
                return false;
            } 
            string filename = System.IO.Path.GetFileName(mParam.Name);
            // Only the file name part is kept, so downloads from different folders that share a
            // name write to the same file.
            string outfile = BelraVexRoot.PersistentDataPath + "//" + filename;
            // FileInfo.Create creates the file, or truncates it if it already exists.
            System.IO.Stream fs = new System.IO.FileInfo(outfile).Create();
            fs.Write(bytes, 0, bytes.Length);
            fs.Close();
            fs.Dispose();

            UELogMan.LogMsg("save bundle: " + filename);

            return true;
        }

        public void Update()
        {
            if (mLoad == null || State == LoadState.Done) return;

            if (mLoad.isDone)
            {
                // The real time elapsed since BeginLoad is stored on the param, which CallBack
                // logs.
                mParam.LoadTime = Time.realtimeSinceStartup - LoadTime;
                State = LoadState.Done;
                if (!mParam.SaveBundle)
                {
                    mParam.CallBack(this);
                }
                else
                {
                    // With SaveBundle set, callers are called only after the file has been
                    // written.
                    if (SaveAssetBundle())
                        mParam.CallBack(this);
                }
                return;
            }

            mBeginLoadTime += Time.deltaTime;
            // Example: at 30 frames per second the 15-second limit is reached after about 450
            // frames, and the callbacks then run with a loader whose request has not finished.
            if(mBeginLoadTime >= MaxLoadTime)
            {
                mParam.CallBack(this);
                State = LoadState.Dead;
                UELogMan.LogError("dead link: " + mParam.Name);
            }
        }


        //协成资源释放用，置空引用，等GC回收
        public void Release()
        {
            if (mLoad != null)
            {
                // Dispose ends the WWW request and frees its resources.
                mLoad.Dispose();
                mLoad = null;
            }
            State = LoadState.None;

            mParam.ReleaseReferenceLoading();
        }
    }
}
