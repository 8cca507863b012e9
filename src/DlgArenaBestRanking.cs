using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A new best ladder rank: the rank and the bound cash it gives.
/// </summary>
public class DlgArenaBestRanking : DlgPanel
{
    public UILabel _rankLabel;
    public UILabel _cashLabel;

    public void Init(int defenderRank, int bindCash)
    {
        if (_rankLabel != null) _rankLabel.text = defenderRank.ToString();
        if (_cashLabel != null) _cashLabel.text = bindCash.ToString();
    }
}
