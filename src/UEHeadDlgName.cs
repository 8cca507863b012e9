/*
 * Builds the name element of the overhead display from a single-line DlgNameSpLabel cloned from
 * the manager's template. It also handles optional left and right sprites and a military title
 * icon. Its fixed height of 20 is what UpdatePos uses to stack it.
 */
using UnityEngine;

public class UEHeadDlgName : UEHeadDlgBase
{
    DlgNameSpLabel dlgNamelabel;
    public UEHeadDlgName(UEHeadDlgMan lableMan) : base(lableMan)
    {
        dlgNamelabel = lableMan.CreateDlgNameSpLabel();
        mDlgObj = dlgNamelabel.gameObject;
        dlgNamelabel._nameLabel.maxLineCount = 1;
        dlgNamelabel._nameLabel.multiLine = false;
    }

    public void SetText(string str)
    {
        if (dlgNamelabel == null)
        {
            return;
        }
        dlgNamelabel.SetName(str);
    }

    public UISprite AddHeadSP(string spName, bool isLeft = true, UIAtlas atlas = null)
    {
        if (dlgNamelabel == null)
        {
            return null;
        }

        if (isLeft)
        {
            return dlgNamelabel.AddLeftSp(spName, atlas);
        }
        else
        {
            return dlgNamelabel.AddRightSp(spName, atlas);
        }

    }

    public void DeleteHeadSp(UISprite sp)
    {
        if (dlgNamelabel == null)
        {
            return;
        }
        dlgNamelabel.RemoveSp(sp);
    }

    /// <summary>
    /// icon holds the last icon sent to the label, so an unchanged title is not set again.
    /// </summary>
    string icon;//已经显示的图标
    string tempIcon;//待显示的图标
    public void SetMilitaryTitle(int bigLevel, int smallLevel)
    {
        bool show = false;
        // The icon is shown only when bigLevel >= 0 and smallLevel > 0 and the icon name is
        // non-empty. Otherwise it is hidden and the cached icon is kept; for example, (0,0) hides
        // it without touching icon.
        if (bigLevel >= 0 && smallLevel > 0)
        {
            tempIcon = UEGlobal.GetMilitaryTitleIconName(bigLevel, smallLevel);
            show = !string.IsNullOrEmpty(tempIcon);
            if (icon != tempIcon)
            {
                
                dlgNamelabel.SetMilitaryTitle(tempIcon);
                icon = tempIcon;
            }
        }
        dlgNamelabel.SetMilitaryTitleShow(show);
    }

    public override float GetHeight()
    {
        return 20.0f;
    }

    public override void SetColor(Color color)
    {
        if (dlgNamelabel._nameLabel != null && dlgNamelabel._nameLabel.color != color)
        {
            dlgNamelabel._nameLabel.color = color;
        }
    }

    public override void clear()
    {
        base.clear();
        dlgNamelabel.Clear();
    }
}
