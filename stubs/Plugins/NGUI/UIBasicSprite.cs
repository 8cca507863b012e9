// Replaces NGUI's UIBasicSprite: the sprite base (type, fill amount, highlight).
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled,
        Advanced,
    }

    [SerializeField] protected Type mType = Type.Simple;
    [SerializeField] protected float mFillAmount = 1.0f;

    protected bool mHighlight = false;

    public virtual Type type
    {
        get { return mType; }
        set
        {
            if (mType != value)
            {
                mType = value;
                MarkAsChanged();
            }
        }
    }

    /// <summary>
    /// Filled part, kept within 0..1.
    /// </summary>
    public float fillAmount
    {
        get { return mFillAmount; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (mFillAmount != val)
            {
                mFillAmount = val;
                MarkAsChanged();
            }
        }
    }

    /// <summary>
    /// The pressed look that the game's buttons give their sprites.
    /// </summary>
    public virtual void SetHighlight(bool highlight)
    {
        if (mHighlight != highlight)
        {
            mHighlight = highlight;
            MarkAsChanged();
        }
    }

}
