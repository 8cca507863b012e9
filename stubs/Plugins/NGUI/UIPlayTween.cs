// Replaces NGUI's UIPlayTween: plays every tween of one group on a target (on click or when called) and runs
// onFinished once all of them have finished.
using System.Collections.Generic;
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    /// <summary>
    /// NGUI's trigger list is longer (hover, double click, select, activate and more). This stub
    /// reacts only to click and press, plus manual calls.
    /// </summary>
    public enum Trigger
    {
        OnClick,
        OnPress,
        Manual,
    }

    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    public enum EnableCondition
    {
        DoNothing,
        EnableThenPlay,
        IgnoreDisabledState,
    }

    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    public static UIPlayTween current;

    public GameObject tweenTarget;
    public int tweenGroup = 0;
    public Trigger trigger = Trigger.OnClick;
    public Direction playDirection = Direction.Forward;
    public bool resetOnPlay = false;
    public bool resetIfDisabled = false;
    public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
    public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
    public bool includeChildren = false;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private UITweener[] mTweens;
    private int mActive = 0;
    private bool mForward = true;

    void Start()
    {
        if (tweenTarget == null)
        {
            tweenTarget = gameObject;
        }
    }

    void OnClick()
    {
        if (enabled && trigger == Trigger.OnClick)
        {
            Play(true);
        }
    }

    void OnPress(bool isPressed)
    {
        if (enabled && trigger == Trigger.OnPress)
        {
            Play(isPressed);
        }
    }

    private GameObject Target()
    {
        return tweenTarget == null ? gameObject : tweenTarget;
    }

    // Tweens of the group on the target (and its children when asked).
    private List<UITweener> GroupTweens(bool children, bool includeInactive)
    {
        GameObject go = Target();
        UITweener[] all = children ? go.GetComponentsInChildren<UITweener>(includeInactive) : go.GetComponents<UITweener>();
        List<UITweener> result = new List<UITweener>();
        for (int i = 0; i < all.Length; i++)
        {
            if (all[i].tweenGroup == tweenGroup)
            {
                result.Add(all[i]);
            }
        }
        return result;
    }

    public void Play(bool forward = true)
    {
        Play(forward, false, false);
    }

    /// <summary>
    /// Plays the group; forceReset rewinds every tween first, includeInactive also takes tweens of inactive children.
    /// </summary>
    public void Play(bool forward, bool forceReset, bool includeInactive)
    {
        mActive = 0;
        GameObject go = Target();
        if (!NGUITools.GetActive(go))
        {
            if (ifDisabledOnPlay != EnableCondition.EnableThenPlay)
            {
                return;
            }
            NGUITools.SetActive(go, true);
        }
        if (playDirection == Direction.Reverse)
        {
            forward = !forward;
        }
        mForward = forward;
        List<UITweener> tweens = GroupTweens(includeChildren, includeInactive);
        mTweens = tweens.ToArray();
        // This differs from NGUI when the group has no tweens. Here onFinished runs at once:
        // mActive is set to 1, so the decrement in OnFinished reaches 0. NGUI's UIPlayTween runs
        // no onFinished in that case and only disables the target when disableWhenFinished asks
        // for it.
        if (tweens.Count == 0)
        {
            // Nothing to wait for: the group has finished at once.
            mActive = 1;
            OnFinished();
            return;
        }
        for (int i = 0; i < tweens.Count; i++)
        {
            UITweener tw = tweens[i];
            ++mActive;
            if (playDirection == Direction.Toggle)
            {
                EventDelegate.Add(tw.onFinished, OnFinished, true);
                tw.Toggle();
            }
            else
            {
                if (forceReset || resetOnPlay || (resetIfDisabled && !tw.enabled))
                {
                    tw.Play(forward);
                    tw.ResetToBeginning();
                }
                EventDelegate.Add(tw.onFinished, OnFinished, true);
                tw.Play(forward);
            }
        }
    }

    /// <summary>
    /// Puts every tween of the group at its beginning (or end); disable also stops them.
    /// </summary>
    public void ResetTween(bool toBeginning, bool disable = false, bool includeInactive = false)
    {
        List<UITweener> tweens = GroupTweens(includeChildren, includeInactive);
        for (int i = 0; i < tweens.Count; i++)
        {
            if (toBeginning)
            {
                tweens[i].ForceResetToBeginning(true, false);
            }
            else
            {
                tweens[i].ForceResetToEnd();
            }
            if (disable)
            {
                tweens[i].enabled = false;
            }
        }
    }

    /// <summary>
    /// Stops every tween of the group where it is; onFinished does not run.
    /// </summary>
    public void StopAll(bool includeInactive = false)
    {
        List<UITweener> tweens = GroupTweens(includeChildren, includeInactive);
        for (int i = 0; i < tweens.Count; i++)
        {
            EventDelegate.Remove(tweens[i].onFinished, OnFinished);
            tweens[i].enabled = false;
        }
        mActive = 0;
    }

    private void OnFinished()
    {
        if (--mActive != 0 || current != null)
        {
            return;
        }
        current = this;
        try
        {
            EventDelegate.Execute(onFinished);
        }
        finally
        {
            current = null;
        }
        bool disable = (disableWhenFinished == DisableCondition.DisableAfterForward && mForward)
            || (disableWhenFinished == DisableCondition.DisableAfterReverse && !mForward);
        if (disable)
        {
            NGUITools.SetActive(Target(), false);
        }
    }
}
