/*
 * Checks on a background thread whether the game needs an update: it downloads the server version
 * file and compares it with the local one through VersionMan. Start stores the callback, and
 * BeginCheck resets state and starts a thread that runs UpdateVersionProc and LoadServerVersion,
 * which set NeedUpdate, MandatoryUpdate and mLoadType. Tick must be polled from the caller's
 * thread. Once mLoadType is ERROR or LOADED, it invokes the callback once with (NeedUpdate,
 * MandatoryUpdate), then Release deletes the downloaded file and resets. The worker thread and
 * Tick share these fields without locking.
 */
using BelraVex;
using Update;
using System;
using System.Threading;
using System.IO;

public class UECheckVersion
{
    public static int SERVERLIST_VERSION = 1;
    /// <summary>
    /// Same root as UpdateDirectory; the local version file is read from its Update subfolder.
    /// </summary>
    private static string UPDATE_DIRECTORY = BelraVexRoot.PersistentDataPath + "/";

    private string UpdateDirectory { get; set; }
    private string ServerPathName { get; set; }
    private Action<bool, bool> ActionCallBack { get; set; }
    
    private UEHttpDownLoadMan mDownloader;
    private Thread mLoadVersionThread;
    private bool NeedUpdate { get; set; }
    private bool MandatoryUpdate { get; set; }

    private VersionMan mCheckVersionMan;
    
    /// <summary>
    /// Only reset and logged in this class.
    /// </summary>
    public bool ReturnToFrontDesk { get; set; }
    
    /// <summary>
    /// Written by the worker thread and read by Tick; FINISHED marks a released check.
    /// </summary>
    private SERVER_LINK_LOAD_TYPE mLoadType;

    public UECheckVersion()
	{
        ReturnToFrontDesk = false;
        mCheckVersionMan = new VersionMan();
        UpdateDirectory = BelraVexRoot.PersistentDataPath + "/";
	}

    /// <summary>
    /// Setting FINISHED makes IsEndCheck false and makes UpdateVersionProc exit early; the
    /// attributes are set to Normal so a read-only file can still be deleted.
    /// </summary>
    public void Release()
    {
        UELogMan.LogMsg("check version release  ReturnToFrontDesk:" + ReturnToFrontDesk, LoggerFile.LF_DEFAULT);
        ActionCallBack = null;
        mLoadType = SERVER_LINK_LOAD_TYPE.FINISHED;
        mCheckVersionMan.Reset();
        Reset();
        string pathandname = UpdateDirectory + UEUpdate.VersionName;
        {
            FileInfo file = new FileInfo(pathandname);
            if (file.Exists)
            {
                file.Attributes = FileAttributes.Normal;
                file.Delete();
            }
        }
    }
    
    /// <summary>
    /// Clears the result flags, aborts a running check thread and releases the downloader, so a new
    /// check starts from scratch.
    /// </summary>
    public void Reset()
    {
        NeedUpdate = false;
        ReturnToFrontDesk = false;
        MandatoryUpdate = false;
        if (null != mLoadVersionThread && mLoadVersionThread.ThreadState == ThreadState.Running) {
            mLoadVersionThread.Abort();
            mLoadVersionThread = null;
        }
        if (mDownloader != null) {
            mDownloader.Release();
            mDownloader = null;
        }
    }
	
    /// <summary>
    /// In the skip states it returns without ever invoking action, so the caller gets no callback.
    /// </summary>
    public void Start(Action<bool, bool> action)
    {
        if (UEPlatform.Platform.SkipUpdate || UEPlatform.Platform.GameID == UEPlatform.GAME_ID.SPECIAL || UESkipGrabCtrl.Get().SkipGrabFileFromServer)
        {
            UELogMan.LogWarning("begin check version in skipupdate state: skip check!", LoggerFile.LF_DEFAULT);
            return;
        }
        ServerPathName = UEUpdate.GetVersionUpdatePath() + UEUpdate.VersionName;
        ActionCallBack = action;
		BeginCheck();
    }

    protected bool BeginCheck()
    {
        // Reset runs before LOADING is set, and it drops the old downloader, so a new one is
        // created just below.
        Reset();
        UELogMan.LogMsg("check version BeginCheck ReturnToFrontDesk: " + ReturnToFrontDesk, LoggerFile.LF_DEFAULT);
        if (mDownloader == null) {
            mDownloader = new UEHttpDownLoadMan(UpdateDirectory);
        }
        mLoadType = SERVER_LINK_LOAD_TYPE.LOADING;
        mLoadVersionThread = new Thread(new ThreadStart(UpdateVersionProc));
        mLoadVersionThread.Start();
        return true;
    }

    /// <summary>
    /// Does nothing until the worker has finished; the callback is cleared after its single call.
    /// </summary>
    public void Tick()
    {
        if (!IsEndCheck())
            return;
        
        if(ActionCallBack != null)
        {
            ActionCallBack(NeedUpdate, MandatoryUpdate);
            ActionCallBack = null;
        }
        Release();
    }
    
    private bool IsEndCheck() {
        return mLoadType == SERVER_LINK_LOAD_TYPE.ERROR || mLoadType == SERVER_LINK_LOAD_TYPE.LOADED;
    }

    /// <summary>
    /// LoadServerVersion sets LOADED itself when no update is needed and returns false, so only the
    /// true case is set here.
    /// </summary>
    private void UpdateVersionProc() {
        if (IsEndCheck() || mLoadType == SERVER_LINK_LOAD_TYPE.FINISHED)
            return;
        
        if(LoadServerVersion()) {
	        mLoadType = SERVER_LINK_LOAD_TYPE.LOADED;
        }
    }

    private bool LoadServerVersion() {
        // The local version is read from the Update subfolder, while the server copy is downloaded
        // to the root directory.
        string localVersion = UPDATE_DIRECTORY + "Update/" + UEUpdate.VersionName;
        mCheckVersionMan.Reset();
        mCheckVersionMan.LocalVersion.LoadVersion(localVersion);
        string pathandname = UpdateDirectory + UEUpdate.VersionName;
        
        // The param keeps its default MaxTry of -1, so DownLoadSynchronous keeps retrying until
        // the file is moved into place.
        UEDownLoadParam param = new UEDownLoadParam();
        param.URL = ServerPathName;
        param.FilePathName = pathandname;
        
        if (!mDownloader.DownLoadSynchronous(param)) {
            mLoadType = SERVER_LINK_LOAD_TYPE.ERROR;
            return false;
        }

        if (!mCheckVersionMan.ServerVersion.LoadVersion(pathandname)) {
            mLoadType = SERVER_LINK_LOAD_TYPE.ERROR;
            return false;
        }
        // Taken from the server file before the package check, which may override it.
        MandatoryUpdate = mCheckVersionMan.ServerVersion.MandatoryUpdate;
        // A package mismatch forces both flags to true, whatever the version numbers say.
        if (!mCheckVersionMan.IsTheRightPackage())
        {
            NeedUpdate = true;
            MandatoryUpdate = true;
            mLoadType = SERVER_LINK_LOAD_TYPE.LOADED;
            return true;
        }

        // Up to date: the check ends as LOADED with NeedUpdate still false.
        if (!mCheckVersionMan.NeedUpdate())
        {
            mLoadType = SERVER_LINK_LOAD_TYPE.LOADED;
            return false;
        }

        NeedUpdate = true;
        return true;
    }
}
