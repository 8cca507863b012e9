/*
 * Fills the end-of-match result panel, but only for the host player. It switches between win and
 * lose art by rank, starts the dungeon exit countdown, and wires a leave button that leaves the
 * instance and ends the dungeon locally.
 */
using System.Text;
using ProtoTable;
using UnityEngine;

public class DlgChaosBattleResult : DlgPanel
{
    public GameObject WinRoot;

    public GameObject LoseRoot;

    public UILabel RankLabel;

    public const int WinRank = 1;

    public UILabel itemMainNum;

    public UILabel itemSeconaryNum;

    public UILabel itemMainRemaining;

    public UILabel CountDownLabel;

    public DlgButton LeaveBtn;

    public int stayTime = 5000;

    /// <summary>
    /// A result addressed to another role id is ignored entirely, and the panel stays unfilled.
    /// </summary>
    public void Init(UEGSS2CChaosWarResult result)
    {
        if (result.roleid != UEGlobal.GetHostPlayerID())
        {
            return;
        }

        if (itemMainNum != null)
        {
            itemMainNum.text = result.item_num1.ToString();
        }

        if (this.itemSeconaryNum != null)
        {
            this.itemSeconaryNum.text = result.item_num2.ToString();
        }

        if (this.itemMainRemaining != null)
        {
            this.itemMainRemaining.text = result.item_remain_num1.ToString();
        }

        if (this.LeaveBtn != null)
        {
            this.LeaveBtn.SetOnClickCallback(LeaveBtnOnClick);
        }

        if (this.RankLabel != null)
        {
            this.RankLabel.text = string.Format(UEGlobal.GetString("CHAOS_WAR_RESULT_LOSE"), result.rank);
        }

        // Both roots must be assigned for either to change; rank 1 shows WinRoot and any other
        // rank shows LoseRoot.
        if (WinRoot != null && LoseRoot != null)
        {
            WinRoot.SetActive(result.rank == WinRank);
            LoseRoot.SetActive(result.rank != WinRank);
        }


        if (UEGlobal.GetDungeon() != null)
        {
            // A winner gets a fixed countdown value. Others use stayTime only when it is positive,
            // so a stayTime of 0 starts no countdown.
            if (result.rank == WinRank)
            {
                UEGlobal.GetDungeon().SetCounterInfo(true, 7250);
            }
            else if (stayTime > 0)
            {
                UEGlobal.GetDungeon().SetCounterInfoByTime(true, (uint)stayTime);
            }
        }
    }

    public void SetCounterInfo(string strInfo)
    {
        if (CountDownLabel != null)
        {
            CountDownLabel.text = strInfo;
        }
    }

    /// <summary>
    /// Clears the target, asks the server to leave, then ends the local dungeon without waiting for
    /// a reply.
    /// </summary>
    void LeaveBtnOnClick()
    {
        var player = UEGlobal.GetHostPlayer();
        if (player != null)
            player.UNSelectTarget();
        UEC2SCmd.CmdLeaveInstance();

        UEDungeon dungeon = UEGlobal.GetDungeon();
        if (dungeon != null)
        {
            dungeon.EndDungeon();
        }
    }
}
