/*
 * Hosts the red packet window with three tabs, each opening its own child panel: world, guild and
 * send. OnPostInit loads the tab titles from the string keys RedPacket_Tab1 to RedPacket_Tab3,
 * selects tab 0 and asks the server for guild packet brief info. Selecting a tab closes the other
 * children and opens the chosen one. Tick keeps red dots on the first two tabs.
 */
using UnityEngine;

public class DlgRedPacketMain : DlgPanel
{
    public enum TaskTab
    {
        Tab_World = 0,
        Tab_League,
        Tab_Send,
        Tab_Count,
    }

    public DlgTabView _gridViewTab;
    /// <summary>
    /// One slot per tab, indexed by TaskTab. A slot is null until its tab is first opened.
    /// </summary>
    private DlgPanel[] mChildDlgs;
    private int mShowTabIndex;

    public override void OnPostInit()
    {
        base.OnPostInit();
        string[] tabTitles = new string[(int)TaskTab.Tab_Count];
        for (int i = 0; i < tabTitles.Length; i++)
        {
            tabTitles[i] = UEGlobal.GetString("RedPacket_Tab" + (i + 1));
        }
        // Created before the tab view is initialised, because OnSelectTab returns early while the
        // array is null.
        mChildDlgs = new DlgPanel[3];
        _gridViewTab.Init(tabTitles, OnSelectTab);
        _gridViewTab.UpdateView(0);

        // The guild's packets come with the brief-info reply.
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            UEC2SDlv.QueryRedPacketBriefInfo(host.CID, (byte)RedPacketType.League);
        }
    }

    private void OnSelectTab(DlgGridCell item, int index)
    {
        if (mChildDlgs == null)
        {
            return;
        }
        mShowTabIndex = index;
        for (int i = 0; i < (int)TaskTab.Tab_Count;i++ )
        {
            // Closing comes before opening, so only the chosen child stays open. An index of 3 or
            // more closes every child and opens nothing.
            if (i != index)
                if (mChildDlgs[i] != null)
                    mChildDlgs[i].Close();
        }
        if (index == 0)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgRedPacketWorld>(false);
        }
        else if (index == 1)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgRedPacketLeague>(false);

        }
        else if (index == 2)
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgRedPacketSend>(false);
        }

    }

    public void ClickTab(TaskTab tabIndex)
    {
        if (_gridViewTab != null)
        {
            _gridViewTab.SelectCell((int) tabIndex, true);
        }
    }

    public override void Close()
    {
        base.Close();

        // Closes every child panel that has been opened from any tab.
        for (int i = 0; i < (int)TaskTab.Tab_Count; i++)
        {
            if (mChildDlgs[i] != null)
                mChildDlgs[i].Close();
        }
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        mChildDlgs = null;
    }

    public override void OperateCall(string str)
    {
        base.OperateCall(str);

        // str must be a decimal integer, for example "2" selects Tab_Send; int.Parse throws for
        // anything else.
        int index = int.Parse(str);
        ClickTab((TaskTab)index);
    }
    protected override void Tick()
    {
        base.Tick();

        UERedPacketMan redPacketMan = UEGlobal.GetRedPacketMan();
        if (redPacketMan == null)
            return;
        if (_gridViewTab != null)
        {
            // Refreshed every tick from the manager. The send tab has no red dot.
            _gridViewTab.GetCell(0).ShowRedPoint(redPacketMan.HasUnReceivedWorldPacket(), DlgButton.RedPointType.Red);
            _gridViewTab.GetCell(1).ShowRedPoint(redPacketMan.HasUnReceivedLeaguePacket(), DlgButton.RedPointType.Red);
        }
        
    }
}
