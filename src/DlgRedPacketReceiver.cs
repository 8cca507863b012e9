/*
 * Shows the receive details of one red packet: the sender, how many were received out of the
 * total, the LuckyDog name and amount, and a scroll list of receivers. Init returns before
 * touching any label when the packet or its details are missing, so the previous contents stay.
 */
using UnityEngine;
using System;

internal class DlgRedPacketReceiver : DlgChild
{
    public UISprite SenderAvatar;
    public UILabel SenderName;
    public UILabel ReceivedNum;
    public UILabel LuckyDogName;
    public UILabel LuckyDogAmount;
    public DlgScrollView RedPacketReceiverView;
    public RedPacketInfo mInfo;

    
    public void Init(RedPacketInfo info)
    {
        base.Init();
        if (info == null || info.mReceivedInfo == null)
        {
            return;

        }
        mInfo = info;
        if(SenderName != null)
        {
            SenderName.text = info.mSenderName;
        }
        
        if (ReceivedNum != null)
        {
            // Example: 3 of 10 received shows as 3/10.
            ReceivedNum.text = string.Empty + info.mReceivedInfo.mReceivedNum + "/" + info.mReceivedInfo.mTotalNum;
        }
   
        if (LuckyDogAmount != null)
        {
            LuckyDogAmount.text = string.Empty + info.mReceivedInfo.mLuckyDogAmount;
        }

        if (LuckyDogName != null)
        {
            LuckyDogName.text = info.mReceivedInfo.mLuckyDogName;
        }
        

        if(SenderAvatar != null)
        {
            UEUITools.SetSpriteName(SenderAvatar, UEPlayerUtil.GetHeadIcon(info.mReceivedInfo.mSenderProf, info.mReceivedInfo.mSenderGender));
        }

        if (RedPacketReceiverView != null)
        {
            // No select callback is passed, so rows do not react to picks. mInfo must stay set
            // while the view creates cells.
            RedPacketReceiverView.Init(info.mReceivedInfo.mReceiverList.Count, OnCreateScrollCell, null);
            RedPacketReceiverView.UpdateView(-1);
        }
        
    }

    void OnCreateScrollCell(DlgGridCell cell, int index)
    {
        DlgRedPacketReceiverCell cellInfo = cell as DlgRedPacketReceiverCell;
        if ( cellInfo != null)
        {
            cellInfo.Init(mInfo.mReceivedInfo.mReceiverList[index]);
        }
    }


}
