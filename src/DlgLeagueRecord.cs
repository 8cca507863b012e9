/*
 * Lists the host league's message log. OnInit walks from the host league to its detail and then to
 * its league info. It then builds a scroll view sized to the message count, and OnCreateGridCell
 * fills each cell.
 */
using UnityEngine;
using GNET.Common;

// 帮派日记
public class DlgLeagueRecord : DlgPanel
{
    public DlgScrollView ScrollView;
    private RpcDataVector<GNET.Rpcdata.LeagueMessageInfo> mMessages;

    public override void OnInit()
    {
        base.OnInit();

        UELeague league = UEGlobal.GetHostLeague();
        // If any link in this chain is missing, the scroll view is never set up and stays empty.
        if (league == null)
        {
            return;
        }

        UELeagueDetail detail = league.GetDetail();
        if (detail == null)
        {
            return;
        }

        GNET.Rpcdata.LeagueInfo info = detail.GetLeagueInfo();
        if (info == null)
        {
            return;
        }

        mMessages = info.messages;

        if (null != ScrollView && mMessages != null)
        {
            ScrollView.Init(mMessages.Count, OnCreateGridCell, null);
            ScrollView.UpdateView();
        }
    }

    void OnCreateGridCell(DlgGridCell cell, int index)
    {
        GNET.Rpcdata.LeagueMessageInfo messageInfo = mMessages[index] as GNET.Rpcdata.LeagueMessageInfo;

        if (cell != null)
        {
            // The formatted message goes into the first UILabel found under the cell.
            UILabel label = cell.GetComponentInChildren<UILabel>();
            if (label != null)
            {
                string strContent = UELeagueUtils.FormatLeagueMessage(messageInfo, true);
                label.text = strContent;
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        mMessages = null;
    }
}
