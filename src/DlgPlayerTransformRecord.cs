/*
 * Shows the host player's kills, deaths and score in this mode, read from the player-transform
 * manager. The labels are zeroed on init, then filled on init and on every show. Negative values
 * are shown as 0. The button opens the battle rank dialog and switches it to the player-transform
 * ranking.
 */
using UnityEngine;

public class DlgPlayerTransformRecord : DlgChild
{
    /// <summary>
    /// 击杀数量
    /// </summary>
    public UILabel KillLable;
    /// <summary>
    /// 死亡数量
    /// </summary>
    public UILabel DeathLabel;
    /// <summary>
    /// 积分
    /// </summary>
    public UILabel PointLabel;
    /// <summary>
    /// 查看战绩得排行榜的按钮
    /// </summary>
    public DlgButton CheckRecordBtn;

    public override void OnInit()
    {
        base.OnInit();
        // Zeroing first means the labels read 0 rather than being blank if UpdateInfo returns
        // early on its first call.
        SetRecordToEmpty();
        UpdateInfo();
        if (CheckRecordBtn != null)
        {
            CheckRecordBtn.SetOnClickCallback(CheckRecordClickHandler);
        }
    }

    private void SetRecordToEmpty()
    {
        if (KillLable != null)
        {
            KillLable.text = 0.ToString();
        }
        if (DeathLabel != null)
        {
            DeathLabel.text = 0.ToString();
        }
        if (PointLabel != null)
        {
            PointLabel.text = 0.ToString();
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        UpdateInfo();
    }

    private void CheckRecordClickHandler()
    {
        // The ranking is refreshed only if the dialog actually opened.
        DlgBattleRank recorDialog = UEGlobal.GetUIMan().OpenDialog<DlgBattleRank>();
        if (recorDialog != null)
        {
            recorDialog.RefreshInfoPlayerTransform();
        }
    }

    public void UpdateInfo()
    {
        UEPlayerTransformMan playerTransformMan = UEGlobal.GetPlayerTransformMan();
        // If the manager or score info is missing, the method returns and the labels keep their
        // last values.
        if (playerTransformMan == null)
        {
            return;
        }
        UEPlayerTransformMan.PlayerScoreInfo scoreInfo = playerTransformMan.GetHostScoreInfo();
        if (scoreInfo == null)
        {
            return;
        }
        if (KillLable != null)
        {
            // A negative kill count is shown as 0. Deaths and score below use the same rule.
            if (scoreInfo.kill_player_num >= 0)
            {
                KillLable.text = scoreInfo.kill_player_num.ToString();
            }
            else
            {
                KillLable.text = 0.ToString();
            }
        }
        if (DeathLabel != null)
        {
            if (scoreInfo.death_num >= 0)
            {
                DeathLabel.text = scoreInfo.death_num.ToString();
            }
            else
            {
                DeathLabel.text = 0.ToString();
            }
        }
        if (PointLabel != null)
        {
            if (scoreInfo.score >= 0)
            {
                PointLabel.text = scoreInfo.score.ToString();
            }
            else
            {
                PointLabel.text = 0.ToString();
            }
        }
    }
}
