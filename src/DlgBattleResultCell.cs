/*
 * Fills one row of a score table; both public Init methods funnel into SetRow, and the battle one
 * passes -1 deaths because its data has no death count. The rank shown is the zero-based index
 * plus one, e.g. index 0 shows 1, and the self mark shows only on the host's row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgBattleResultCell : DlgGridCell
{
    public UILabel _rank;
    public UILabel _name;
    public UILabel _score;
    public UILabel _kill;
    public UILabel _death;
    public UISprite _prof;
    // the host's own row is marked
    public GameObject _selfMark;

    void SetRow(int index, long roleId, string name, int score, int kill, int death, byte prof)
    {
        Index = index;
        if (_rank != null) _rank.text = (index + 1).ToString();
        if (_name != null) _name.text = name;
        if (_score != null) _score.text = score.ToString();
        if (_kill != null) _kill.text = kill.ToString();
        // A negative death count leaves the field blank, which is how battle rows hide deaths.
        if (_death != null) _death.text = death >= 0 ? death.ToString() : string.Empty;
        if (_prof != null) UEUITools.SetSpriteName(_prof, UEPlayerUtil.GetProfIcon(prof));
        // The row is the host's when its role id equals the host player id.
        if (_selfMark != null) _selfMark.SetActive(roleId == UEGlobal.GetHostPlayerID());
    }

    /// <summary>
    /// A player of a transform match: score, kills and deaths.
    /// </summary>
    public void InitPlayerTransform(UEPlayerTransformMan.PlayerScoreInfo scoreInfo, int index)
    {
        if (scoreInfo != null)
        {
            // A null score info leaves the cell's earlier index and texts as they were.
            SetRow(index, scoreInfo.roleId, scoreInfo.name, scoreInfo.score, scoreInfo.kill_player_num, scoreInfo.death_num, scoreInfo.prof);
        }
    }

    /// <summary>
    /// A player of a battle: score and kills.
    /// </summary>
    public void Init(UEGSS2CBattleResult.battle_info info, int index)
    {
        if (info != null)
        {
            SetRow(index, info.roleId, info.name, info.score, info.kill_player_num, -1, info.prof);
        }
    }
}
