// Replaces NGUI's UITweener: moves a 0..1 factor with frame time (delay, duration, easing, once/loop/ping-pong),
// hands it to OnUpdate, and on finishing runs the onFinished delegates and the receiver's message.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
        BounceIn,
        BounceOut,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public static UITweener current;

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public bool ignoreTimeScale = true;
    public float delay = 0f;
    public float duration = 1f;
    public bool steeperCurves = false;
    public int tweenGroup = 0;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public GameObject eventReceiver;
    public string callWhenFinished;

    private bool mStarted = false;
    private float mStartTime = 0f;
    private float mDuration = 0f;
    private float mAmountPerDelta = 1000f;
    private float mFactor = 0f;

    /// <summary>
    /// Factor change per second; negative when playing in reverse.
    /// </summary>
    public float amountPerDelta
    {
        get
        {
            if (duration == 0f)
            {
                return 1000f;
            }
            if (mDuration != duration)
            {
                mDuration = duration;
                mAmountPerDelta = Mathf.Abs(1f / duration) * Mathf.Sign(mAmountPerDelta);
            }
            return mAmountPerDelta;
        }
    }

    protected virtual void Start()
    {
        Update();
    }

    protected void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float time = ignoreTimeScale ? Time.unscaledTime : Time.time;

        if (!mStarted)
        {
            delta = 0f;
            mStarted = true;
            mStartTime = time + delay;
        }
        if (time < mStartTime)
        {
            return;
        }

        mFactor += (duration == 0f) ? 1f : amountPerDelta * delta;

        if (style == Style.Loop)
        {
            if (mFactor > 1f)
            {
                mFactor -= Mathf.Floor(mFactor);
            }
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }

        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            Finish();
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    // Runs the finished delegates (one-shot ones only once) and the receiver's message.
    private void Finish()
    {
        if (current == this)
        {
            return;
        }
        UITweener before = current;
        current = this;
        try
        {
            if (onFinished != null)
            {
                List<EventDelegate> ran = onFinished;
                onFinished = new List<EventDelegate>();
                EventDelegate.Execute(ran);
                for (int i = 0; i < ran.Count; i++)
                {
                    EventDelegate ed = ran[i];
                    if (ed != null && !ed.oneShot)
                    {
                        EventDelegate.Add(onFinished, ed, ed.oneShot);
                    }
                }
            }
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            }
        }
        finally
        {
            current = before;
        }
    }

    protected virtual void OnDisable()
    {
        mStarted = false;
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Set(onFinished, del);
    }

    public void SetOnFinished(EventDelegate del)
    {
        EventDelegate.Set(onFinished, del);
    }

    public void AddOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Add(onFinished, del);
    }

    public void AddOnFinished(EventDelegate del)
    {
        EventDelegate.Add(onFinished, del);
    }

    /// <summary>
    /// Applies the eased factor.
    /// </summary>
    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        if (method == Method.EaseIn)
        {
            val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
            if (steeperCurves)
            {
                val *= val;
            }
        }
        else if (method == Method.EaseOut)
        {
            val = Mathf.Sin(0.5f * Mathf.PI * val);
            if (steeperCurves)
            {
                val = 1f - val;
                val = 1f - val * val;
            }
        }
        else if (method == Method.EaseInOut)
        {
            const float pi2 = Mathf.PI * 2f;
            val = val - Mathf.Sin(val * pi2) / pi2;
            if (steeperCurves)
            {
                val = val * 2f - 1f;
                float sign = Mathf.Sign(val);
                val = 1f - Mathf.Abs(val);
                val = 1f - val * val;
                val = sign * val * 0.5f + 0.5f;
            }
        }
        else if (method == Method.BounceIn)
        {
            val = BounceLogic(val);
        }
        else if (method == Method.BounceOut)
        {
            val = 1f - BounceLogic(1f - val);
        }
        // The eased value goes straight to OnUpdate here, while NGUI's UITweener first passes it
        // through the tween's animationCurve, which this stub lacks.
        OnUpdate(val, isFinished);
    }

    private static float BounceLogic(float val)
    {
        if (val < 0.363636f)
        {
            val = 7.5685f * val * val;
        }
        else if (val < 0.727272f)
        {
            val = 7.5625f * (val -= 0.545454f) * val + 0.75f;
        }
        else if (val < 0.909090f)
        {
            val = 7.5625f * (val -= 0.818181f) * val + 0.9375f;
        }
        else
        {
            val = 7.5625f * (val -= 0.9545454f) * val + 0.984375f;
        }
        return val;
    }

    public void PlayForward()
    {
        Play(true);
    }

    public virtual void Play(bool forward = true)
    {
        mAmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward)
        {
            mAmountPerDelta = -mAmountPerDelta;
        }
        if (!enabled)
        {
            enabled = true;
        }
        Update();
    }

    /// <summary>
    /// Back to the start of the current direction; the next Update starts the delay again.
    /// </summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = (amountPerDelta < 0f) ? 1f : 0f;
        Sample(mFactor, false);
    }

    /// <summary>
    /// Back to the start even while disabled; sampleNow applies the start value at once,
    /// forwardDirection also turns the tween to play forward.
    /// </summary>
    public void ForceResetToBeginning(bool sampleNow, bool forwardDirection)
    {
        if (forwardDirection)
        {
            mAmountPerDelta = Mathf.Abs(amountPerDelta);
        }
        mStarted = false;
        mFactor = (amountPerDelta < 0f) ? 1f : 0f;
        if (sampleNow)
        {
            Sample(mFactor, false);
        }
    }

    /// <summary>
    /// Jumps to the end of the current direction without running the finished delegates.
    /// </summary>
    public void ForceResetToEnd()
    {
        mStarted = false;
        mFactor = (amountPerDelta < 0f) ? 0f : 1f;
        Sample(mFactor, false);
    }

    public void Toggle()
    {
        if (mFactor > 0f)
        {
            mAmountPerDelta = -amountPerDelta;
        }
        else
        {
            mAmountPerDelta = Mathf.Abs(amountPerDelta);
        }
        enabled = true;
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>
    /// The object's group-0 tween of that type (added when missing), restarted with the duration.
    /// </summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp != null && comp.tweenGroup != 0)
        {
            comp = null;
            T[] comps = go.GetComponents<T>();
            for (int i = 0; i < comps.Length; i++)
            {
                if (comps[i] != null && comps[i].tweenGroup == 0)
                {
                    comp = comps[i];
                    break;
                }
            }
        }
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        // Delegates already in onFinished stay attached here, while NGUI's Begin clears that list
        // before it restarts the tween.
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
        comp.style = Style.Once;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.enabled = true;
        return comp;
    }

    public virtual void SetStartToCurrentValue() { }

    public virtual void SetEndToCurrentValue() { }
}
