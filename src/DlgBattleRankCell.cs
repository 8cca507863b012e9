/*
 * Fills one scoreboard row, with two SetInfo overloads that do the same work for battle results
 * and for player-transform score entries. The rank argument is the zero-based row position and is
 * shown plus one, both as a label and as the sprite given to both rank sprites. The head icon
 * comes from profession and gender, and SelfFlag marks the host's own row.
 */
using UnityEngine;

public class DlgBattleRankCell : DlgGridCell {
    
    public UISprite RankSp1;
    public UISprite RankSp2;
    public UILabel  RankLabel;
    public UISprite Icon;
    public UILabel  NameLabel;
    public UILabel  KillLabel;
    public UILabel  ScoreLabel;
    
    public GameObject SelfFlag;

    /// <summary>
    /// Row 0 is shown as rank 1, so index 4 shows 5; each widget is skipped when unassigned.
    /// </summary>
    public void SetInfo(UEPlayerTransformMan.PlayerScoreInfo info, int rank) {
        if(RankSp1 != null) {
            UEUITools.SetSpriteName(RankSp1, UEPlayerUtil.GetRankSprite(rank + 1), UEUITools.SpriteSetType.None);
        }

        if(RankSp2 != null) {
            UEUITools.SetSpriteName(RankSp2, UEPlayerUtil.GetRankSprite(rank + 1), UEUITools.SpriteSetType.None);
        }

        if(RankLabel != null) {
            RankLabel.text = (rank + 1).ToString();
        }

        if(Icon != null) {
            UEUITools.SetSpriteName(Icon, UEPlayerUtil.GetHeadIcon(info.prof, info.gender), UEUITools.SpriteSetType.None);
        }

        if(NameLabel != null) {
            NameLabel.text = info.name;
        }

        if(KillLabel != null) {
            KillLabel.text = info.kill_player_num.ToString();
        }

        if(ScoreLabel != null) {
            ScoreLabel.text = info.score.ToString();
        }

        if(SelfFlag != null) {
            SelfFlag.SetActive(info.roleId == UEGlobal.GetHostPlayerID());
        }
    }

    /// <summary>
    /// Same steps as the other overload, reading the same fields from a battle result entry.
    /// </summary>
    public void SetInfo(UEGSS2CBattleResult.battle_info info, int rank) {
        if(RankSp1 != null) {
            UEUITools.SetSpriteName(RankSp1, UEPlayerUtil.GetRankSprite(rank + 1), UEUITools.SpriteSetType.None);
        }

        if(RankSp2 != null) {
            UEUITools.SetSpriteName(RankSp2, UEPlayerUtil.GetRankSprite(rank + 1), UEUITools.SpriteSetType.None);
        }

        if(RankLabel != null) {
            RankLabel.text = (rank + 1).ToString();
        }

        if(Icon != null) {
            UEUITools.SetSpriteName(Icon, UEPlayerUtil.GetHeadIcon(info.prof, info.gender), UEUITools.SpriteSetType.None);
        }

        if(NameLabel != null) {
            NameLabel.text = info.name;
        }

        if(KillLabel != null) {
            KillLabel.text = info.kill_player_num.ToString();
        }

        if(ScoreLabel != null) {
            ScoreLabel.text = info.score.ToString();
        }

        if(SelfFlag != null) {
            SelfFlag.SetActive(info.roleId == UEGlobal.GetHostPlayerID());
        }
    }
}
