using GNET.Common;
using GNET.Rpcdata;

/// <summary>
/// The spread (referral) page of a leader: one cell for each player who bound the host's code,
/// with the online ones marked. The spread info reply and a new friend refresh it (UpdateUI).
/// </summary>
public class DlgGeneralize : DlgPanel
{
    public DlgScrollView ScrollView;
    public UILabel NoFollowerLabel;

    private RpcDataVector<SpreadMember> mFollowers;

    public override void OnInit()
    {
        base.OnInit();
        UpdateUI();
    }

    public void UpdateUI()
    {
        UeHostSpread spread = UEGlobal.GetSpreadInfo();
        mFollowers = spread != null ? spread.GetFollowers() : null;
        int count = mFollowers != null ? mFollowers.Count : 0;
        if (NoFollowerLabel != null)
        {
            NoFollowerLabel.gameObject.SetActive(count == 0);
        }
        if (ScrollView != null)
        {
            ScrollView.Init(count, OnCreateCell);
            ScrollView.UpdateView(-1);
        }
    }

    private void OnCreateCell(DlgGridCell item, int index)
    {
        DlgGeneralizeCell cell = item as DlgGeneralizeCell;
        if (cell != null && mFollowers != null && index < mFollowers.Count)
        {
            cell.SetData(mFollowers[index], IsOnline(mFollowers[index].roleid));
        }
    }

    // Whether the spread info reply listed the member among the online ones.
    public static bool IsOnline(long roleid)
    {
        UeHostSpread spread = UEGlobal.GetSpreadInfo();
        LongVector online = spread != null ? spread.GetOnlineMember() : null;
        return online != null && online.Contains(roleid);
    }
}
