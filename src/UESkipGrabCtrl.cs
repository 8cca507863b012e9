/*
 * Downloads a small text file from the notice and server-list location and applies its key:value
 * lines: the skip flag read by UECheckVersion.Start, an IPv6 server address and port, and update
 * server URLs written into UEPlatform.Platform. StartLoadSkipGrabFile runs synchronously on the
 * caller's thread: it resets the fields, makes one download attempt, parses the file, then Release
 * deletes the local copy. The SPECIAL game ID skips the download and sets the skip flag directly.
 * UECheckVersion.Start reads SkipGrabFileFromServer, so the value it sees depends on whether this
 * load ran first.
 */
using BelraVex;
using System;
using System.IO;
using System.Text;
using Update;

public class UESkipGrabCtrl
{
    private static string SKIP_GRAB_LOCAL_DIRECTORY = BelraVexRoot.PersistentDataPath + "/";
    private const string SKIP_GRAB_FILE_NAME = "skipgrab";
    /// <summary>
    /// Keys matched exactly, case-sensitively, against the text before the first separator of a
    /// line.
    /// </summary>
    private const string SKIP_GRAB = "SKIPGRAB_SIX";
    private const string IPV6_SERVER_IP = "IPV6_SERVER_IP";
    private const string IPV6_SERVER_PORT = "IPV6_SERVER_PORT";
    private const string UPDATE_CDN_URL = "UPDATE_CDN_URL";
    private const string UPDATE_CDN_URL_PORT = "UPDATE_CDN_URL_PORT";
    private const string UPDATE_LB_URL = "UPDATE_LB_URL";
    private const string UPDATE_LB_URL_PORT = "UPDATE_LB_URL_PORT";
    private const string UPDATE_FILENAME = "UPDATE_FILENAME";

    private static UESkipGrabCtrl mInstance;
    public bool SkipGrabFileFromServer { get; set; }
    private UEHttpDownLoadMan mDownloader;

    public string IPV6ServerIP = string.Empty;
    public int IPV6ServerPort = 0;
    private string mServerPath;
    private string mServerURL;
    
    public static UESkipGrabCtrl Get()
    {
        if (mInstance == null)
        {
            mInstance = new UESkipGrabCtrl();
        }

        return mInstance;
    }

    /// <summary>
    /// Deletes the downloaded file at mServerPath, which StartLoadSkipGrabFile sets before it
    /// downloads.
    /// </summary>
    public void Release()
    {
        if (mDownloader != null)
        {
            mDownloader.Release();
            mDownloader = null;
        }

        FileInfo file = new FileInfo(mServerPath);
        if (file.Exists)
        {
            file.Attributes = FileAttributes.Normal;
            file.Delete();
        }
    }

	public void StartLoadSkipGrabFile() {
        ResetInfo();
	    // SPECIAL sets the skip flag without any download; mServerPath stays as it was.
	    if (UEPlatform.Platform.GameID == UEPlatform.GAME_ID.SPECIAL)
        {
            SkipGrabFileFromServer = true;
            IPV6ServerIP = string.Empty;
            IPV6ServerPort = 0;
            return;
        }

        mServerPath = SKIP_GRAB_LOCAL_DIRECTORY + GetSkipGrabFileName();
        mServerURL = UEUpdate.GetNoticeAndServerListPath();
        if (mDownloader == null)
        {
            mDownloader = new UEHttpDownLoadMan(SKIP_GRAB_LOCAL_DIRECTORY);
        }
        string url = mServerURL + GetSkipGrabFileName();
        UEDownLoadParam param = new UEDownLoadParam();
        param.URL = url;
        param.FilePathName = mServerPath;
        // A single attempt; the result isn't checked, and parsing just works on whatever file is
        // at mServerPath.
        param.MaxTry = 1;

        mDownloader.DownLoadSynchronous(param);

        LoadSkipGrabFileInfo();
        Release();
	}

    private void LoadSkipGrabFileInfo()
    {
        UEEditTextFile fileObj = new UEEditTextFile(Encoding.UTF8);
        if (fileObj.OpenRead(mServerPath))
        {
            string line = fileObj.Reader.ReadToEnd();
            // Splitting on both \n and \r with empty entries removed means CRLF endings and blank
            // lines produce no empty lines.
            string[] array = line.Split(new string[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
            if (array == null || array.Length < 1)
            {
                fileObj.Close();
                return;
            }
            for (int i = 0; i < array.Length; i++ )
            {
                SetSkipGrabInfo(array[i]);
            }
            fileObj.Close();
        }
        else
        {
            fileObj.Close();
        }
    }

    /// <summary>
    /// Applies one key:value line; returns false for an empty line or a line with no value, and
    /// true for any recognized or unknown key.
    /// </summary>
    private bool SetSkipGrabInfo(string line)
    {
        if (string.IsNullOrEmpty(line))
        {
            return false;
        }
        string[] split = { ":", " : " };
        // The count of 2 splits only at the first separator, so the value keeps any later colons.
        // At the space of " : " that longer separator matches, so "IPV6_SERVER_PORT : 8080" gives
        // "IPV6_SERVER_PORT" and "8080". Values aren't trimmed, so "KEY: x" gives " x".
        string[] str = line.Split(split, 2, StringSplitOptions.RemoveEmptyEntries);
        if (str == null || str.Length <= 1)
        {
            return false;
        }
        switch(str[0])
        {
            case SKIP_GRAB:
                {
                    SkipGrabFileFromServer = UEEditTextFile.ParseValueByStr<bool>(str[1]);
                    break;
                }
            case IPV6_SERVER_IP:
                {
                    IPV6ServerIP = str[1];
                    break;
                }
            case IPV6_SERVER_PORT:
                {
                    IPV6ServerPort = UEEditTextFile.ParseValueByStr<int>(str[1]);
                    break;
                }
            // One CDN URL is written to both the primary and the second update server URL.
            case UPDATE_CDN_URL:
                {
                    UEPlatform.Platform.UpdateServerUrl = str[1];
                    UEPlatform.Platform.SecondUpdateServerUrl = str[1];
                    break;
                }
            case UPDATE_CDN_URL_PORT:
                {
                    UEPlatform.Platform.UpdateServerPort = str[1];
                    break;
                }
            case UPDATE_LB_URL:
                {
                    // The same address serves both version checks and the server list.
                    UEPlatform.Platform.VersionServerUrl = str[1];
                    UEPlatform.Platform.ServerListUrl = str[1];
                    break;
                }
            case UPDATE_LB_URL_PORT:
                {
                    UEPlatform.Platform.VersionServerPort = str[1];
                    UEPlatform.Platform.ServerListPort = str[1];
                    break;
                }
            case UPDATE_FILENAME:
                {
                    UEPlatform.Platform.JYMFFileName = str[1];
                    break;
                }
            default:
                break; 
        }
        return true;
    }

    /// <summary>
    /// Only this class's own fields are reset; UEPlatform values set by earlier lines persist.
    /// </summary>
    private void ResetInfo()
    {
        SkipGrabFileFromServer = false;
        IPV6ServerIP = string.Empty;
        IPV6ServerPort = 0;
    }


    private string GetSkipGrabFileName()
    {
        return SKIP_GRAB_FILE_NAME + ".txt";
    }
    
}
