/*
 * Shows the host's battle statistics and both factions' progress toward the win score, and opens
 * the faction rankings. UpdateInfo reads every value from UEBattleMan and runs once at OnInit.
 * Each of the two buttons opens DlgBattleRank, sets the faction it will filter by, then requests
 * battle info so it has data to show.
 */
using UnityEngine;

public class DlgBattleRecord : DlgChild {

    public UILabel KillLable;
    public UILabel DeathLabel;
    public UILabel PointLabel;

    public UISlider AttackProgress;
    public UILabel AttackLabel;
    public UISlider DefenceProgress;
    public UILabel DefenceLabel;
    public UILabel AttackKillLable;
    public UILabel DefenceKillLabel;

    public DlgButton AttackButton;
    public DlgButton DefenceButton;

    public override void OnInit() {
        base.OnInit();

        UpdateInfo();

        if(AttackButton != null) {
            AttackButton.SetOnClickCallback(AttackClickHandler);
        }

        if(DefenceButton != null) {
            DefenceButton.SetOnClickCallback(DefenceClickHandler);
        }
    }

    /// <summary>
    /// The faction is set before the request goes out, since DlgBattleRank.RefreshInfo filters by
    /// it.
    /// </summary>
    void AttackClickHandler() {
        DlgBattleRank dlg = UEGlobal.GetUIMan().OpenDialog<DlgBattleRank>(false);
        if(dlg != null) {
            dlg.SetFaction(UEBattleMan.BATTLE_FACTION.ATTACK);
        }

        UEC2SCmd.GetBattleInfo();
    }

    void DefenceClickHandler() {
        DlgBattleRank dlg = UEGlobal.GetUIMan().OpenDialog<DlgBattleRank>(false);
        if(dlg != null) {
            dlg.SetFaction(UEBattleMan.BATTLE_FACTION.DEFENCE);
        }

        UEC2SCmd.GetBattleInfo();
    }

    /// <summary>
    /// Returns without changes when there is no battle manager.
    /// </summary>
    public void UpdateInfo() {
        UEBattleMan man = UEGlobal.GetBattleMan();
        if(man == null) {
            return;
        }

        if(KillLable != null) {
            KillLable.text = man.Kill_player_num.ToString();
        }
        if(DeathLabel != null) {
            DeathLabel.text = man.Death_num.ToString();
        }
        if(PointLabel != null) {
            PointLabel.text = man.Score.ToString();
        }

        int winScore = 0;
        int attackScore = 0;
        int defenceScore = 0;

        // Without a config, winScore stays 0.
        BATTLE_FIELD_CONFIG config = man.GetBattleFieldConfig(6899);
        if(config != null) {
            winScore = config.win_score;
        }

        // Scores are capped at winScore so the text and bar never exceed it; 1200 against a win
        // score of 1000 shows 1000/1000 and a full bar.
        attackScore = man.AttackerScore > winScore ? winScore : man.AttackerScore;
        defenceScore = man.DefencerScore > winScore ? winScore : man.DefencerScore;

        if(AttackLabel != null) {
            AttackLabel.text = attackScore + "/" + winScore;
        }
        if(AttackProgress != null) {
            // Progress is the capped score as a fraction of winScore, so 250 of 1000 gives 0.25.
            AttackProgress.value = (float)attackScore / winScore;
        }
        if(DefenceLabel != null) {
            DefenceLabel.text = defenceScore + "/" + winScore;
        }
        if(DefenceProgress != null) {
            DefenceProgress.value = (float)defenceScore / winScore;
        }
        if(AttackKillLable != null) {
            AttackKillLable.text = man.AttackerKillPlayerNum.ToString();
        }
        if(DefenceKillLabel != null) {
            DefenceKillLabel.text = man.DefencerKillPlayerNum.ToString();
        }
    }
}
