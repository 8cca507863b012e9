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

    public void SetInfo(UIDataArena3v3Title title)
    {
        if (title == null)
        {
            return;
        }
        if (_name != null) _name.text = title.name;
        if (_icon != null) UEUITools.SetSpriteName(_icon, title.iconSp);
        if (_rank != null) _rank.text = title.rank;
        if (_star != null) _star.text = title.starLv.ToString();
    }
}
