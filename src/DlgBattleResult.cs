/*
 * Shows the end-of-match result for a battle or for a player-transform match. Init takes a
 * UEGSS2CBattleResult, finds the host's faction, shows win or lose and lists only that faction's
 * entries. InitPlayerTransform always shows the win root and lists every entry from
 * UEPlayerTransformMan. Both first call SetGeneralDisplayMode to swap the mode-specific labels and
 * titles, then bind the leave button and blank the countdown text, which SetCounterInfo fills
 * later. The leave button clears the target, asks to leave the instance and ends the dungeon
 * locally.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgBattleResult : DlgPanel {

    public GameObject WinRoot;
    public GameObject LoseRoot;

    public GameObject BattleWin_Labels;
    public GameObject PlayerTransformWin_Labels;

    public GameObject BattleTitle_Node;
    public GameObject PlayerTransofrmTitle_Node;

    public DlgScrollView MemberView;

    public UILabel CountDownLabel;

    public DlgButton LeaveBtn;

    /// <summary>
    /// Transform-mode rows, sorted in place and read by PlayerTransformCellCreate.
    /// </summary>
    private List<UEPlayerTransformMan.PlayerScoreInfo> mScoreInfos;
    /// <summary>
    /// Rows of the host's faction, sorted by score and then by rank.
    /// </summary>
    List<UEGSS2CBattleResult.battle_info> mMemberInfos = new List<UEGSS2CBattleResult.battle_info>();
    List<UEGSS2CBattleResult.battle_info> mEnemyInfos = new List<UEGSS2CBattleResult.battle_info>();

    public void Init(UEGSS2CBattleResult result) {
        SetGeneralDisplayMode(UEDungeon.DUNGEON_TYPE.BATTLE);

        /// 找到自己的阵营
        byte selfFaction = 0;
        // selfFaction stays 0 if the host has no entry, so win and lose are then judged against
        // faction 0.
        for (int i = 0; i < result.info.Length; i++) {
            if(result.info[i].roleId == UEGlobal.GetHostPlayerID()) {
                selfFaction = result.info[i].battle_faction;
                break;
            }
        }
        
        if(WinRoot != null) {
            // win_faction is cast to byte so it can be compared with the host's battle_faction.
            WinRoot.SetActive((byte)result.win_faction == selfFaction);
        }

        if(LoseRoot != null) {
            LoseRoot.SetActive((byte)result.win_faction != selfFaction);
        }

        if(LeaveBtn != null) {
            LeaveBtn.SetOnClickCallback(LeaveBtnOnClick);
        }

        mMemberInfos.Clear();
        mEnemyInfos.Clear();

        // Every entry goes to one of the two lists; only the member list is sorted and shown.
        for (int i = 0; i < result.info.Length; i++) {
            if(selfFaction == result.info[i].battle_faction) {
                mMemberInfos.Add(result.info[i]);
            } else {
                mEnemyInfos.Add(result.info[i]);
            }
        }
        mMemberInfos.Sort(Compare);

        if(MemberView != null) {
            MemberView.Init(mMemberInfos.Count, MemberCellCreate, null);
            MemberView.UpdateView(-1);
        }

        if(CountDownLabel != null) {
            CountDownLabel.text = string.Empty;
        }
    }
    
    /// <summary>
    /// Higher score first, then lower rank: two entries scoring 80 with ranks 2 and 5 give -1,
    /// putting rank 2 first.
    /// </summary>
    int Compare(UEGSS2CBattleResult.battle_info info1, UEGSS2CBattleResult.battle_info info2) {
        if(info1.score > info2.score) {
            return -1;
        }
        if(info1.score < info2.score) {
            return 1;
        }

        if(info1.score == info2.score) {
            if(info1.rank > info2.rank) {
                return 1;
            }

            if(info1.rank < info2.rank) {
                return -1;
            }
        }
        return 0;
    }

    /// <summary>
    /// The row index maps straight into mMemberInfos, whose size is the count given to
    /// MemberView.Init.
    /// </summary>
    void MemberCellCreate(DlgGridCell cell, int index) {
        DlgBattleResultCell result = cell.GetComponent<DlgBattleResultCell>();
        if(result != null) {
            result.Init(mMemberInfos[index], index);
        }
    }

    #region For playertransform
    public void InitPlayerTransform() {
        /// 设置显示模式
        SetGeneralDisplayMode(UEDungeon.DUNGEON_TYPE.PLAYER_TRANSFORM);

        if (WinRoot != null) {
            WinRoot.SetActive(true);
        }

        if (LoseRoot != null) {
            LoseRoot.SetActive(false);
        }

        if (LeaveBtn != null) {
            LeaveBtn.SetOnClickCallback(LeaveBtnOnClick);
        }

        if (CountDownLabel != null) {
            CountDownLabel.text = string.Empty;
        }

        UEPlayerTransformMan transformMan = UEGlobal.GetPlayerTransformMan();
        // Without a manager, the member view is not initialised here.
        if (transformMan == null) {
            return;
        }

        mScoreInfos = transformMan.GetAllCurrentPlayerInfos();
        // A null list still resets the view to zero rows.
        if (mScoreInfos == null) {
            if (MemberView != null) {
                MemberView.Init(0, null, null);
                MemberView.UpdateView(-1);
            }
            return;
        }
        mScoreInfos.Sort(PlayerTransformCompare);
        
        if (MemberView != null) {
            MemberView.Init(mScoreInfos.Count, PlayerTransformCellCreate, null);
            MemberView.UpdateView(-1);
        }
    }

    /// <summary>
    /// Works like DlgBattleRank.CompareFunc, but has no kill tier and no rule between ranked and
    /// unranked players. Rank 2 against rank -1 falls through to score, and an equal score is
    /// broken by fewer deaths.
    /// </summary>
    int PlayerTransformCompare(UEPlayerTransformMan.PlayerScoreInfo info1, UEPlayerTransformMan.PlayerScoreInfo info2) {
        if (info1 == null && info2 == null) {
            return 0;
        }

        if (info1 == null && info2 != null) {
            return 1;
        }

        if (info1 != null && info2 == null) {
            return -1;
        }

        if (info1.rank > info2.rank && info1.rank >= 0 && info2.rank >= 0) {
            return 1;
        }

        if (info1.rank < info2.rank && info1.rank >= 0 && info2.rank >= 0) {
            return -1;
        }

        if (info1.score > info2.score) {
            return -1;
        }

        if (info1.score < info2.score) {
            return 1;
        }

        if (info1.death_num < info2.death_num) {
            return -1;
        }

        if (info1.death_num > info2.death_num) {
            return 1;
        }

        return 0;
    }

    void PlayerTransformCellCreate(DlgGridCell cell, int index) {
        DlgBattleResultCell result = cell.GetComponent<DlgBattleResultCell>();
        // Checks the list and the index before use, since the list can be null or shorter than the
        // row index.
        if (result != null && mScoreInfos != null && mScoreInfos.Count > index) {
            result.InitPlayerTransform(mScoreInfos[index], index);
        }
    }
    #endregion

    #region 通用显示
    /// <summary>
    /// 设置通用的标签
    /// </summary>
    void SetGeneralDisplayMode(UEDungeon.DUNGEON_TYPE type) {
        // Turns on the label and title group for the given mode and hides the other; any other
        // dungeon type changes nothing.
        switch(type) {
            case UEDungeon.DUNGEON_TYPE.PLAYER_TRANSFORM:
                #region playertransform
                if(BattleWin_Labels != null) {
                    BattleWin_Labels.gameObject.SetActive(false);
                }
                if (PlayerTransformWin_Labels != null) {
                    PlayerTransformWin_Labels.gameObject.SetActive(true);
                }
                if (BattleTitle_Node != null) {
                    BattleTitle_Node.gameObject.SetActive(false);
                }
                if (PlayerTransofrmTitle_Node != null) {
                    PlayerTransofrmTitle_Node.gameObject.SetActive(true);
                }
                #endregion
                break;
            case UEDungeon.DUNGEON_TYPE.BATTLE:
                #region battle
                if (BattleWin_Labels != null) {
                    BattleWin_Labels.gameObject.SetActive(true);
                }
                if (PlayerTransformWin_Labels != null) {
                    PlayerTransformWin_Labels.gameObject.SetActive(false);
                }
                if (BattleTitle_Node != null) {
                    BattleTitle_Node.gameObject.SetActive(true);
                }
                if (PlayerTransofrmTitle_Node != null) {
                    PlayerTransofrmTitle_Node.gameObject.SetActive(false);
                }
                #endregion
                break;
        }
    }

    /// <summary>
    /// 用来表示倒计时信息
    /// </summary>
    public void SetCounterInfo(string strInfo) {
        if (CountDownLabel != null) {
            CountDownLabel.text = strInfo;
        }
    }
    #endregion

    /// <summary>
    /// Order: clear the host's target, send the leave command, then end the dungeon on this side.
    /// </summary>
    void LeaveBtnOnClick() {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if(host != null) {
            host.UNSelectTarget();
        }
        
        UEC2SCmd.CmdLeaveInstance();

        UEDungeon dun = UEGlobal.GetDungeon();
        if(dun != null) {
            dun.EndDungeon();
        }
    }

    /// <summary>
    /// Clears and drops the lists; mScoreInfos may never have been set, so it is checked first.
    /// </summary>
    protected override void OnDestroy() {
        base.OnDestroy();
        mMemberInfos.Clear();
        mMemberInfos = null;

        mEnemyInfos.Clear();
        mEnemyInfos = null;

        if(mScoreInfos != null) {
            mScoreInfos.Clear();
            mScoreInfos = null;
        }
    }
}
