// Replaces NGUI's TweenAlpha: tweens the alpha of the object's widget or panel (or its renderer's colour).
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    private bool mCached = false;
    private UIRect mRect;
    private Material mMat;

    private void Cache()
    {
        mCached = true;
        mRect = GetComponent<UIRect>();
        if (mRect == null)
        {
            Renderer ren = GetComponent<Renderer>();
            if (ren != null)
            {
                mMat = ren.material;
            }
            if (mMat == null)
            {
                mRect = GetComponentInChildren<UIRect>();
            }
        }
    }

    public float value
    {
        get
        {
            if (!mCached)
            {
                Cache();
            }
            if (mRect != null)
            {
                return mRect.alpha;
            }
            return mMat != null ? mMat.color.a : 1f;
        }
        set
        {
            if (!mCached)
            {
                Cache();
            }
            if (mRect != null)
            {
                mRect.alpha = value;
            }
            else if (mMat != null)
            {
                Color c = mMat.color;
                c.a = value;
                mMat.color = c;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    public override void SetStartToCurrentValue() { from = value; }

    public override void SetEndToCurrentValue() { to = value; }
}
