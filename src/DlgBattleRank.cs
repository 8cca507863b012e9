/*
 * Shows a ranked scoreboard in one of two modes: battle mode lists one faction's entries from a
 * UEGSS2CBattleResult, and player-transform mode lists the scores UEPlayerTransformMan reports.
 * RefreshInfo or RefreshInfoPlayerTransform sorts the data into a list field, sets mType and
 * passes the row count to the scroll view. The view's CellCreate callback reads that same list by
 * index, so the list must stay intact while rows are built. On each Tick mCounter repeats the
 * refresh: battle mode sends GetBattleInfo, while transform mode rebuilds directly. SetFaction
 * must be called before battle data arrives, since RefreshInfo filters by it.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgBattleRank : DlgPanel {
    
    public GameObject   Root;
    public UILabel      NameLabel;
    public UILabel      RankLabel;
    public UILabel      KillLabel;
    public UILabel      ScoreLabel;

    public GameObject MyFactionRoot;
    public GameObject EnemyFactionRoot;
    public DlgScrollView  ScrollView;

    /// <summary>
    /// 竞技活动需要专门将界面标签对调，之后系统大了，就在此做专门的隔离
    /// </summary>
    public UILabel Score_Static_Label;

    /// <summary>
    /// Rows of the selected faction in battle mode, sorted by score; CellCreate indexes into it by
    /// row.
    /// </summary>
    List<UEGSS2CBattleResult.battle_info> mInfos = new List<UEGSS2CBattleResult.battle_info>();

    UECounter               mCounter;
    /// <summary>
    /// Starts as ERROR, so Tick does nothing until one of the refresh methods picks a mode.
    /// </summary>
    UEDungeon.DUNGEON_TYPE  mType;
    UEBattleMan.BATTLE_FACTION mFaction;

    UEPlayerTransformMan mPlayerTransMan;
    /// <summary>
    /// Transform-mode rows as returned by the manager and sorted in place; stays null when the
    /// manager returns null.
    /// </summary>
    List<UEPlayerTransformMan.PlayerScoreInfo> mPlayerTransformInfos;

    public override void OnInit() {
        base.OnInit();

        mPlayerTransMan = UEGlobal.GetPlayerTransformMan();

        mType = UEDungeon.DUNGEON_TYPE.ERROR;
        mCounter = new UECounter();
        // Tick feeds the counter elapsed milliseconds, so this period is compared against those
        // totals.
        mCounter.period = 10000;
        mCounter.pause = false;
    }

    public override void OnShow() {
        base.OnShow();

        if(Root != null) {
            // Kept hidden until a refresh method has data to show.
            Root.SetActive(false);
        }
    }

    /// <summary>
    /// Scroll view callback for one row; picks the SetInfo overload that matches the current mode.
    /// The transform branch checks the index against its list, while the battle branch indexes
    /// mInfos directly.
    /// </summary>
    void CellCreate(DlgGridCell cell, int index) {
        DlgBattleRankCell rank = cell.GetComponent<DlgBattleRankCell>();
        if(mType == UEDungeon.DUNGEON_TYPE.BATTLE) {
            if(rank != null) {
                rank.SetInfo(mInfos[index], index);
            }
        } else if (mType == UEDungeon.DUNGEON_TYPE.PLAYER_TRANSFORM) {
            if (rank != null && mPlayerTransformInfos != null && mPlayerTransformInfos.Count > index) {
                rank.SetInfo(mPlayerTransformInfos[index], index);
            }
        }
    }

    protected override void Tick() {
        base.Tick();

        if(mCounter == null) {
            return;
        }

        // Converts seconds to whole milliseconds, truncating; for example, 0.0167 s becomes 16.
        uint delta = (uint)(Time.deltaTime * 1000);
        if(mCounter.IncCounter(delta)) {
            if (mType == UEDungeon.DUNGEON_TYPE.BATTLE) {
                // Battle data is only requested here; RefreshInfo is what redraws it.
                UEC2SCmd.GetBattleInfo();
            } else if (mType == UEDungeon.DUNGEON_TYPE.PLAYER_TRANSFORM) {
                RefreshInfoPlayerTransform();
            }

            // Reset after each refresh so the next one waits a full period.
            mCounter.Reset(false);
        }
    }
    
    public void SetFaction(UEBattleMan.BATTLE_FACTION faction) {
        mFaction = faction;
    }

    /// <summary>
    /// Keeps only entries whose battle_faction matches mFaction, then notes whether the host is
    /// among them. The header, the visible faction root and the host's own rank, kills and score
    /// all depend on that flag.
    /// </summary>
    public void RefreshInfo(UEGSS2CBattleResult result) {
        if(Root != null) {
            Root.SetActive(true);
        }
        
        mType = UEDungeon.DUNGEON_TYPE.BATTLE;

        bool isMyFaction = false;
        // Stays a default entry unless the host is found in the chosen faction, and is read only
        // when it was found.
        UEGSS2CBattleResult.battle_info info = new UEGSS2CBattleResult.battle_info();

        mInfos.Clear();
        for (int i = 0; i < result.info.Length; i++) {
            if((int)mFaction == result.info[i].battle_faction) {
                if (result.info[i].roleId == UEGlobal.GetHostPlayerID()) {
                    info = result.info[i];
                    isMyFaction = true;
                }
                
                mInfos.Add(result.info[i]);
            }
        }
        // Highest score first; List.Sort is not stable, so rows with equal scores may come in any
        // order.
        mInfos.Sort(Compare);

        if(NameLabel != null) {
            if (isMyFaction) {
                NameLabel.text = UEGlobal.GetString("BATTLE_MY_FACTION");
            } else {
                NameLabel.text = UEGlobal.GetString("BATTLE_ENEMY_FACTION");
            }
        }
        /// 激活数值显示文字
        if (Score_Static_Label != null && !Score_Static_Label.gameObject.activeSelf) { 
            Score_Static_Label.gameObject.SetActive(true);
        }

        if (ScoreLabel != null && !ScoreLabel.gameObject.activeSelf) {
            ScoreLabel.gameObject.SetActive(true);
        }

        if(MyFactionRoot != null) {
            MyFactionRoot.SetActive(isMyFaction);
        }

        if(EnemyFactionRoot != null) {
            EnemyFactionRoot.SetActive(!isMyFaction);
        }
        
        // Defaults to the top row when viewing the other faction, so the view opens at the start.
        int index = 0;
        if (isMyFaction) {
            for (int i = 0; i < mInfos.Count; i++) {
                if(mInfos[i].roleId == UEGlobal.GetHostPlayerID()) {
                    index = i;
                    break;
                }
            }
        }

        if(ScrollView != null) {
            ScrollView.Init(mInfos.Count, CellCreate, null);
            ScrollView.UpdateView(index);
        }

        // Rank shows the host's zero-based position plus one, so index 2 shows 3. When viewing the
        // other faction, these labels keep their previous text.
        if(isMyFaction) {
            if(RankLabel != null) {
                RankLabel.text = (index + 1).ToString();
            }
            if(KillLabel != null) {
                KillLabel.text = info.kill_player_num.ToString();
            }
            if(ScoreLabel != null) {
                ScoreLabel.text = info.score.ToString();
            }
        }
    }
    /// <summary>
    /// Sorts descending by score: 50 against 30 returns -1, so 50 comes first.
    /// </summary>
    int Compare(UEGSS2CBattleResult.battle_info info1, UEGSS2CBattleResult.battle_info info2) {
        if(info1.score > info2.score) {
            return -1;
        }

        if(info1.score < info2.score) {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Builds the list from the manager's current player infos and hides the score caption and
    /// value. It shows the my-faction root and fills rank and kills from the host's row, if there
    /// is one.
    /// </summary>
    public void RefreshInfoPlayerTransform() {
        // Fetched again here in case it was null at OnInit; without a manager the panel is left
        // untouched, Root included.
        if(mPlayerTransMan == null) {
            mPlayerTransMan = UEGlobal.GetPlayerTransformMan();
        }

        if (mPlayerTransMan == null) {
            return;
        }

        if(Root != null) {
            Root.SetActive(true);
        }

        mType = UEDungeon.DUNGEON_TYPE.PLAYER_TRANSFORM;

        mPlayerTransformInfos = mPlayerTransMan.GetAllCurrentPlayerInfos();
        if (mPlayerTransformInfos != null) {
            // Sorts the returned list in place using CompareFunc.
            mPlayerTransformInfos.Sort(CompareFunc);
        }

        if (NameLabel != null) {
            NameLabel.text = UEGlobal.GetString("PLAYER_TRANSFROM_SCORE_NAME");
        }

        /// 隐藏数值显示文字
        if (Score_Static_Label != null && Score_Static_Label.gameObject.activeSelf) {
            Score_Static_Label.gameObject.SetActive(false);
        }

        if (ScoreLabel != null && ScoreLabel.gameObject.activeSelf) {
            ScoreLabel.gameObject.SetActive(false);
        }

        if (MyFactionRoot != null) {
            MyFactionRoot.SetActive(true);
        }

        if (EnemyFactionRoot != null) {
            EnemyFactionRoot.SetActive(false);
        }

        /// 查找自己对应的积分结构
        int index = -1;
        // index stays -1 when the host has no row, which blanks the rank and kill labels below.
        UEPlayerTransformMan.PlayerScoreInfo curScoreInfo = null;
        if (mPlayerTransformInfos != null) {
            for (int i = 0; i < mPlayerTransformInfos.Count; i++) {
                if (mPlayerTransformInfos[i] != null && mPlayerTransformInfos[i].roleId == UEGlobal.GetHostPlayerID()) {
                    index = i;
                    curScoreInfo = mPlayerTransformInfos[i];
                    break;
                }
            }
        }

        if (mPlayerTransformInfos != null) {
            if (ScrollView != null) {
                ScrollView.Init(mPlayerTransformInfos.Count, CellCreate, null);
                if (index >= 0) {
                    ScrollView.UpdateView(index);
                }
                else {
                    ScrollView.UpdateView(-1);
                }
            }
        }
        else if (ScrollView != null) {
            // With no list, the view is reset to zero rows with no cell callback.
            ScrollView.Init(0, null, null);
            ScrollView.UpdateView(-1);
        }

        if (RankLabel != null) {
            if (index >= 0) {
                RankLabel.text = (index + 1).ToString();
            }
            else {
                RankLabel.text = string.Empty;
            }
        }
        if (KillLabel != null) {
            if (index >= 0 && curScoreInfo != null) {
                KillLabel.text = curScoreInfo.kill_player_num.ToString();
            }
            else {
                KillLabel.text = string.Empty;
            }
        }
        if (ScoreLabel != null) {
            // Cleared even though the label was hidden above.
            ScoreLabel.text = string.Empty;
        }
    }

    /// <summary>
    /// Nulls sort last. Rank decides the order only when both ranks are 0 or higher, lowest first;
    /// a player with a rank of 0 or higher sorts before one with a negative rank;
    /// otherwise higher score, then more kills, then fewer deaths.
    /// </summary>
    int CompareFunc(UEPlayerTransformMan.PlayerScoreInfo info1, UEPlayerTransformMan.PlayerScoreInfo info2) {
        if (info1 == null && info2 == null) {
            return 0;
        }

        if (info1 == null && info2 != null) {
            return 1;
        }

        if (info1 != null && info2 == null) {
            return -1;
        }

        // For example, rank 3 against rank -1 returns -1, putting the ranked player first whatever
        // the scores.
        if (info1.rank >= 0 && info2.rank < 0) {
            return -1;
        }

        if (info1.rank < 0 && info2.rank >= 0) {
            return 1;
        }

        // These two checks decide only when both ranks are non-negative; equal ranks or two
        // negative ranks fall through to score.
        if (info1.rank > info2.rank && info1.rank >= 0 && info2.rank >= 0) {
            return 1;
        }

        if (info1.rank < info2.rank && info1.rank >= 0 && info2.rank >= 0) {
            return -1;
        }

        /// 积分高的排前面
        if (info1.score > info2.score) {
            return -1;
        }

        if (info1.score < info2.score) {
            return 1;
        }

        /// 击杀多的排前面
        if (info1.kill_player_num > info2.kill_player_num) {
            return -1;
        }

        if (info1.kill_player_num < info2.kill_player_num) {
            return 1;
        }

        /// 死亡少的排前面
        if (info1.death_num < info2.death_num) {
            return -1;
        }

        if (info1.death_num > info2.death_num) {
            return 1;
        }

        return 0;
    }

    protected override void OnDestroy() {
        base.OnDestroy();

        // After this, Tick returns at once, since mCounter is null.
        mInfos.Clear();
        mInfos = null;
        mCounter = null;
    }
}
