using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The end of the blood arena: all sections cleared or not, and the sections passed.
/// </summary>
public class DlgVision3V3Result : DlgPanel
{
    public GameObject _winNode;
    public GameObject _loseNode;
    public UILabel _passLabel;

    public void ShowResult(bool all, int pass)
    {
        if (_winNode != null) _winNode.SetActive(all);
        if (_loseNode != null) _loseNode.SetActive(!all);
        if (_passLabel != null) _passLabel.text = pass.ToString();
    }
}
