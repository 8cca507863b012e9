/*
 * Loads the game notice text and shows it in a scrolling text view. OnInit reuses the text cached
 * on the login NoticeMan. Only when that cache is empty does it read the notice, either from a
 * bundled Resources asset or by synchronously downloading notice.txt into the persistent data
 * folder and reading it back as UTF-8, and it then stores the result in the cache. Clicking the
 * panel runs an optional callback and then hides it.
 */
using UnityEngine;
using System.Text;
using Update;
using BelraVex;
using System;

/// <summary>
/// Game公告对话框
/// </summary>
public class DlgGameNotice : DlgPanel
{
    public DlgScrollTextView Notice;

    private System.Action mOnClickCallBack;
    private string NoticeContent;
    /// <summary>
    /// Persistent data path with a trailing slash, set in OnInit. It serves both as the
    /// downloader's folder and as the prefix of the local file path.
    /// </summary>
    private string NOTICE_LOCAL_DIRECTORY;
    private const string RESOURCES_NOTICE_PATHNAME = "ServerList/notice";
    private const string NOTICE_FILE_NAME = "notice";
    private UEHttpDownLoadMan mDownloader;
    private string mServerPath;
    private string mServerURL;

    public override void OnInit()
    {
        base.OnInit();

        NOTICE_LOCAL_DIRECTORY = BelraVex.BelraVexRoot.PersistentDataPath + "/";
        UENoticeMan tmpNoticeMan = UELogin.Get().NoticeMan;
        if (tmpNoticeMan != null)
        {
            if (string.IsNullOrEmpty(tmpNoticeMan.NoticeContent))
            {
                // ReadNotice leaves NoticeContent empty on failure, which stores an empty cache,
                // so the next OnInit tries to read the notice again.
                ReadNotice();
                tmpNoticeMan.NoticeContent = NoticeContent;
            }
            else 
            {
                NoticeContent = tmpNoticeMan.NoticeContent;
            }
            // No callback is passed, so a click only hides the panel. Without a NoticeMan nothing
            // is shown.
            SetNotice(NoticeContent);
        }
    }

    /// <summary>
    /// 设置公告
    /// </summary>
    /// <param name="notice">公告内容</param>
    /// <param name="callback">点击回调，为空则没有回调</param>
    /// <returns>成功返回true</returns>
    public bool SetNotice(string notice, System.Action callback = null)
    {
        if (null == Notice)
        {
            return false;
        }

        // Replaces any earlier callback, and passing null clears it.
        mOnClickCallBack = callback;

        if (Notice != null)
        {
            Notice.SetText(notice);
        }

        Show();

        return true;
    }

    /// <summary>
    /// 点击
    /// </summary>
    void OnClick()
    {
        if (mOnClickCallBack != null)
        {
            mOnClickCallBack();
        }

        Hide();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Drops the callback reference when the panel is destroyed.
        mOnClickCallBack = null;
    }

    /// <summary>
    /// 读取服务器公告
    /// </summary>
    private void ReadNotice()
    {        
        this.NoticeContent = string.Empty;

        // With this flag set, the bundled copy is used and no download happens.
        if (UESkipGrabCtrl.Get().SkipGrabFileFromServer)
        {
            LoadNoticeFromResources();            
            return;
        }

        mServerPath = NOTICE_LOCAL_DIRECTORY + GetNoticeName();
        mServerURL = UEUpdate.GetNoticeAndServerListPath();

        if (mDownloader == null)
        {
            mDownloader = new UEHttpDownLoadMan(NOTICE_LOCAL_DIRECTORY);
        }

        string url = mServerURL + "notice.txt";
        // The URL is passed through language localization before it is used.
        string realUrl = UELanguage.Get().GetLocalizeFilePath(url);
        UELogMan.LogMsg("Get Notice, url=" + realUrl);

        UEDownLoadParam param = new UEDownLoadParam();
        param.URL = realUrl;
        param.FilePathName = mServerPath;
        // The code does not check the download result. It goes straight to opening the file at
        // mServerPath and returns with empty content if the file cannot be opened.
        param.MaxTry = 1;
        mDownloader.DownLoadSynchronous(param);
        UETextFile file = new UETextFile(Encoding.UTF8);
        if (!file.OpenRead(mServerPath))
        {
            file.Close();
            return;
        }

        try
        {
            // A read error is logged and leaves the content empty, and finally closes the file in
            // either case.
            this.NoticeContent = file.Reader.ReadToEnd();
        }
        catch (Exception exp)
        {
            UELogMan.LogError("Load server list error:" + exp.ToString());
        }
        finally
        {
            file.Close();
        }
    }

    private void LoadNoticeFromResources()
    {
        TextAsset resTextAsset = Resources.Load(RESOURCES_NOTICE_PATHNAME) as TextAsset;
        if (null == resTextAsset)
        {
            return;
        }
        this.NoticeContent = Encoding.UTF8.GetString(resTextAsset.bytes);        
    }

    private string GetNoticeName()
    {
        // Builds the fixed local file name notice.txt.
        StringBuilder stb = new StringBuilder();
        stb.Append(NOTICE_FILE_NAME);
        stb.Append(".txt");
        return stb.ToString();
    }
}
