/*
 * A small pop-up that shows incoming chat messages one at a time while neither the main dialog nor
 * the chat dialog is shown, and not in the newbie instance. ShowMsg opens the tip and queues the
 * message, or hides the tip when it may not be shown. Tick drives a millisecond counter: a queued
 * message replaces the current one once it has shown for ShowTimeMin seconds, and the tip hides
 * itself when the counter reaches ShowTimeMax seconds with no new message. Hiding clears the queue
 * and the label.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlgChatTip : DlgPanel
{
    /// <summary>
    /// 显示信息的文本控件名
    /// </summary>
    public UILabel MsgLabel;
    public GameObject crossTweenNode;
    public int crossTweenGroupID = 1; //动画组ID
    /// <summary>
    /// 最短显示时间
    /// </summary>
    public int ShowTimeMin = 2;
    /// <summary>
    /// 最长显示时间
    /// </summary>
    public int ShowTimeMax = 10;
    private ChatMsg mCurMsg;
    Queue<ChatMsg> mMsg = new Queue<ChatMsg>();

    /// <summary>
    /// Counts milliseconds of frame time since the current message was shown. Its period is
    /// ShowTimeMax converted to milliseconds in OnInit.
    /// </summary>
    private UECounter mCounter;
    /// <summary>
    /// 显示聊天信息
    /// </summary>
    /// <param name="msg"></param>
    public static void ShowMsg(ChatMsg msg)
    {
        if (CanShowChatTip())
        {
            DlgChatTip tip = UEGlobal.GetUIMan().OpenDialog<DlgChatTip>(false);
            if (tip != null)
            {
                tip.AddMsg(msg);
            }
        }
        else
        {
            // When the tip may not be shown, the message is not queued, and an open tip is hidden
            // as well.
            UEGlobal.GetUIMan().HideDialog<DlgChatTip>();
        }
    }

    /// <summary>
    /// 根据当前状态判断是否需要显示Tip
    /// </summary>
    /// <returns></returns>
    private static bool CanShowChatTip()
    {
        DlgMain main = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (main != null && main.IsShow())
        {
            return false;
        }

        DlgChatMain chatMain = UEGlobal.GetUIMan().GetDialog<DlgChatMain>();
        if (chatMain != null && chatMain.IsShow())
        {
            return false;
        }

        //新手副本特殊需求：新手副本时不自动弹出聊天小弹窗
        if (UEPlayerUtil.IsHostInNewbieInstance())
        {
            return false;
        }

        return true;
    }
    public static void HideTip()
    {
        UEGlobal.GetUIMan().HideDialog<DlgChatTip>();
    }

    public override void OnInit()
    {
        base.OnInit();
        mCounter = new UECounter();
        // With the default ShowTimeMax of 10, the period is 10000 ms.
        mCounter.period = (uint)(ShowTimeMax * 1000);
    }

    private void AddMsg(ChatMsg msg)
    {
        if (mMsg != null)
        {
            mMsg.Enqueue(msg);
        }
    }

    /// <summary>
    /// 设置聊天文本
    /// </summary>
    /// <param name="msg"></param>
    private void SetChatMsg(string msg)
    {
        if (MsgLabel != null)
        {
            MsgLabel.text = msg;
        }
    }

    /// <summary>
    /// 每帧都调用
    /// </summary>
    protected override void Tick()
    {
        base.Tick();
        if (mCounter != null)
        {
            // Each frame's deltaTime is added in whole milliseconds, so 0.016 s adds 16.
            mCounter.IncCounter((uint)(Time.deltaTime * 1000));
            // Once the period is reached, the counter is reset and the tip hides. With defaults,
            // the last message stays for about 10 s.
            if (mCounter.IsFull())//time + max
            {
                mCounter.Reset(false);
                Hide();
                return;
            }

            if (mMsg != null && mMsg.Count > 0)
            {
                // The first message shows immediately. After that, with ShowTimeMin 2, each queued
                // message waits until the current one has been up for more than 2000 ms.
                if (mCurMsg == null || mCounter.counter > ShowTimeMin * 1000)
                {
                    mCurMsg = mMsg.Dequeue();
                    if (mCurMsg != null)
                    {
                        //显示信息
                        string msg = UEChatMan.GetChannelMsgWithColor(mCurMsg.channel, UEChatMan.GetChannelName(mCurMsg.channel))
                            + (string.IsNullOrEmpty(mCurMsg.GetShowPlayerName(false,true)) ? string.Empty : mCurMsg.GetShowPlayerName(false,true) + ":")
                            + UEChatMan.GetChannelMsgWithColor(mCurMsg.channel, UEChatMan.ChangeMsgToText(mCurMsg.msg));
						
                        SetChatMsg(msg);
                        // Resetting here gives each new message its full minimum and maximum
                        // display time.
                        mCounter.Reset(false);

                        // Cross-channel messages additionally play the tween group
                        // crossTweenGroupID on crossTweenNode.
                        if (mCurMsg.channel == UENetDef.ChatChannel.CROSS && crossTweenNode != null)
                        {
                            UEUITools.PlayTween(crossTweenNode, crossTweenGroupID);
                        }

                    }
                }
            }
        }
    }

    public override void OnHide()
    {
        base.OnHide();
        Clear();
    }
    private void Clear()
    {
        if(mMsg != null)
        {
            mMsg.Clear();
        }
        mCurMsg = null;
        SetChatMsg(string.Empty);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Nulling the queue makes the null checks in AddMsg and Tick skip it after destruction.
        mMsg = null;
    }
}
