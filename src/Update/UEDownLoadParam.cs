/*
 * Describes a download job (UEDownLoadParam) and runs it (UEHttpDownLoadMan). Every path downloads
 * to one temp file in the work directory, optionally compares its MD5, then replaces the target by
 * deleting it and moving the temp file over. DownLoadSynchronous blocks the caller in a retry
 * loop. DownLoadAsynchronous stores the param and starts a worker thread, and Tick, polled by the
 * caller, fires ResultCallBack once the state is SUCCED or ERROR and then releases the param. A
 * separate path retries through the platform's DownloadAsyn callback, counting attempts in
 * TryCount. All paths of one instance share mTmpDownloadFile and mParam.
 */
using System;
using System.IO;
using System.Threading;
using HttpProc;
using BelraVex;

namespace Update
{
    public class UEDownLoadParam
    {
        public UEDownLoadParam()
        {
            // By default no MD5 check is done and retries are unlimited.
            MD5 = null;
            MaxTry = -1;
        }

        public string URL { get; set; }
        public string FilePathName { get; set; }
        public int MaxTry { get; set; }	// 负数为无限次下载
        /// <summary>
        /// Compared as an exact string with UESysUtil.GetMD5Str output, so the case and format must
        /// match that output.
        /// </summary>
        public string MD5 { get; set; }
        
        public Action<bool> ResultCallBack { get; set; }
        public DownloadCallBack DownLoadCallBack { get; set; }
        /// <summary>
        /// Written under mStateLocker by the worker thread and read by Tick on the caller's thread.
        /// </summary>
        public DOWN_LOAD_STATE LoadState { get; set; }
        /// <summary>
        /// Used only by the platform download path; the synchronous and thread loops keep their own
        /// local counters.
        /// </summary>
        public int TryCount { get; set; }

        /// <summary>
        /// TryCount is not cleared here.
        /// </summary>
        public void Release() {
            LoadState = DOWN_LOAD_STATE.NONE;
            URL = string.Empty;
            FilePathName = string.Empty;
            MaxTry = -1;
            MD5 = null;
            ResultCallBack = null;
            DownLoadCallBack = null;
        }
        
        public void CallBack() {
            if (ResultCallBack == null)
                return;
            // SUCCED maps to true and every other state to false; clearing the callback makes it
            // fire at most once.
            ResultCallBack(LoadState == DOWN_LOAD_STATE.SUCCED ? true : false);
            ResultCallBack = null;
        }
    }

    public class UEHttpDownLoadMan {
        /// <summary>
        /// Milliseconds slept between failed attempts in the thread and platform paths; the
        /// synchronous loop retries without sleeping.
        /// </summary>
        private const int NEXT_TRY_SLEEP_CNT = 1000;

        private WebClient mWebClient;
        private string mWorkDirectory = "./";
        private object mStateLocker = new object();
        private string mTmpDownloadFile;
        private UEDownLoadParam mParam;
        private Thread mWebClientThread;

        public UEHttpDownLoadMan(string workdir) {
            mWorkDirectory = workdir;
            // Shared temp target for every download this instance makes; the real file is only
            // replaced after a complete, matching download.
            mTmpDownloadFile = workdir + "tmpdownload";
        }

        public void Release() {
            Reset();
            if (mWebClient != null) {
                mWebClient.Cancel();
                mWebClient = null;
            }
        }

        /// <summary>
        /// Drops the current param without invoking its callback.
        /// </summary>
        public void Reset() {
            if (mParam != null) {
                mParam.Release();
                mParam = null;
            }
        }

        /// <summary>
        /// Values are multiplied by 1024, so 64 becomes 65536; this has no effect before a
        /// WebClient has been created.
        /// </summary>
        public void SetSpeedLimit(int uploadmax, int downloadmax) {
            if(mWebClient != null){
                mWebClient.MaxDownloadSpeed = downloadmax * (1024);
                mWebClient.MaxUploadSpeed = uploadmax * (1024);
            }
        }

        /// <summary>
        /// With MaxTry 1, one failed attempt makes tryCount 1, the loop test 1 &lt; 1 fails, and
        /// false is returned; with a negative MaxTry it only returns once a download succeeds.
        /// </summary>
        public bool DownLoadSynchronous(UEDownLoadParam param) {

            bool downloaded = false;
            int tryCount = 0;
            string md5str = null;
            while (param.MaxTry < 0 || tryCount < param.MaxTry) {
                ++tryCount;
                if (downloaded)
                    continue;
                if (null == mWebClient)
                    mWebClient = new WebClient();
                if (!mWebClient.DownloadFile(param.URL, mTmpDownloadFile, null)) {
                    UELogMan.LogError("DownLoadSynchronous error cant load from url: " + param.URL, LoggerFile.LF_DEFAULT);
                    continue;
                }
                if (!string.IsNullOrEmpty(param.MD5)) {
                    md5str = null;
                    FileStream file = new FileStream(mTmpDownloadFile, FileMode.Open);
                    if (null != file) {
                        md5str = UESysUtil.GetMD5Str(file);
                        file.Close();
                        file = null;
                    }
                    // A mismatch discards this attempt and counts it as one try.
                    if (param.MD5 != md5str)
                        continue;
                }

                try {
                    FileInfo file = new FileInfo(param.FilePathName);
                    // The existing target is deleted first because File.Move fails when the
                    // destination exists.
                    if (file.Exists)
                    {
                        file.Attributes = FileAttributes.Normal;
                        file.Delete();
                    }
                    File.Move(mTmpDownloadFile, param.FilePathName);
                }
                catch (Exception) {
                    UELogMan.LogError("Cannot Move file from \"" + mTmpDownloadFile + "\" to\"" + param.FilePathName + "\"", LoggerFile.LF_DEFAULT);
                    continue;
                }

                downloaded = true;
                break;
            }

            return downloaded;
        }

