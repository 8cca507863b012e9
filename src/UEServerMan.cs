/*
 * Downloads, verifies and parses a tab-separated server list into zones of servers, then tracks
 * the player's selected server and keeps recent choices in PlayerPrefs. StartLoadServerList picks
 * a source: the list embedded in Resources, a cached file, or a download into the persistent data
 * folder. LoadServerListFromLocal reads that source through LoadFromBytes and CreateServerList,
 * which fill the full zone list, and ProcessInShow then copies the zones with visible servers into
 * the shown list. On success the select dialog is refreshed or login moves on; on failure a
 * message box's OK sets a flag that Tick polls to retry. LoadServerSelectRecord rebuilds the first
 * shown zone from saved records and recommended servers, and SaveServerSelectRecord writes the
 * current selection back, while UEServerZoneInfo holds each zone's visible and hidden server lists
 * and the lookups over them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Update;
using BelraVex;

public class UEServerMan
{
    /// <summary>
    /// Starts in INIT, so CanRefresh is false until a first load has finished or failed.
    /// </summary>
    public UEServerMan()
    {
        LoadingType = SERVER_LINK_LOAD_TYPE.INIT;
    }

    /// <summary>
    /// Tears down the current load: marks it FINISHED, cancels a pending retry, drops the
    /// downloader and forgets the recommended zone, so GetIPV6Ip and GetIPV6Port give empty and 0
    /// until a new list is parsed. The zone lists stay as they are until a source is actually read.
    /// </summary>
    public void Release()
    {
        LoadingType = SERVER_LINK_LOAD_TYPE.FINISHED;
        mReLoading = false;
        if(mDownloader != null)
        {
            mDownloader.Release();
            mDownloader = null;
        }

        mRecommondZone = null;        
    }

    public int ServerVersion 
    {
        get;
        set;
    }

    public string ServerAnnounce
    {
        get;
        set;
    }

    /// <summary>
    /// Zone index, server index and SelectInfo are set together by SetSelectID;
    /// LoadServerSelectRecord may rewrite the two indexes before reselecting.
    /// </summary>
    public int SelectServerZone
    {
        get;
        set;
    }

    public int SelectServerIdx
    {
        get;
        set;
    }

    public UEServerInfo SelectInfo
    {
        get;
        set;
    }

    public int CurLineID
    {
        get;
        set;
    }

    public bool ChangeLine
    { 
        get; 
        set; 
    }

    public int ChangeLineID
    {
        get;
        set;
    }

    public long ChangeCharID
    {
        get;
        set;
    }

    public bool Logout
    {
        get;
        set;
    }

    public bool RefreshDlg
    {
        get;
        set;
    }

    /// <summary>
    /// Goes from INIT to LOADING in StartLoadServerList, then to FINISHED or ERROR when parsing
    /// ends; Release also forces FINISHED.
    /// </summary>
    public SERVER_LINK_LOAD_TYPE LoadingType
    {
        get;
        set;
    }

    public bool NeedOpenDlgServer
    {
        get;
        set;
    }

    /// <summary>
    /// The IPv6 endpoint comes from the recommended zone, filled in by CreateServerList from the
    /// first row of that zone.
    /// </summary>
    public string GetIPV6Ip()
    {
        if (mRecommondZone == null)
            return string.Empty;

        return mRecommondZone.IPV6Ip;
    }

    public int GetIPV6Port()
    {
        if (mRecommondZone == null)
            return 0;
        return mRecommondZone.IPV6Port;
    }

    /// <summary>
    /// A new refresh is allowed only when no load is in progress, that is after success or failure;
    /// INIT and LOADING both refuse.
    /// </summary>
    public bool CanRefresh()
    {
        return (LoadingType == SERVER_LINK_LOAD_TYPE.FINISHED || LoadingType == SERVER_LINK_LOAD_TYPE.ERROR);
    }

    /// <summary>
    /// ChangeLineID -1 and ChangeCharID 0 are the reset values for a pending line change.
    /// </summary>
    public void ResetChangeLineInfo()
    {
        ChangeLine = false;
        ChangeLineID = -1;
        ChangeCharID = 0;
        Logout = false;
    }

    /// <summary>
    /// Returns the field itself, so changes made by a caller alter what every index-based lookup
    /// here sees.
    /// </summary>
    public List<UEServerZoneInfo> GetShowZoneLst()
    {
        return mLstInShow;
    }

    /// <summary>
    /// Null for an empty list or an index outside 0..Count-1; for example, index 3 with 3 shown
    /// zones returns null.
    /// </summary>
    public UEServerZoneInfo GetZoneInfoByIndexInShow(int index)
    {
        if (mLstInShow.Count == 0)
            return null;

        if (index < 0 || index >= mLstInShow.Count)
            return null;

        return mLstInShow[index];
    }

    /// <summary>
    /// Searches every parsed zone, hidden ones included. CreateServerList uses it to reuse a zone
    /// across rows with the same id.
    /// </summary>
    public UEServerZoneInfo GetZoneInfoByZoneID(int id)
    {
        for (int i = 0; i < mLstServerInfo.Count; i++)
        {
            if(mLstServerInfo[i].ZoneID == id)
            {
                return mLstServerInfo[i];
            }
        }
        return null;
    }

    /// <summary>
    /// True when any zone's hide list, which holds hidden and inter-service servers, has a server
    /// with this original cluster id; visible servers are not checked.
    /// </summary>
    public bool IsCrossServer(int origClusterID)
    {
        if (mLstServerInfo.Count == 0)
            return false;

        for (int i = 0; i < mLstServerInfo.Count; i++)
        {
            if (mLstServerInfo[i].IsCrossServerInfo(origClusterID))
                return true;
        }
        return false;
    }


    /// <summary>
    /// Reports no selection while nothing is shown, even if SelectInfo still holds an earlier
    /// server.
    /// </summary>
    public UEServerInfo GetSelectServer()
    {
        if (mLstInShow.Count == 0)
            return null;

        return SelectInfo;
    }

    public string GetBillingUrl()
    {
        if (mBillingServer == null || mBillingServer.Parent == null)
            return string.Empty;
        return "http://" + mBillingServer.ServerAddress + ":" + mBillingServer.RadomPort() + "/" + mBillingServer.Parent.ZoneName;
    }

    /// <summary>
    /// Returns the first match in zone order. Within each zone the visible servers are checked
    /// before the hidden ones, and hidden ones only when includehide is set.
    /// </summary>
    public UEServerInfo GetServerInfoByClusterID(int clusterid, bool includehide)
    {
        for (int i = 0; i < mLstServerInfo.Count; i++)
        {
            UEServerInfo result = mLstServerInfo[i].GetServerInfoByClusterID(clusterid, includehide);
            if(result != null)
            {
                return result;
            }
        }
        return null;
    }

    /// <summary>
    /// In this class it is called only with includehide false, so saved records resolve to visible
    /// servers only.
    /// </summary>
    public UEServerInfo GetServerInfoByOriginalClusterID(int origclusterid, bool includehide)
    {
        for (int i = 0; i < mLstServerInfo.Count; i++)
        {
            UEServerInfo result = mLstServerInfo[i].GetServerInfoByOriginalClusterID(origclusterid, includehide);
            if (result != null)
            {
                return result;
            }
        }
        return null;
    }

    /// <summary>
    /// Both indexes refer to shown positions: the shown zone list, then that zone's visible list.
    /// Any out-of-range index gives null.
    /// </summary>
    public UEServerInfo GetServerInfoByPosition(int zoneidx, int serveridx)
    {
        if (zoneidx < 0 || zoneidx >= mLstInShow.Count)
            return null;

        return mLstInShow[zoneidx].GetServerInfo(serveridx);
    }

    /// <summary>
    /// Finds the first shown zone whose visible list has a server with the same OrigClusterId as
    /// info, matching by id and not by reference. On false both refs keep their incoming values.
    /// </summary>
    public bool GetServerInfoIndex(UEServerInfo info, ref int zoneidx, ref int serveridx)
    {
        for (int i = 0; i < mLstInShow.Count; i++)
        {
            if(mLstInShow[i].GetServerInfoIndexInShow(info, ref serveridx))
            {
                zoneidx = i;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// An invalid position logs an error and leaves the previous selection untouched.
    /// </summary>
    public void SetSelectID(int zoneidx, int serveridx)
    {
        UEServerInfo info = GetServerInfoByPosition(zoneidx, serveridx);
        if (info == null)
        {
            UELogMan.LogError("select server error! zoneindex: " + zoneidx + " serverindex: " + serveridx);
            return;
        }
        
        SelectServerZone = zoneidx;
        SelectServerIdx = serveridx;
        SelectInfo = info;
    }
    
    /// <summary>
    /// 加载缓存的服务器链接信息
    /// </summary>
    public bool LoadServerSelectRecord()
    {
        // Returns false without touching records when nothing is shown, since the first shown zone
        // is rebuilt below.
        if (mLstInShow.Count == 0)
            return false;

        // Slots 0..4 are read in order, and a slot counts only when all three of its keys exist,
        // so the list runs oldest to newest as SaveServerSelectRecord wrote it.
        mLstSaveInfo.Clear();
        //加载服务器信息
        for (int i = 0; i < SERVER_RECORD_MAX; i++)
        {
            if (PlayerPrefs.HasKey(string.Format(RECORD_FORMAT_CLUSTER_ID, i))
                && PlayerPrefs.HasKey(string.Format(RECORD_FORMAT_ORIG_CLUSTER_ID, i))
                && PlayerPrefs.HasKey(string.Format(RECORD_FORMAT_SERVER_NAME, i)))
            {
                ServerRecordInfo info = new ServerRecordInfo();
                info.ClusterID = PlayerPrefs.GetInt(string.Format(RECORD_FORMAT_CLUSTER_ID, i));
                info.OrigClusterID = PlayerPrefs.GetInt(string.Format(RECORD_FORMAT_ORIG_CLUSTER_ID, i));
                info.ServerName = PlayerPrefs.GetString(string.Format(RECORD_FORMAT_SERVER_NAME, i));
                mLstSaveInfo.Add(info);
            }
        }

        // Only when no slot of the main format is complete are the curServer0..4 keys read. These
        // hold just an original cluster id; the name and current cluster id come from the parsed
        // list, and ids no longer listed are skipped.
        if(mLstSaveInfo.Count == 0)
        {
            for (int i = 0; i < SERVER_RECORD_MAX; i++)
            {
                if(!PlayerPrefs.HasKey("curServer" + i))
                {
                    continue;
                }

                int lastinfo = PlayerPrefs.GetInt("curServer" + i);
                //获取最后链接服务器的信息
                UEServerInfo orginfo = GetServerInfoByOriginalClusterID(lastinfo, false);
                if (orginfo == null)
                    continue;

                ServerRecordInfo info = new ServerRecordInfo();
                info.ClusterID = orginfo.ServerClusterId;
                info.OrigClusterID = lastinfo;
                info.ServerName = orginfo.ServerName;
                mLstSaveInfo.Add(info);
            }
        }

        // Clears the recent flag on every shown zone first, so only servers restored in this pass
        // carry it.
        for (int i = 0; i < mLstInShow.Count; i++)
        {
            mLstInShow[i].RemoveRecent();
        }

        bool ret = false;
        // The first shown zone, the lowest ZoneID after sorting, loses its own visible servers and
        // is refilled. Recent servers come first, newest first because the loop walks the records
        // backwards, then the recommended servers of every other shown zone; AddServerInfo skips
        // duplicates, so a recent server that is also recommended appears once.
        UEServerZoneInfo zone = mLstInShow[0];
        zone.LstServerInfo.Clear();
        for (int i = mLstSaveInfo.Count - 1; i >= 0; i--)
        {
            // A record whose server is no longer in any visible list is skipped and does not count
            // toward the result.
            UEServerInfo orginfo = GetServerInfoByOriginalClusterID(mLstSaveInfo[i].OrigClusterID, false);
            if (orginfo == null)
                continue;

            orginfo.IsResentServer = true;
            zone.AddServerInfo(orginfo);
            
            ret = true;
        }

        // Starts at 1 because index 0 is the zone being rebuilt and must not feed itself.
        for (int i = 1; i < mLstInShow.Count; i++)
        {
            mLstInShow[i].AddServerInfoToRecommend(zone);
        }

        // An existing SelectInfo is looked up again by original cluster id, searching zone 0
        // first. If it is not found, the stored indexes are reused as they are, and SetSelectID
        // keeps the old selection if those no longer resolve. Without a prior selection, the first
        // entry of the first zone is chosen.
        if (ret)
        {
            if (SelectInfo != null)
            {
                int zoneidx = 0;
                int serverid = 0;
                if (GetServerInfoIndex(SelectInfo, ref zoneidx, ref serverid))
                {
                    SelectServerZone = zoneidx;
                    SelectServerIdx = serverid;
                }
                SetSelectID(SelectServerZone, SelectServerIdx);
            }
            else
            {
                SetSelectID(0, 0);
            }
            // False when no record matched a visible server; the selection is then left alone even
            // though zone 0 was rebuilt.
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// 缓存链接的服务器信息
    /// </summary>
    public void SaveServerSelectRecord()
    {
        if (SelectInfo == null)
        {
            UELogMan.LogError("SaveInfoInLogin error SelectInfo null!");
            return;
        }


        // Removes every earlier record with the same original cluster id, so the server moves to
        // the newest end instead of appearing twice. index advances only when nothing was removed
        // at it.
        int index = 0;
        while(index < mLstSaveInfo.Count)
        {
            ServerRecordInfo info = mLstSaveInfo[index];
            if(info == null)
            {
                continue;
            }

            if(info.OrigClusterID == SelectInfo.OrigClusterId)
            {
                mLstSaveInfo.RemoveAt(index);
            }
            else
            {                
                index++;
            }            
        }
        // Trims the oldest records from the front until a slot is free. For example, with five
        // stored records and a new server, record 0 is dropped, leaving four plus the new one. If
        // the server was already among the five, its removal above already freed a slot.
        while (mLstSaveInfo.Count >= SERVER_RECORD_MAX)
        {
            mLstSaveInfo.RemoveAt(0);
        }

        ServerRecordInfo recordinfo = new ServerRecordInfo();
        recordinfo.ClusterID = SelectInfo.ServerClusterId;
        recordinfo.OrigClusterID = SelectInfo.OrigClusterId;
        recordinfo.ServerName = SelectInfo.ServerName;
        mLstSaveInfo.Add(recordinfo);

        // Rewrites slots from 0 so the PlayerPrefs order matches the list order, oldest first;
        // slots beyond the current count are not deleted.
        for (int i = 0; i < mLstSaveInfo.Count; i++)
        {          
            PlayerPrefs.SetInt(string.Format(RECORD_FORMAT_CLUSTER_ID, i), mLstSaveInfo[i].ClusterID);
            PlayerPrefs.SetInt(string.Format(RECORD_FORMAT_ORIG_CLUSTER_ID, i), mLstSaveInfo[i].OrigClusterID);
            PlayerPrefs.SetString(string.Format(RECORD_FORMAT_SERVER_NAME, i), mLstSaveInfo[i].ServerName);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Resets parsed data only; saved records, the selection and mRecommondZone are kept.
    /// </summary>
    private void ClearListInfo()
    {
        mLstServerInfo.Clear();
        mLstInShow.Clear();
        mBillingServer = null;
    }

    /// <summary>
    /// 获取链接的服务器在zone中的位置
    /// </summary>
    public int GetSelectIndex(int zoneidx)
    {
        // Gives the position of the selected server inside shown zone zoneidx, matched by original
        // cluster id. It returns -1 for an invalid zone or when the server is not in that zone;
        // with no selection, id 0 is searched.
        UEServerZoneInfo zoneinfo = GetZoneInfoByIndexInShow(zoneidx);
        if (zoneinfo == null)
            return -1;

        int origcluster = 0;
        if (SelectInfo != null)
            origcluster = SelectInfo.OrigClusterId;

        return zoneinfo.GetSelectIndex(origcluster);
    }

    /// <summary>
    /// 开始下载列表
    /// </summary>
    public void StartDownLoadServerLst()
    {
        // Marks this load as a dialog refresh. That limits the download to one try and, on
        // completion, refreshes the select dialog instead of advancing login.
        RefreshDlg = true;
        StartLoadServerList();
    }

    public void StartLoadServerList()
    {
        // Release cancels any pending retry and drops the downloader, so each load creates a new
        // one.
        Release();
        LoadingType = SERVER_LINK_LOAD_TYPE.LOADING;

        // Two cases read only the list embedded in Resources: the special game id, and when
        // grabbing files from the server is skipped.
        if (UEPlatform.Platform.GameID == UEPlatform.GAME_ID.SPECIAL)
        {
            LoadServerListFromLocal(false, true);
            return;
        }

        if (UESkipGrabCtrl.Get().SkipGrabFileFromServer)
        {
            LoadServerListFromLocal(false, true);
            return;
        }

        // The cache path and the remote URL end in the same file name, built by GetServerListName.
        string servername = GetServerListName();
        mServerPath = SERVERLIST_LOCAL_DIRECTORY + servername;
        mServerURL = Update.UEUpdate.GetNoticeAndServerListPath();

        // When the platform skips the download, the cached file is read without signature
        // verification.
        if (UEPlatform.Platform.SkipAccessServerList)
        {
            LoadServerListFromLocal(true);
            return;
        }

        if(mDownloader == null)
        {
            mDownloader = new Update.UEHttpDownLoadMan(SERVERLIST_LOCAL_DIRECTORY);
        }

        string url = mServerURL + servername;
        // 20 tries when a cached copy exists, otherwise -1; a dialog refresh overrides both with a
        // single try.
        int maxtry = (File.Exists(mServerPath))?20:-1;

        if (RefreshDlg)
            maxtry = 1;

        UEDownLoadParam param = new UEDownLoadParam();
        param.URL = url;
        param.FilePathName = mServerPath;
        param.MaxTry = maxtry;

        // A failed download only reports a data break point through SDKMan. The cached file, if
        // any, is still read and verified below, so an earlier list can still load.
        if (!mDownloader.DownLoadSynchronous(param))
        {
            SDKMan.GetInstance().DataBreakPoint("Game_Get_Server_List_Error");
        }        

        LoadServerListFromLocal();
    }
    
    /// <summary>
    /// Retries a failed load after an error box's OK set mReLoading. StartLoadServerList calls
    /// Release, which clears the flag, so each OK gives one retry.
    /// </summary>
    public void Tick()
    {
        if (!mReLoading)            
            return;

        StartLoadServerList();        
    }

    /// <summary>
    /// fromres reads the embedded resource; otherwise the cached file is read, verified unless
    /// skipverify is set.
    /// </summary>
    private void LoadServerListFromLocal(bool skipverify = false, bool fromres = false)
    {
        UELogMan.LogMsg("LoadServerListFromLocal - fromres: " + fromres.ToString());
        bool res = false;
        if(fromres)
        {
            res = ReadServerListInRes();
        }
        else
        {
            res = ReadServerList(skipverify);
        }
        
        // With a dialog refresh, success restores recent servers and redraws the select dialog if
        // it is open; without one, login moves to state 3.
        if (res)
        {
            UELogMan.LogMsg("LoadServerListFromLocal - loaded: " + res.ToString() + ", RefreshDlg: " + RefreshDlg.ToString());
            LoadingType = SERVER_LINK_LOAD_TYPE.FINISHED;
            if (RefreshDlg)
            {
                LoadServerSelectRecord();
                DlgServerSelect dlgservsel = UEGlobal.GetUIMan().GetDialog<DlgServerSelect>();
                if(null != dlgservsel && dlgservsel.IsShow())
                {
                    dlgservsel.SetInfo();
                }
                RefreshDlg = false;
            }            
            else
            {
                UELogin.Get().SetLoginState(3);
            }
        }
        else
        {
            // On failure the dialog is refreshed as well, from whatever zones remain after the
            // failed read, and an OK box is shown whose OK sets mReLoading for Tick.
            LoadingType = SERVER_LINK_LOAD_TYPE.ERROR;
            if (RefreshDlg)
            {
                LoadServerSelectRecord();
                DlgServerSelect dlgservsel = UEGlobal.GetUIMan().GetDialog<DlgServerSelect>();
                if (null != dlgservsel && dlgservsel.IsShow())
                {
                    dlgservsel.SetInfo();
                }
                RefreshDlg = false;
            }
            // The ERROR_EMOTION text is split on ';' with empty parts dropped and passed as the
            // message box parameter; null text passes null.
            object param = null;
            string errString = UEGlobal.GetString("ERROR_EMOTION");
            if (errString != null)
            {
                param = errString.Split(new string[] { ";" }, System.StringSplitOptions.RemoveEmptyEntries);
            }
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, UEGlobal.GetString("ERROR_SERVER_LIST_TEXT"), UEGlobal.GetString("ERROR_SERVER_LIST_TITLE"), OnClickErrMessage, param);
        }
    }

    /// <summary>
    /// Same success path as LoadServerListFromLocal for the embedded list. On failure it shows a
    /// separate message and does not refresh the dialog.
    /// </summary>
    private void LoadServerListFromResources()
    {
        if (ReadServerListInRes())
        {
            LoadingType = SERVER_LINK_LOAD_TYPE.FINISHED;
            if (RefreshDlg)
            {
                LoadServerSelectRecord();
                DlgServerSelect dlgservsel = UEGlobal.GetUIMan().GetDialog<DlgServerSelect>();
                if (null != dlgservsel && dlgservsel.IsShow())
                {
                    dlgservsel.SetInfo();
                }
                RefreshDlg = false;
            }
            else
            {
                UELogin.Get().SetLoginState(3);
            }            
        }
        else
        {
            LoadingType = SERVER_LINK_LOAD_TYPE.ERROR;
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, UEGlobal.GetString("ERROR_SERVER_LIST_SEPECIAL_TEXT"), 
                UEGlobal.GetString("ERROR_SERVER_LIST_SEPECIAL_TITLE"), OnLoadErrorFromRes);
        }
    }

    /// <summary>
    /// Reads the embedded text asset, cuts everything from the signature marker onward and parses
    /// the rest; no signature check is made. A missing asset returns false after the lists were
    /// already cleared.
    /// </summary>
    private bool ReadServerListInRes()
    {
        ClearListInfo();
        TextAsset ta = Resources.Load(RESOURCES_SERVERLIST_PATHNAME) as TextAsset;
        if (null == ta)
        {
            return false;
        }

        string assetdata = UTF8Encoding.UTF8.GetString(ta.bytes);
        if (!String.IsNullOrEmpty(assetdata))
        {
            // The marker includes its trailing newline, so a marker without one is not found and
            // the whole text is parsed.
            int signindex = assetdata.IndexOf("-----BEGIN ELEMENT SIGNATURE-----\n");

            if (signindex != -1)
                assetdata = assetdata.Substring(0, signindex);
        }
        byte[] data = UTF8Encoding.UTF8.GetBytes(assetdata);
        return LoadFromBytes(data);
    }

    /// <summary>
    /// A missing file returns false without clearing the current lists. Verification covers the
    /// whole file, signature block included, before the block is cut off for parsing.
    /// </summary>
    private bool ReadServerList(bool skipverify = false)
    {
        if (!File.Exists(mServerPath))
        {
            UELogMan.LogError("ReadServerList error no serverlist file in local! " + mServerPath);
            return false;
        }

        if (!skipverify)
        {
            bool verifyResult = UESignature.VerifyFile(mServerPath);
            if (!verifyResult)
            {
                UELogMan.LogError("VerifyFile server list error! " + mServerPath);
                return false;
            }
        }
        
        string data = System.IO.File.ReadAllText(mServerPath, System.Text.Encoding.UTF8);
        int signindex = data.IndexOf("-----BEGIN ELEMENT SIGNATURE-----\n");

        if (signindex != -1)
            data = data.Substring(0, signindex);

        return LoadFromBytes(UTF8Encoding.UTF8.GetBytes(data));
    }

    /// <summary>
    /// Parses every line from the third on as one server row. ret is ANDed per row, so one bad row
    /// makes the result false while the other rows stay loaded. An exception returns false, keeps
    /// the rows already added and skips the sorting.
    /// </summary>
    private bool LoadFromBytes(byte[] bytes)
    {
        ClearListInfo();
        if (null == bytes)
            return false;

        bool ret = true;

        UETextFile file = new UETextFile(Encoding.UTF8);
        if (!file.OpenMem(bytes, OPEN_MODE.OPEN_READ))
        {
            file.Close();
            return false;
        }

        try
        {
            // The first two lines are read and discarded.
            file.ReadLine();
            file.ReadLine();
            //Lines after second
            string info = file.ReadLine();
            while (info != null)
            {
                ret &= CreateServerList(info);
                info = file.ReadLine();
            }
            // Shown zones are picked before sorting, then both lists are sorted by ZoneID
            // separately, so shown indexes follow zone order.
            ProcessInShow();
            mLstServerInfo.Sort(UEServerZoneInfo.SortByID);
            mLstInShow.Sort(UEServerZoneInfo.SortByID);            
        }
        catch(Exception ex)
        {
            UELogMan.LogError("Load server list error:" + ex.ToString());
            return false;
        }
        finally
        {
            file.Close();
        }
        return ret;
    }

    /// <summary>
    /// Copies by reference every zone that CanHide reports as not hideable, so the recommended zone
    /// is always shown.
    /// </summary>
    private void ProcessInShow()
    {
        for (int i = 0; i < mLstServerInfo.Count; i++)
        {
            if (!mLstServerInfo[i].CanHide())
            {
                mLstInShow.Add(mLstServerInfo[i]);
            }
        }
    }

    /// <summary>
    /// Parses one tab-separated row. Field 0 is ignored, then come name, cluster id, original
    /// cluster id, zone id and zone name, an inter-service flag only when the row has more than 11
    /// fields, then hide flag, state, new flag, recommend flag, address and ports. Bad ids or bools
    /// return false, and bool.TryParse accepts true and false in any letter case.
    /// </summary>
    private bool CreateServerList(string data)
    {
        string[] serstr = data.Split(new string[] { "\t" }, StringSplitOptions.None);
        if (null == serstr || serstr.Length < 11)
        {
            UELogMan.LogError("add serverlist error CreateServerList error null == serstr || serstr.Length < 10 :" + data);
            return false;
        }

        try
        {
            int index = 1;
            string servername = serstr[index++];

            int clusterid = 0;
            if (!int.TryParse(serstr[index++], out clusterid))
            {
                UELogMan.LogError("load serverlist error serverid is not int in " + data);
                return false;
            }

            int origclusterid = 0;
            if (!int.TryParse(serstr[index++], out origclusterid))
            {
                UELogMan.LogError("load serverlist error orig_serverid is not int in " + data);
                return false;
            }

            int zoneid = 0;
            if (!int.TryParse(serstr[index++], out zoneid))
            {
                UELogMan.LogError("load serverlist error zoneid is not int in " + data);
                return false;
            }

            string zonename = serstr[index++];

            bool interservice = false;
            // The extra column shifts every later field by one; for example, a 12-field row reads
            // inter-service from field 6 and hide from field 7.
            if(serstr.Length > 11)
            {
                if (!bool.TryParse(serstr[index++], out interservice))
                {
                    UELogMan.LogError("load serverlist error isinterservice is not bool in " + data);
                    return false;
                }
            }

            bool serhide = false;
            if (!bool.TryParse(serstr[index++], out serhide))
            {
                UELogMan.LogError("load serverlist error sevhide is not bool in " + data);
                return false;
            }

            // Unlike the TryParse calls around it, int.Parse throws on bad input; the outer catch
            // turns that into false.
            int servstate = int.Parse(serstr[index++]);

            bool servernew = false;
            if (!bool.TryParse(serstr[index++], out servernew))
            {
                UELogMan.LogError("load serverlist error servernew is not bool in " + data);
                return false;
            }

            bool recommand = false;
            if (!bool.TryParse(serstr[index++], out recommand))
            {
                UELogMan.LogError("load serverlist error recommand is not bool in " + data);
                return false;
            }

            string serveraddress = serstr[index++];
            string serverports = serstr[index++];
            
            // A zone is created by the first row carrying its id. Its name, and for the
            // recommended zone the IPv6 address and port, come from that row only.
            UEServerZoneInfo recordzone = GetZoneInfoByZoneID(zoneid);
            if(recordzone == null)
            {
                recordzone = new UEServerZoneInfo();
                recordzone.ZoneID = zoneid;
                recordzone.ZoneName = zonename;
                recordzone.IsRecommand = (zoneid == RECOMMAND_ZONE_ID);
                mLstServerInfo.Add(recordzone);
                if (recordzone.IsRecommand)
                {
                    mRecommondZone = recordzone;
                    // One fixed address value is treated as no IPv6 address and stored as empty.
                    recordzone.IPV6Ip = serveraddress == "192.168.1.1" ? string.Empty : serveraddress;
                    if (!string.IsNullOrEmpty(serverports))
                    {
                        try
                        {
                            int temp = 0;
                            // A non-numeric port string leaves IPV6Port at 0.
                            if (int.TryParse(serverports, out temp))
                            {
                                recordzone.IPV6Port = temp;
                            }
                        }
                        catch(Exception ex)
                        {
                            UELogMan.LogException(ex);
                        }
                    }
                }
            }
            
            // Rows with a cluster id of 0 or less only make sure their zone exists and add no
            // server.
            if (clusterid > 0)
            {
                UEServerInfo serverinfo = new UEServerInfo(recordzone);

                serverinfo.ServerName = servername;
                serverinfo.IsNew = servernew;
                serverinfo.SevState = (SERVER_STATE)servstate;
                serverinfo.Recommand = recommand;
                serverinfo.ServerAddress = serveraddress;
                serverinfo.IsHide = serhide;
                serverinfo.IsInterService = interservice;
                // A port string rejected by SetPorts fails the row, after its zone may already
                // have been created.
                if (!serverinfo.SetPorts(serverports))
                {
                    return false;
                }

                serverinfo.ServerClusterId = clusterid;
                serverinfo.OrigClusterId = origclusterid;
                // Inter-service or hidden servers go to the zone's hide list, which only
                // IsCrossServer and the includehide lookups search; the rest are visible and
                // selectable.
                if(interservice || serhide)
                {
                    recordzone.AddHideInfo(serverinfo);
                }
                else
                {
                    recordzone.AddServerInfo(serverinfo);
                }

                // The name match is exact and case-sensitive, and a later billing row replaces an
                // earlier one.
                if(serverinfo.ServerName.Equals(BILLING_NAME))
                {
                    mBillingServer = serverinfo;
                }
            }
        }
        catch (Exception ex)
        {
            UELogMan.LogException(ex);
            return false;
        }

        return true;
    }

    public int Createrolebegin;
    public int Createroleend;
    public bool IsReturnServer;

    /// <summary>
    /// Only OK schedules a retry; any other button leaves the ERROR state in place.
    /// </summary>
    private void OnClickErrMessage(DlgMsgBox.MB_BUTTON whickBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (whickBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            mReLoading = true;
        }
    }

    /// <summary>
    /// Sets the same retry flag, for the message box about the embedded list.
    /// </summary>
    private void OnLoadErrorFromRes(DlgMsgBox.MB_BUTTON whickBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (whickBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            mReLoading = true;
        }
    }

    /// <summary>
    /// The name is UEUpdate.GameName plus .txt, used both in the download URL and as the local
    /// cache file.
    /// </summary>
    private string GetServerListName()
    {
        string gamename = Update.UEUpdate.GameName;
        gamename += ".txt";
        return gamename;
    }

    /// <summary>
    /// Persistent data folder with a trailing slash, so the list name can be appended directly.
    /// </summary>
    private static string SERVERLIST_LOCAL_DIRECTORY = BelraVex.BelraVexRoot.PersistentDataPath + "/";
    /// <summary>
    /// Given without a file extension, as Resources.Load expects.
    /// </summary>
    private static string RESOURCES_SERVERLIST_PATHNAME = "ServerList/jymf";
    //////////////////兼容之前版本格式
    public class ServerRecordInfo
    {
        public int ClusterID;
        public int OrigClusterID;
        public string ServerName;
    }
    /// <summary>
    /// The same limit applies when reading slots and when trimming before a save.
    /// </summary>
    private const int SERVER_RECORD_MAX = 5;
    /// <summary>
    /// Each key pattern takes the slot index; for example, ServerID_0 through ServerID_4.
    /// </summary>
    private const string RECORD_FORMAT_CLUSTER_ID = "ServerID_{0}";
    private const string RECORD_FORMAT_ORIG_CLUSTER_ID = "ServerOrigID_{0}";
    private const string RECORD_FORMAT_SERVER_NAME = "ServerName_{0}";

    /// <summary>
    /// The zone with this id is never hidden, supplies the IPv6 endpoint and is kept in
    /// mRecommondZone.
    /// </summary>
    private static int RECOMMAND_ZONE_ID = 1;
    private static string BILLING_NAME = "billing";

    /// <summary>
    /// Every parsed zone, hidden or not, sorted by ZoneID after a successful parse.
    /// </summary>
    private List<UEServerZoneInfo> mLstServerInfo = new List<UEServerZoneInfo>();    
    /// <summary>
    /// Zones that CanHide reports as not hideable. LoadServerSelectRecord rebuilds index 0 with
    /// recent and recommended servers.
    /// </summary>
    private List<UEServerZoneInfo> mLstInShow = new List<UEServerZoneInfo>();    

    /// <summary>
    /// Recent server records, oldest first, at most SERVER_RECORD_MAX after a save.
    /// </summary>
    private List<ServerRecordInfo> mLstSaveInfo = new List<ServerRecordInfo>();

    private UEServerZoneInfo mRecommondZone = null;

    private UEHttpDownLoadMan mDownloader = null;
    private string mServerPath = string.Empty;
    private string mServerURL = string.Empty;

    /// <summary>
    /// Set by an error box's OK and consumed by Tick.
    /// </summary>
    private bool mReLoading = false;
    private UEServerInfo mBillingServer = null;
};

/// <summary>
/// A zone's servers are split into a visible list, used for indexes and selection, and a hide list
/// for hidden and inter-service servers.
/// </summary>
public class UEServerZoneInfo
{
    private List<UEServerInfo> mLstServerInfo = new List<UEServerInfo>();
    private List<UEServerInfo> mLstHideInfo = new List<UEServerInfo>();

    public UEServerZoneInfo()
    {

    }    

    public int ZoneID
    {
        get;
        set;
    }

    public string ZoneName
    {
        get;
        set;
    }

    public bool Hide
    {
        get;
        set;
    }

    public bool IsRecommand
    {
        get;
        set;
    }

    public string IPV6Ip
    {
        get;
        set;
    }

    public int IPV6Port
    {
        get;
        set;
    }

    public List<UEServerInfo> LstServerInfo
    {
        get
        {
            return mLstServerInfo;
        }
    }

    /// <summary>
    /// Empties both lists and marks the zone hidden; ZoneID and the IPv6 values are kept.
    /// </summary>
    public void Release()
    {
        mLstHideInfo.Clear();
        mLstServerInfo.Clear();
        ZoneName = string.Empty;

        Hide = true;
    }

    /// <summary>
    /// The recommended zone is never hideable. Otherwise the zone is hideable when no visible entry
    /// has IsHide false, which includes an empty list; because CreateServerList sends hidden
    /// servers to the hide list, for zones it builds this means having no visible servers.
    /// </summary>
    public bool CanHide()
    {
        if (IsRecommand)
            return false;

        bool CanHide = true;
        for (int i = 0; i < mLstServerInfo.Count; i++)
        {
            if (!mLstServerInfo[i].IsHide)
            {
                CanHide = false;
                break;
            }
        }
        return CanHide;
    }

    public bool IsCrossServerInfo(int origClusterId)
    {
        if (mLstHideInfo.Count == 0)
            return false;

        for (int i = 0; i < mLstHideInfo.Count; i++)
        {
            if (mLstHideInfo[i].OrigClusterId == origClusterId)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Skips an entry that is already present by reference, which keeps the rebuilt recent zone
    /// free of duplicates; AddHideInfo has no such check.
    /// </summary>
    public void AddServerInfo(UEServerInfo info)
    {
        if (mLstServerInfo.Contains(info))
            return;

        mLstServerInfo.Add(info);
    }

    public void AddHideInfo(UEServerInfo info)
    {
        mLstHideInfo.Add(info);
    }

    /// <summary>
    /// Returns the index of the first visible server with this original id, or -1.
    /// </summary>
    public int GetSelectIndex(int origClusterId)
    {
        for (int i = 0; i < mLstServerInfo.Count; i++)
        {
            if (mLstServerInfo[i].OrigClusterId == origClusterId)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Copies this zone's recommended visible servers into info, such as the rebuilt first zone;
    /// both zones then hold the same server objects.
    /// </summary>
    public void AddServerInfoToRecommend(UEServerZoneInfo info)
    {
        for (int i = 0; i < mLstServerInfo.Count; i++)
        {
            if (mLstServerInfo[i].Recommand)
                info.AddServerInfo(mLstServerInfo[i]);
        }
    }

    /// <summary>
    /// Clears the recent flag on visible servers only.
    /// </summary>
    public void RemoveRecent()
    {
        for (int i = 0; i < mLstServerInfo.Count; i++)
        {
            mLstServerInfo[i].IsResentServer = false;
        }
    }

    /// <summary>
    /// The visible list is searched first, so a visible match wins over a hidden one with the same
    /// id.
    /// </summary>
    public UEServerInfo GetServerInfoByClusterID(int cluserid, bool includehide)
    {
        for (int i = 0; i < mLstServerInfo.Count; i++)
        {
            if (mLstServerInfo[i].ServerClusterId == cluserid)
            {
                return mLstServerInfo[i];
            }
        }

        if(includehide)
        {
            for (int i = 0; i < mLstHideInfo.Count; i++)
            {
                if (mLstHideInfo[i].ServerClusterId == cluserid)
                {
                    return mLstHideInfo[i];
                }
            }
        }
        return null;
    }

    public UEServerInfo GetServerInfoByOriginalClusterID(int origclusterid, bool includehide)
    {
        for (int i = 0; i < mLstServerInfo.Count; i++)
        {
            if (mLstServerInfo[i].OrigClusterId == origclusterid)
            {
                return mLstServerInfo[i];
            }
        }

        if (includehide)
        {
            for (int i = 0; i < mLstHideInfo.Count; i++)
            {
                if (mLstHideInfo[i].OrigClusterId == origclusterid)
                {
                    return mLstHideInfo[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Matches on OrigClusterId rather than on reference, and writes serveridx only on success.
    /// </summary>
    public bool GetServerInfoIndexInShow(UEServerInfo info, ref int serveridx)
    {
        if (info == null)
            return false;

        for (int i = 0; i < mLstServerInfo.Count; i++)
        {
            if(mLstServerInfo[i].OrigClusterId == info.OrigClusterId)
            {
                serveridx = i;
                return true;
            }
        }
        return false;
    }

    public UEServerInfo GetServerInfo(int index)
    {
        if (index < 0 || index >= mLstServerInfo.Count)
            return null;

        return mLstServerInfo[index];
    }

    /// <summary>
    /// Ascending ZoneID comparison for List.Sort, with equal ids comparing as 0; List.Sort does not
    /// keep the order of equal ids.
    /// </summary>
    public static int SortByID(UEServerZoneInfo leftinfo, UEServerZoneInfo rightinfo)
    {
        if (leftinfo.ZoneID < rightinfo.ZoneID)
            return -1;
        else if (leftinfo.ZoneID == rightinfo.ZoneID)
            return 0;
        else
            return 1;
    }
}
