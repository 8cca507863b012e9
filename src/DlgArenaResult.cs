using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The end of an arena or tower fight: won or lost, under the title of its kind.
/// </summary>
public class DlgArenaResult : DlgPanel
{
    public GameObject _winNode;
    public GameObject _loseNode;
    public UILabel _titleLabel;

    public void Init(bool isWin, UEDungeon.DUNGEON_TYPE dungeonType)
    {
        if (_winNode != null) _winNode.SetActive(isWin);
        if (_loseNode != null) _loseNode.SetActive(!isWin);
        if (_titleLabel != null)
        {
            _titleLabel.text = UEGlobal.GetString("ARENA_RESULT_" + dungeonType.ToString());
        }
    }
}
