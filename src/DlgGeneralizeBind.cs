using GNET.Rpcdata;
using UnityEngine;

/// <summary>
/// The spread (referral) page of a new player: the code of the player who invited the host is typed
/// and bound (UeHostSpread.BindSpreadCode); once bound, the leader's cell shows instead of the input.
/// The spread info reply and a new friend refresh it (UpdateUI).
/// </summary>
public class DlgGeneralizeBind : DlgPanel
{
    public UIInput CodeInput;
    public DlgButton BindBtn;
    public GameObject BindRoot;
    public DlgGeneralizeCell LeaderCell;

    public override void OnInit()
    {
        base.OnInit();
        if (BindBtn != null)
        {
            BindBtn.SetOnClickCallback(OnBindClick);
        }
        UpdateUI();
    }

    private void OnBindClick()
    {
        UeHostSpread spread = UEGlobal.GetSpreadInfo();
        string code = CodeInput != null && CodeInput.value != null ? CodeInput.value.Trim() : string.Empty;
        if (spread == null || code.Length == 0)
        {
            return;
        }
        spread.BindSpreadCode(code);
    }

    public void UpdateUI()
    {
        UeHostSpread spread = UEGlobal.GetSpreadInfo();
        SpreadMember leader = spread != null ? spread.GetSpreadLeader() : null;
        if (BindRoot != null)
        {
            BindRoot.SetActive(leader == null);
        }
        if (LeaderCell != null)
        {
            LeaderCell.gameObject.SetActive(leader != null);
            if (leader != null)
            {
                LeaderCell.SetData(leader, DlgGeneralize.IsOnline(leader.roleid));
            }
        }
    }
}
