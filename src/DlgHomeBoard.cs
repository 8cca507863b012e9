using System;
using System.Collections.Generic;
using UnityEngine;
using GNET;

/// <summary>
/// The board of a house: the messages its visitors left and the gift bags waiting (low, middle,
/// high) as HomeGetVisitorMessage_Re gives them. The host's own board tells the home land
/// whether gifts wait.
/// </summary>
public class DlgHomeBoard : DlgPanel
{
    public UILabel MessageCountLabel;
    public UILabel LastMessageLabel;
    public UILabel LowGiftLabel;
    public UILabel MiddleGiftLabel;
    public UILabel HighGiftLabel;

    private List<GNET.Rpcdata.VisitorMessage> mMessages = new List<GNET.Rpcdata.VisitorMessage>();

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
