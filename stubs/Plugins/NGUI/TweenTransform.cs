// Replaces NGUI's TweenTransform: tweens position, rotation and scale from one transform to another.
using UnityEngine;

public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;
    public bool parentWhenFinished = false;

    private Transform mTrans;
    private Vector3 mPos;
    private Quaternion mRot;
    private Vector3 mScale;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (to == null)
        {
            return;
        }
        if (mTrans == null)
        {
            mTrans = transform;
            mPos = mTrans.position;
            mRot = mTrans.rotation;
            mScale = mTrans.localScale;
        }
        // Without a start transform the tween starts where the object was first sampled.
        Vector3 pos = from != null ? from.position : mPos;
        Vector3 scale = from != null ? from.localScale : mScale;
        Quaternion rot = from != null ? from.rotation : mRot;
        mTrans.position = pos * (1f - factor) + to.position * factor;
        mTrans.localScale = scale * (1f - factor) + to.localScale * factor;
        mTrans.rotation = Quaternion.Slerp(rot, to.rotation, factor);
        if (parentWhenFinished && isFinished)
        {
            mTrans.parent = to;
        }
    }

    public static TweenTransform Begin(GameObject go, float duration, Transform to)
    {
        return Begin(go, duration, null, to);
    }

    public static TweenTransform Begin(GameObject go, float duration, Transform from, Transform to)
    {
        TweenTransform comp = UITweener.Begin<TweenTransform>(go, duration);
        comp.from = from;
        comp.to = to;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
