using System;
using System.Collections.Generic;
using UnityEngine;
using GNET;

/// <summary>
/// The board of a house: the messages its visitors left and the gift bags waiting (low, middle,
/// high) as HomeGetVisitorMessage_Re gives them. The host's own board tells the home land
/// whether gifts wait. Opening it asks for the messages of the house the host is in, or of its own
/// house elsewhere; SendBtn leaves the message typed in MessageInput there.
/// </summary>
public class DlgHomeBoard : DlgPanel
{
    public UILabel MessageCountLabel;
    public UILabel LastMessageLabel;
    public UILabel LowGiftLabel;
    public UILabel MiddleGiftLabel;
    public UILabel HighGiftLabel;
    public UIInput MessageInput;
    public DlgButton SendBtn;

    private List<GNET.Rpcdata.VisitorMessage> mMessages = new List<GNET.Rpcdata.VisitorMessage>();

    public override void OnInit()
    {
        base.OnInit();
        if (SendBtn != null)
        {
            SendBtn.SetOnClickCallback(OnSendBtnClick);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        UEC2SDlv.GetHomeVisitorMessage(GetOwnerId(), UEGlobal.GetHostPlayerID());
    }

    private static long GetOwnerId()
    {
        UEHomeLandMan man = UEGlobal.GetHomelandMan();
        return man != null && man.CurrentHouseOwnerId != 0 ? man.CurrentHouseOwnerId : UEGlobal.GetHostPlayerID();
    }

    private void OnSendBtnClick()
    {
        string text = MessageInput != null ? MessageInput.value : string.Empty;
        long owner = GetOwnerId();
        UEC2SDlv.SetHomeVisitorMessage(owner, UEGlobal.GetHostPlayerID(), text, 0);
        UEC2SDlv.GetHomeVisitorMessage(owner, UEGlobal.GetHostPlayerID());
    }

    /// <summary>resData null (a reply of another type) shows an empty board.</summary>
    public void Refresh(HomeGetVisitorMessage_Re resData)
    {
        mMessages.Clear();
        int low = 0, middle = 0, high = 0;
        if (resData != null)
        {
            if (resData.message_vector != null)
            {
                mMessages.AddRange(resData.message_vector);
            }
            low = resData.low;
            middle = resData.middle;
            high = resData.high;
            UEHomeLandMan man = UEGlobal.GetHomelandMan();
            if (man != null && man.CurrentHouseOwnerId == UEGlobal.GetHostPlayerID())
            {
                man.SetHostGiftCount(low + middle + high);
            }
        }
        if (MessageCountLabel != null)
        {
            MessageCountLabel.text = mMessages.Count.ToString();
        }
        if (LastMessageLabel != null)
        {
            LastMessageLabel.text = mMessages.Count > 0 && mMessages[mMessages.Count - 1].msg != null
                ? UEDataUtil.UnmarshalString(mMessages[mMessages.Count - 1].msg) : string.Empty;
        }
        if (LowGiftLabel != null) LowGiftLabel.text = low.ToString();
        if (MiddleGiftLabel != null) MiddleGiftLabel.text = middle.ToString();
        if (HighGiftLabel != null) HighGiftLabel.text = high.ToString();
    }
}
