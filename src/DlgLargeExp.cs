using UnityEngine;

/// <summary>
/// The large experience gain (DlgCommonExp's gains at or above its threshold, played through
/// UETipTweenMan): the gain flies from where it came from; IsPlaying holds while it runs.
/// </summary>
public class DlgLargeExp : DlgChild
{
    public bool IsPlaying;
    public long CurLevelNeedExp;

    public UILabel _expLabel;

    public void PlayTween(IncExp incExp, Vector3 oriPos)
    {
        IsPlaying = true;
        transform.position = oriPos;
        if (_expLabel != null)
        {
            _expLabel.text = incExp != null ? "+" + incExp.expInc : string.Empty;
        }
        if (!UEUITools.PlayTween(this, -1, true, "OnTweenFinish", true))
        {
            // Nothing to play: the gain has been shown.
            OnTweenFinish();
        }
    }

    private void OnTweenFinish()
    {
        IsPlaying = false;
        Hide();
    }

    /// <summary>
    /// The experience the level needs (the player level table, by level); 0 when not known.
    /// </summary>
    public void GetCurLevelNeedExp(int curLevel)
    {
        PLAYER_LEVELEXP_CONFIG conf = UEDataUtil.GetPlayerLevelExpConfig();
        CurLevelNeedExp = conf != null && conf.player_levels != null && curLevel >= 0 && curLevel < conf.player_levels.Length
            ? conf.player_levels[curLevel].need_exp : 0;
    }
}
