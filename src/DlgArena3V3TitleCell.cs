using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A 3v3 title of the title table: its name, icon, stars and the rank that gives it.
/// </summary>
public class DlgArena3V3TitleCell : DlgGridCell
{
    public UILabel _name;
    public UISprite _icon;
    public UILabel _rank;
    public UILabel _star;

    public void SetInfo(UIDataArena3v3Title arg0)
    {
        if (arg0 == null)
        {
            return;
        }
        if (_name != null) _name.text = arg0.name;
        if (_icon != null) UEUITools.SetSpriteName(_icon, arg0.iconSp);
        if (_rank != null) _rank.text = arg0.rank;
        if (_star != null) _star.text = arg0.starLv.ToString();
    }
}
