/*
 * Lists the guild's red packets and handles picking one. OnInit reads the list from the red packet
 * manager, builds the scroll view, hides the receiver detail panel and loads the background.
 * Picking a cell stores its index and cell, then either asks the server to receive the packet or
 * queries its details. UpdateView rereads the list and reselects the stored cell. ShowDetail shows
 * the receiver panel and refreshes the stored cell, but only for a received packet that has
 * details.
 */
using UnityEngine;
using System.Collections.Generic;

class DlgRedPacketLeague : DlgPanel
{
    public DlgScrollView RedPacketDisplayView;

    /// <summary>
    /// Indexed by cell position in the callbacks, so it must match the count the scroll view was
    /// built with.
    /// </summary>
    private List<RedPacketInfo> LeagueRedPacketInfo;
    private DlgRedPacketDisplayCell _CurrentSelectedCell;
    /// <summary>
    /// -1 means nothing is selected. It is reset on every OnInit and whenever the list no longer
    /// reaches it.
    /// </summary>
    private int _CurrentSelectedIndex = -1;
    public UITexture Bg;
    public GameObject tips;
    public string BgPath = "Interface&Atlas&Textures&Texture_BG&Rename_Bg";

    public override void OnInit()
    {
        base.OnInit();
        _CurrentSelectedIndex = -1;
        UERedPacketMan redPacketMan = UEGlobal.GetRedPacketMan();
        if (redPacketMan == null)
            return;

        LeagueRedPacketInfo = redPacketMan.LeagueRedPacket();
        
        if (RedPacketDisplayView != null)
        {
            RedPacketDisplayView.Init(LeagueRedPacketInfo.Count, OnCreateScrollCell, OnSelectScrollCell);
            RedPacketDisplayView.UpdateView(-1);
        }
        // The detail panel stays hidden until ShowDetail finds a received packet with details.
        DlgRedPacketReceiver packetReceiver = UEGlobal.GetUIMan().GetDialog< DlgRedPacketReceiver>();
        if(packetReceiver != null)
        {
            packetReceiver.Show(false);
        }
        if (tips != null)
        {
            // The tips object stays visible until a cell is picked.
            tips.SetActive(true);
        }
        if (null != Bg && null == Bg.mainTexture)
        {
            UEGlobal.GetUIAsset(BgPath, MapTextureLoaded);
        }
        
    }

    void MapTextureLoaded(string str, object obj)
    {
        if (obj == null)
            return;

        Bg.mainTexture = obj as Texture;
    }

    public void UpdateView()
    {
        UERedPacketMan redPacketMan = UEGlobal.GetRedPacketMan();
        if (redPacketMan == null)
            return;

        LeagueRedPacketInfo = redPacketMan.LeagueRedPacket();
        if (LeagueRedPacketInfo == null)
            return;
        // Example: with index 5 stored and a refreshed list of 5 packets, the selection is cleared
        // and nothing is reselected.
        if (_CurrentSelectedIndex >= LeagueRedPacketInfo.Count)
        {
            _CurrentSelectedIndex = -1;
            _CurrentSelectedCell = null;
        }
        if(RedPacketDisplayView != null)
        {
            if(_CurrentSelectedIndex >= 0)
                RedPacketDisplayView.SelectCell(_CurrentSelectedIndex, true);
        }
        
    }

    public void ShowDetail()
    {
        // Each check returns silently: when nothing is selected, the entry is null, the packet is
        // unreceived or the receive details are missing.
        if (_CurrentSelectedIndex < 0)
            return;
        if (LeagueRedPacketInfo[_CurrentSelectedIndex] == null)
            return;

        if (!LeagueRedPacketInfo[_CurrentSelectedIndex].HasReceived())
            return;

        if (LeagueRedPacketInfo[_CurrentSelectedIndex].mReceivedInfo == null)
            return;

        DlgRedPacketReceiver packetReceiver = UEGlobal.GetUIMan().GetDialog<DlgRedPacketReceiver>();
        if (packetReceiver != null)
        {
            packetReceiver.Show(true);
        }
        if(packetReceiver != null)
        {
            packetReceiver.Init(LeagueRedPacketInfo[_CurrentSelectedIndex]);
        }
        if(_CurrentSelectedCell != null)
        {
            // Reinitialising the cell switches it to its opened layout with the received amount.
            _CurrentSelectedCell.Init(LeagueRedPacketInfo[_CurrentSelectedIndex]);
        }
    }

    void OnCreateScrollCell(DlgGridCell cell, int index)
    {
        DlgRedPacketDisplayCell info = cell as DlgRedPacketDisplayCell;
        
        if (info != null)
        {
            info.Init(LeagueRedPacketInfo[index]);
        }
    }

    void OnSelectScrollCell(DlgGridCell cell, int index)
    {
        DlgRedPacketDisplayCell info = cell as DlgRedPacketDisplayCell;
        // Index and cell are stored before the type check, so a cell of another type still moves
        // the selection and leaves _CurrentSelectedCell null.
        _CurrentSelectedIndex = index;
        _CurrentSelectedCell = info;

        if (tips != null)
        {
            tips.SetActive(false);
        }

        if (info != null && info.mInfo != null)
        {
            // An unreceived packet sends a receive request. A received one queries details with
            // the host player's CID, and nothing is sent when there is no host player.
            if (!info.mInfo.HasReceived())
            {
                UEC2SCmd.ReceiveRedPacket(info.mInfo.mRedPacketID);
            }
            else
            {
                UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
                if (hostPlayer == null)
                    return;
                UEC2SDlv.QueryRedPacketDetailInfo(hostPlayer.CID,info.mInfo.mRedPacketID);
               
            }
            
        }
       
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        UEUITools.ReleaseAsset(BgPath, MapTextureLoaded,true);
    }
}