        /// <summary>
        /// Any earlier param is discarded without its callback; the result comes only from
        /// StartWebClient.
        /// </summary>
        public bool DownLoadAsynchronous(UEDownLoadParam param) {
            Reset();
            mParam = param;
            bool result = true;
            result = StartWebClient();
            return result;
        }

        /// <summary>
        /// Polled by the owner; once the worker has set SUCCED or ERROR it fires the callback and
        /// frees the param, so later ticks return early.
        /// </summary>
        public void Tick() {
            if (null == mParam)
                return;
            if (DOWN_LOAD_STATE.NONE == mParam.LoadState)
                return;
            if (CanCallBack()) {
                mParam.CallBack();
                mParam.Release();
                mParam = null;
            }
        }

        private bool CanCallBack() {
            return mParam.LoadState == DOWN_LOAD_STATE.SUCCED || mParam.LoadState == DOWN_LOAD_STATE.ERROR;
        }
        
	    /// <summary>
	    /// Marks the param LOADING before the first platform attempt; if no attempt can start, it
	    /// ends in ERROR.
	    /// </summary>
	    private bool StartIOSDownLoad() {
            if (null == mParam)
            {
                UELogMan.LogError("StartWebClient null == mparam", LoggerFile.LF_DEFAULT);
                return false;
            }
            mParam.LoadState = DOWN_LOAD_STATE.LOADING;
           
            UELogMan.LogMsg("StartIOSDownLoad: " + mParam.URL, LoggerFile.LF_DEFAULT);
            if (!TryDownLoadForIOS()) {
                mParam.LoadState = DOWN_LOAD_STATE.ERROR;
                return false;
            }
            return true;
	    }


	    /// <summary>
	    /// Completion callback from the platform download. It is ignored unless the current param
	    /// is still LOADING. Every failure (download, MD5 mismatch, move) triggers another attempt,
	    /// and the state becomes ERROR only when TryDownLoadForIOS refuses.
	    /// </summary>
	    private void OnIOSDownLoaded(bool succed) {
	        if (null == mParam)
	        {
                UELogMan.LogError("OnIOSDownLoaded mParam is null: ", LoggerFile.LF_DEFAULT);
                return;
	        }

	        if (DOWN_LOAD_STATE.LOADING != mParam.LoadState)
	        {
	            UELogMan.LogError("OnIOSDownLoaded LoadState: " + mParam.LoadState + " maxtry: " + mParam.MaxTry, LoggerFile.LF_DEFAULT);
                return;
	        }

	        if (succed)
	        {
	            if (!string.IsNullOrEmpty(mParam.MD5))
	            {
	                string md5str = null;
	                FileStream file = new FileStream(mTmpDownloadFile, FileMode.Open);
	                if (null != file)
	                {
	                    md5str = UESysUtil.GetMD5Str(file);
	                    file.Close();
	                    file = null;
	                }

	                if (mParam.MD5 != md5str)
	                {
	                    UELogMan.LogError("OnIOSDownLoaded download file md5 is not match of path: " + mParam.URL + " md5: " + mParam.MD5, LoggerFile.LF_DEFAULT);
                        if (!TryDownLoadForIOS()) {
                            mParam.LoadState = DOWN_LOAD_STATE.ERROR;
                        }
                        return;
	                }
	            }
                
                try {
                    if (File.Exists(mParam.FilePathName))
                        File.Delete(mParam.FilePathName);
                    File.Move(mTmpDownloadFile, mParam.FilePathName);
                } catch (Exception) {
                    UELogMan.LogError("OnIOSDownLoaded Cannot Move file from \"" + mTmpDownloadFile + "\" to\"" + mParam.FilePathName + "\"", LoggerFile.LF_DEFAULT);
                    Thread.Sleep(NEXT_TRY_SLEEP_CNT);
                    if (!TryDownLoadForIOS())
                    {
                        mParam.LoadState = DOWN_LOAD_STATE.ERROR;
                    }
                    return;
                }
                mParam.LoadState = DOWN_LOAD_STATE.SUCCED;
            }
	        else
	        {
	            if (!TryDownLoadForIOS())
	            {
	                mParam.LoadState = DOWN_LOAD_STATE.ERROR;
	            }
	        }
	    }

