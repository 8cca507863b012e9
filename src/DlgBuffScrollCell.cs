/*
 * A scroll-list row for one buff. SetInfo fills the level, icon, description and debuff tint, or
 * hides the row when given null. Tick redraws the background fill and the icon's alpha tween from
 * the buff. OnInit caches the alpha tween and the prefab background colour used later.
 */
using UnityEngine;

public class DlgBuffScrollCell : DlgScrollCell
{
    public UILabel NameLabel;
    public UILabel DestLabel;
    public UISprite Icon;
    public UISprite Bg;
    public BuffInfo BuffInfo;

    private TweenAlpha _Alpha = null;
    private Color _BgColor = Color.white;

    public override void OnInit()
    {
        base.OnInit();
        _Alpha = Icon.GetComponent<TweenAlpha>();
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

        if (BuffInfo == null)
        {
            Bg.fillAmount = 0;
            return;
        }

        Bg.fillAmount = BuffInfo.GetPercent();

        if (BuffInfo.IsShowAlpha())
        {
            SetAlpha(true);
        }
        else
        {
            SetAlpha(false);
            // Turning the tween off may leave the icon part-faded, so alpha is reset to 1.
            Icon.alpha = 1;
        }
    }

    public void SetShow(bool bshow)
    {
        gameObject.SetActive(bshow);
    }

    public void SetInfo(BuffInfo info)
    {
        BuffInfo = info;
        if(BuffInfo == null)
        {
            SetShow(false);
            return;
        }
        SetShow(true);
        // Only levels above 1 are shown, so level 1 leaves the name label empty.
        string level = BuffInfo.level > 1 ? BuffInfo.level.ToString() : string.Empty;
        NameLabel.text = level;
        UEUITools.SetSpriteName(Icon, BuffInfo.GetIconFile());
        DestLabel.text = BuffInfo.Desc;

        if (BuffInfo.BuffType == BuffInfo.BUFF_TYPE.DEBUFF)
        {
            // A debuff is tinted red; other buffs get the original colour back.
            Bg.color = Color.red;
        }
        else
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

    public void Clear()
    {
        BuffInfo = null;
        // Goes through SetInfo so that the null path hides the row.
        SetInfo(BuffInfo);
    }
}
