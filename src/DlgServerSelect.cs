/*
 * Lets the player pick a zone and then a server in that zone. SetInfo fills the zone list from the
 * server manager's visible zones, then loads the servers of the selected zone. Clicking a zone
 * only changes mTempSelectZone and reloads the servers. Clicking a server saves both zone and
 * server to the manager, refreshes the login dialog and hides this panel. The refresh button asks
 * the manager to download the list again and is enabled only when the manager allows it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgServerSelect : DlgPanel
{
    public const int MAX_INFO_COUNT = 10;

    public DlgScrollView ServerZoneScroll;
    public DlgScrollView ServerInfoScroll;
    public DlgButton RefreshButton;

    UEServerMan mServerMan = null;
    /// <summary>
    /// The zone being browsed; it is written to the manager only when a server is chosen in
    /// SetSelectInfo.
    /// </summary>
    int mTempSelectZone = 0;

    public override void OnInit()
    {
        base.OnInit();

        if (null != RefreshButton)
        {
            RefreshButton.SetOnClickCallback(OnRefreshServerLst);
        }
    }

    public override void OnCreate()
    {
        base.OnCreate();

        if (mServerMan == null)
        {
            mServerMan = UEGlobal.GetServerListMan();
        }
    }

    public override void OnClose()
    {
        base.OnClose();

        // Closing with no server chosen falls back to server 0 of zone 0. That also goes through
        // SetSelectInfo, which hides the panel.
        if (mServerMan.SelectInfo == null)
        {
            mTempSelectZone = 0;
            SetSelectInfo(0);
        }
        else
        {
            DlgLogin login = UEGlobal.GetUIMan().GetDialog<DlgLogin>();
            if (null != login)
            {
                login._mainLogin.Show();
            }

            Hide();
        }
    }

    public void SetInfo()
    {
        if (mServerMan == null)
        {
            mServerMan = UEGlobal.GetServerListMan();
        }

        List<UEServerZoneInfo> lstZone = mServerMan.GetShowZoneLst();
        mTempSelectZone = mServerMan.SelectServerZone;
        // An empty zone list is logged and leaves both scroll views as they were.
        if (lstZone.Count == 0)
        {
            BelraVex.UELogMan.LogError("dlgserverselect setinfo info is empty!", BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }

        // Zone cells have no create callback; SetZoneInfo writes their names afterwards.
        ServerZoneScroll.Init(lstZone.Count, null, OnSelectZoneInfo);
        ServerZoneScroll.UpdateView();

        // 区
        for (int i = 0; i < lstZone.Count; ++i)
        {
            SetZoneInfo(i, lstZone[i]);
        }

        //服
        UEServerZoneInfo zoneInfo = mServerMan.GetZoneInfoByIndexInShow(mTempSelectZone);
        SetServerInfo(zoneInfo);

        // 更新区的选中框
        ServerZoneScroll.SelectCell(mTempSelectZone, false);

        // 刷新按钮状态
        SetRefreshState();
    }

    void OnSelectZoneInfo(DlgGridCell cell, int index)
    {
        mTempSelectZone = index;
        UEServerZoneInfo zoneInfo = mServerMan.GetZoneInfoByIndexInShow(index);
        SetServerInfo(zoneInfo);
    }

    protected void SetZoneInfo(int index, UEServerZoneInfo zoneinfo)
    {
        // Indices outside the created cells are ignored, and a null zone hides its cell instead of
        // naming it.
        if (index < 0 || index >= ServerZoneScroll.GetCellCount())
        {
            return;
        }

        DlgGridCell cell = ServerZoneScroll.GetCell(index);
        if (null == cell)
        {
            return;
        }

        if (zoneinfo == null)
        {
            cell.Hide();
            return;
        }

        cell.Show();

        UILabel labelName = cell.GetCellComponent<UILabel>(0);
        if (null == labelName)
        {
            return;
        }

        labelName.text = zoneinfo.ZoneName;
    }

    void OnSelectServerInfo(DlgGridCell cell, int index)
    {
        SetSelectInfo(index);
    }

    void SetSelectInfo(int index)
    {
        // The browsed zone and the clicked index are stored before the login dialog is told to
        // refresh its server display.
        mServerMan.SelectServerZone = mTempSelectZone;
        mServerMan.SelectServerIdx = index;
        mServerMan.SetSelectID(mTempSelectZone, index);

        DlgLogin login = UEGlobal.GetUIMan().GetDialog<DlgLogin>();

        if (null != login)
        {
            login.SetServerInfo();
            login._mainLogin.Show();
        }

        Hide();
    }
    
    protected void SetServerInfo(UEServerZoneInfo zoneinfo)
    {
        if (zoneinfo == null)
        {
            // A null zone hides every server cell, leaving the list empty.
            ResetServerInfo();
            return;
        }

        int count = zoneinfo.LstServerInfo.Count;

        ServerInfoScroll.Init(count, null, OnSelectServerInfo);
        ServerInfoScroll.UpdateView();

        for (int i = 0; i < count; i++)
        {
            // Cells that are not DlgServerListCell are hidden instead of filled.
            DlgServerListCell cell = ServerInfoScroll.GetCell(i) as DlgServerListCell;
            if (null == cell)
            {
                ServerInfoScroll.GetCell(i).Hide();
                continue;
            }

            cell.SetInfo(zoneinfo.GetServerInfo(i));
        }

        // Highlights the server index the manager remembers for this zone.
        ServerInfoScroll.SelectCell(mServerMan.GetSelectIndex(mTempSelectZone), false);
    }

    protected void ResetServerInfo()
    {
        for (int i = 0; i < ServerInfoScroll.GetCellCount(); ++i)
        {
            DlgServerListCell cell = ServerInfoScroll.GetCell(i) as DlgServerListCell;

            if (null != cell)
            {
                cell.Hide();
            }
        }
    }

    void SetRefreshState()
    {
        if (null == RefreshButton)
        {
            return;
        }

        if (mServerMan != null && mServerMan.CanRefresh())
        {
            RefreshButton.enabled = true;
        }
        else
        {
            RefreshButton.enabled = false;
        }
    }


    public void OnRefreshServerLst()
    {
        if (mServerMan != null)
        {
            // Only starts the download; this method does not rebuild the lists here.
            mServerMan.StartDownLoadServerLst();
        }
    }
}
