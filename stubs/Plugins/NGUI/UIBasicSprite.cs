// Replaces NGUI's UIBasicSprite: the sprite base (type, fill amount and direction, flip, highlight).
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

    public enum FillDirection
    {
        Horizontal,
        Vertical,
        Radial90,
        Radial180,
        Radial360,
    }

    public enum Flip
    {
        Nothing,
        Horizontally,
        Vertically,
        Both,
    }

    [SerializeField] protected Type mType = Type.Simple;
    [SerializeField] protected FillDirection mFillDirection = FillDirection.Radial360;
    [SerializeField] protected float mFillAmount = 1.0f;
    [SerializeField] protected bool mInvert = false;
    [SerializeField] protected Flip mFlip = Flip.Nothing;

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

    public FillDirection fillDirection
    {
        get { return mFillDirection; }
        set
        {
            if (mFillDirection != value)
            {
                mFillDirection = value;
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

    public bool invert
    {
        get { return mInvert; }
        set
        {
            if (mInvert != value)
            {
                mInvert = value;
                MarkAsChanged();
            }
        }
    }

    public Flip flip
    {
        get { return mFlip; }
        set
        {
            if (mFlip != value)
            {
                mFlip = value;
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

    public bool IsHighlight()
    {
        return mHighlight;
    }
}