	    /// <summary>
	    /// With MaxTry 3, attempts start while TryCount is 0, 1 and 2; at 3 it returns false and
	    /// the caller sets ERROR.
	    /// </summary>
	    private bool TryDownLoadForIOS()
	    {
            if (null == mParam)
            {
                UELogMan.LogError("TryDownLoadForIOS mParam is null: ", LoggerFile.LF_DEFAULT);
                return false;
            }
            
	        if (mParam.MaxTry < 0 || mParam.TryCount < mParam.MaxTry)
	        {
                UELogMan.LogMsg("SDKMan.GetInstance().DownloadAsyn: " + mParam.URL + " try: " + mParam.TryCount + " maxtry: " + mParam.MaxTry, LoggerFile.LF_DEFAULT);
                mParam.TryCount++;
	            UEPlatform.UEPlatformUtil.Get().DownloadAsyn(mParam.URL, mTmpDownloadFile, mParam.DownLoadCallBack, OnIOSDownLoaded);
	            return true;
	        }
	        return false;
	    }

        /// <summary>
        /// Sets LOADING before the thread starts, because WebClientLoadingProc exits without
        /// downloading if the state is anything else.
        /// </summary>
        private bool StartWebClient() {
            if (null == mParam) {
                UELogMan.LogError("StartWebClient null == mparam", LoggerFile.LF_DEFAULT);
                return false;
            }
            
            mParam.LoadState = DOWN_LOAD_STATE.LOADING;
            if (null == mWebClient)
                mWebClient = new WebClient();
            if (null != mWebClientThread && mWebClientThread.ThreadState == ThreadState.Running)
                mWebClientThread.Abort();

            mWebClientThread = new Thread(new ThreadStart(WebClientLoadingProc));
            mWebClientThread.Start();
            return true;
        }
        
        private void WebClientLoadingProc() {
            // Local copies of param and client let the loop detect whether DownLoadAsynchronous or
            // Reset has replaced mParam while this thread runs.
            UEDownLoadParam param = mParam;
            WebClient client = mWebClient;
            if (null == param) {
                UELogMan.LogError("WebClientLoadingProc mParam is null: ", LoggerFile.LF_DEFAULT);
                return;
            }

            if (DOWN_LOAD_STATE.LOADING != param.LoadState) {
                UELogMan.LogError("WebClientLoadingProc LoadState: " + param.LoadState + " maxtry: " + param.MaxTry, LoggerFile.LF_DEFAULT);
                return;
            }

            bool downloaded = false;
            int tryCount = 0;
            string md5str = null;
            while (param.MaxTry < 0 || tryCount < param.MaxTry) {
                ++tryCount;
                if (downloaded)
                    continue;
                // If the param has been replaced, this thread stops, and its own param is marked
                // ERROR below.
                if (param != mParam || null == client)
                    break;
                if (!client.DownloadFile(param.URL, mTmpDownloadFile, param.DownLoadCallBack))
                {
                    UELogMan.LogError("webclient download file error of path: " + param.URL + " maxtry: " + param.MaxTry, LoggerFile.LF_DEFAULT);
                    Thread.Sleep(NEXT_TRY_SLEEP_CNT);
                    continue;
                }
                if (!string.IsNullOrEmpty(param.MD5)) {
                    md5str = null;
                    FileStream file = new FileStream(mTmpDownloadFile, FileMode.Open);
                    if (null != file) {
                        md5str = UESysUtil.GetMD5Str(file);
                        file.Close();
                        file = null;
                    }
                    if (param.MD5 != md5str) {
                        UELogMan.LogError("webclient download file md5 is not match of path: " + param.URL + " md5: " + param.MD5, LoggerFile.LF_DEFAULT);
                        Thread.Sleep(NEXT_TRY_SLEEP_CNT);
                        continue;
                    }
                }
                try {
                    FileInfo file = new FileInfo(param.FilePathName);
                    if (file.Exists)
                    {
                        file.Attributes = FileAttributes.Normal;
                        file.Delete();
                    }
                    File.Move(mTmpDownloadFile, param.FilePathName);
                } catch (Exception) {
                    UELogMan.LogError("Cannot Move file from \"" + mTmpDownloadFile + "\" to\"" + param.FilePathName + "\"", LoggerFile.LF_DEFAULT);
                    Thread.Sleep(NEXT_TRY_SLEEP_CNT);
                    continue;
                }
                lock (mStateLocker) {
                    param.LoadState = DOWN_LOAD_STATE.SUCCED;
                }
                downloaded = true;
                break;
            }

            // The final state is always SUCCED or ERROR, so Tick will eventually fire the callback
            // for a param that is still current.
            lock (mStateLocker) {
                param.LoadState = downloaded ? DOWN_LOAD_STATE.SUCCED : DOWN_LOAD_STATE.ERROR;
            }
        }
    }
}
