// Replaces NGUI's UIProgressBar: a 0..1 value shown by its foreground widget; onChange runs when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
    public static UIProgressBar current;

    public UIWidget foregroundWidget;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] protected float mValue = 1f;

    /// <summary>
    /// Value within 0..1.
    /// </summary>
    public float value
    {
        get { return mValue; }
        set
        {
            float before = this.value;
            mValue = Mathf.Clamp01(value);
            float after = this.value;
            if (before != after)
            {
                ForceUpdate();
                if (current == null && NGUITools.GetActive(this) && EventDelegate.IsValid(onChange))
                {
                    current = this;
                    try
                    {
                        EventDelegate.Execute(onChange);
                    }
                    finally
                    {
                        current = null;
                    }
                }
            }
        }
    }

    public float alpha
    {
        get { return foregroundWidget != null ? foregroundWidget.alpha : 1f; }
        set
        {
            if (foregroundWidget != null)
            {
                foregroundWidget.alpha = value;
            }
        }
    }

    /// <summary>
    /// Shows the value on the foreground: a filled sprite fills to it.
    /// </summary>
    public virtual void ForceUpdate()
    {
        // Here only a filled sprite follows the value. NGUI also resizes other foregrounds by fill
        // direction and moves the thumb; this stub does not.
        UIBasicSprite sprite = foregroundWidget as UIBasicSprite;
        if (sprite != null && sprite.type == UIBasicSprite.Type.Filled)
        {
            sprite.fillAmount = value;
        }
    }

    protected virtual void Start()
    {
        ForceUpdate();
    }
}
