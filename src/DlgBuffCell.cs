/*
 * Shows one buff in a grid cell. SetInfo turns the cell on or off and fills the icon, the level
 * count and a red or prefab background tint. Tick then redraws the background fill from the buff's
 * percentage and switches the icon's alpha tween on or off. OnInit must run first, because it
 * caches the tweens and the background colour that SetInfo uses.
 */
using UnityEngine;

public class DlgBuffCell : DlgGridCell
{
    public UISprite Icon;
    public UISprite Bg;
    public UILabel CountLabel;

    public int ItemIndex = -1;
    BuffInfo mBuffInfo = null;

    private TweenAlpha _Alpha = null;
    private TweenScale _Scale = null;
    /// <summary>
    /// Read from Bg in OnInit so that a buff can go back to the prefab colour after a red debuff
    /// tint.
    /// </summary>
    private Color _BgColor = Color.white;

    public override void OnInit()
    {
        base.OnInit();
        _Alpha = Icon.GetComponent<TweenAlpha>();
        _Scale = GetComponent<TweenScale>();
        if (null != Bg)
        {
            _BgColor = Bg.color;
        }
    }

    protected override void Tick()
    {
        base.Tick();

        if (null == Bg || !gameObject.activeInHierarchy)
        {
            return;
        }

        if (mBuffInfo == null)
        {
            Bg.fillAmount = 0;
            return;
        }

        Bg.fillAmount = mBuffInfo.GetPercent();

        if (mBuffInfo.IsShowAlpha())
        {
            SetAlpha(true);
        }
        else
        {
            SetAlpha(false);
            // Stopping the tween can leave the icon part-faded, so alpha is set back to fully
            // opaque.
            Icon.alpha = 1;
        }
    }

    public void Clear()
    {
        mBuffInfo = null;
        ShowItem(false);
    }

    public void SetInfo(BuffInfo info)
    {
        mBuffInfo = info;
        if (mBuffInfo == null)
        {
            ShowItem(false);
            return;
        }

        ShowItem(true);

        UEUITools.SetSpriteName(Icon, mBuffInfo.GetIconFile());
        // Only levels above 1 show a number: level 3 shows "3", and level 1 or lower leaves the
        // label empty.
        string count = mBuffInfo.level > 1 ? mBuffInfo.level.ToString() : string.Empty;
        SetCount(count);

        if (mBuffInfo.BuffType == BuffInfo.BUFF_TYPE.DEBUFF)
        {
            // Debuffs show a red background; other buffs get the prefab colour back.
            Bg.color = Color.red;
        }
        else if (null != Bg)
        {
            Bg.color = _BgColor;
        }
    }

    public void SetAlpha(bool bshow)
    {
        if (null == _Alpha)
        { return; }

        _Alpha.enabled = bshow;
    }

    public void ShowItem(bool isShow)
    {
        gameObject.SetActive(isShow);

        if (_Alpha != null)
        {
            _Alpha.enabled = false;
        }

        Icon.alpha = 1;

        if (null != _Scale)
        {
            if (!isShow)
            {
                // When the cell is hidden, the scale tween jumps to its end value, so the cell is
                // at full size when it is reused.
                _Scale.value = _Scale.to;
            }
            else
            {
                // A buff flagged IsNew plays the cell's tween as it appears.
                if (mBuffInfo.IsNew)
                {
                    UEUITools.PlayTween(gameObject, 1, true, false);
                }
            }            
        }
    }

    public void SetCount(string count)
    {
        if (CountLabel != null)
        {
            CountLabel.text = count;
        }
    }

    public void ShowHint(bool withCompare = false)
    {
    }
}
