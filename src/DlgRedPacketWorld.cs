/*
 * Lists the host's world red packets from the red packet manager in a scroll view. Selecting a
 * cell stores its index and cell, then sends a claim command for unclaimed packets or a detail
 * query for claimed ones. ShowDetail then uses that stored selection to open the receiver dialog
 * and refresh the cell. UpdateView fetches the list again and keeps the stored index within range.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GNET;


class DlgRedPacketWorld : DlgPanel
{
    #region ExtraNum
    public DlgScrollView RedPacketDisplayView;
    public UITexture Bg;
    public string BgPath = "Interface&Atlas&Textures&Texture_BG&Rename_Bg";
    #endregion
    #region Attributes
    /// <summary>
    /// A value of -1 means nothing is selected. ShowDetail does nothing while it stays below 0.
    /// </summary>
    int _CurrentSelectedIndex = -1;
    List<RedPacketInfo> WorldRedPacketInfo; //world红包数据

    /// <summary>
    /// This is the cell chosen with _CurrentSelectedIndex. ShowDetail calls Init on it again after
    /// the packet's receive info arrives.
    /// </summary>
    DlgRedPacketDisplayCell _CurrentSelectedCell;
    #endregion
    public GameObject tips;

    #region Init
    public override void OnInit()
    {
        base.OnInit();
        _CurrentSelectedIndex = -1;
        UERedPacketMan RedPacketMan = UEGlobal.GetRedPacketMan();
        if (RedPacketMan == null)
            return;
        // The scroll view is sized from this list's count, and OnCreateScrollCell indexes the same
        // list by cell index.
        WorldRedPacketInfo = RedPacketMan.WorldRedPacket();
        if (RedPacketDisplayView != null)
        {
            RedPacketDisplayView.Init(WorldRedPacketInfo.Count, OnCreateScrollCell, OnSelectScrollCell);
            RedPacketDisplayView.UpdateView(-1); 
        }
        // Any receiver dialog left open is hidden when this panel starts, and the hint object is
        // shown until a cell is picked.
        DlgRedPacketReceiver ReceiverDLg = UEGlobal.GetUIMan().GetDialog<DlgRedPacketReceiver>();
        if (ReceiverDLg != null)
        {
            ReceiverDLg.Show(false);
        }
        if (tips != null)
        {
            tips.SetActive(true);
        }
        if (null != Bg && null == Bg.mainTexture)
        {
            UEGlobal.GetUIAsset(BgPath, MapTextureLoaded);
        }
    }
    void MapTextureLoaded(string str, object obj)
    {
        if (obj == null) return;
        Bg.mainTexture = obj as Texture;
    }

    public void UpdateView()
    {
        UERedPacketMan RedPacketMan = UEGlobal.GetRedPacketMan();
        if (RedPacketMan == null)
            return;
        WorldRedPacketInfo = RedPacketMan.WorldRedPacket();
        if (WorldRedPacketInfo == null)
        {
            return;
        }
        // If the fresh list is shorter than the stored index, the selection is dropped so that
        // later indexing stays in range. For example, index 4 with 3 packets goes back to -1.
        if (_CurrentSelectedIndex >= WorldRedPacketInfo.Count)
        {
            _CurrentSelectedIndex = -1;
            _CurrentSelectedCell = null;
        }
        if (RedPacketDisplayView != null)
        {            
            if (_CurrentSelectedIndex >= 0)
            {
                RedPacketDisplayView.SelectCell(_CurrentSelectedIndex, true);     
            }
        }       
    }

    public void ShowDetail()//已抢红包
    { 
        if (_CurrentSelectedIndex < 0)
        {
            return;
        }
        if (WorldRedPacketInfo[_CurrentSelectedIndex]==null)
        { 
            return;
        }
        // Each guard leaves the dialogs untouched unless the selected packet exists, has been
        // received and already carries its receive info.
        if (!WorldRedPacketInfo[_CurrentSelectedIndex].HasReceived())
        { 
            return;
        }
        if (WorldRedPacketInfo[_CurrentSelectedIndex].mReceivedInfo == null)
        {
            return;
        }
        DlgRedPacketReceiver ReceiverDLg = UEGlobal.GetUIMan().GetDialog<DlgRedPacketReceiver>();
        if (ReceiverDLg != null)
        {
            // The receiver dialog is shown first and then given the packet. The selected cell is
            // then initialized again so that it matches the updated info.
            ReceiverDLg.Show(true);
        }
        if (ReceiverDLg != null)
        {
            ReceiverDLg.Init(WorldRedPacketInfo[_CurrentSelectedIndex]);
        }
        if (_CurrentSelectedCell != null)
        {
            _CurrentSelectedCell.Init(WorldRedPacketInfo[_CurrentSelectedIndex]);
        }
    }
   
    void OnCreateScrollCell(DlgGridCell cell, int index)//小红包初始化
    {
        DlgRedPacketDisplayCell displayCell = cell as DlgRedPacketDisplayCell;
        if (displayCell != null)
        {
            displayCell.Init(WorldRedPacketInfo[index]);   
        }
    }
    
    void OnSelectScrollCell(DlgGridCell cell, int index)//小红包选中
    {
        DlgRedPacketDisplayCell displayCell = cell as DlgRedPacketDisplayCell;
        _CurrentSelectedIndex = index;
        _CurrentSelectedCell = displayCell;
        if (tips != null)
        {
            tips.SetActive(false);
        }
        if (displayCell != null && displayCell.mInfo != null)
        {
            // An unclaimed packet sends the claim request by its ID. A claimed one asks for its
            // details under the host's CID, and the host player must exist for that.
            if (!displayCell.mInfo.HasReceived())//未抢红包时，发领取红包协议
            {
                UEC2SCmd.ReceiveRedPacket(displayCell.mInfo.mRedPacketID);//领取世界红包
            }
            else
            {
                UEHostPlayer HostPlayer = UEGlobal.GetHostPlayer();
                if (HostPlayer == null)
                    return;
                UEC2SDlv.QueryRedPacketDetailInfo(HostPlayer.CID, displayCell.mInfo.mRedPacketID);
            }
        }
      
    }
    #endregion
    protected override void OnDestroy()
    {
        base.OnDestroy();
        UEUITools.ReleaseAsset(BgPath, MapTextureLoaded);
    }
}
