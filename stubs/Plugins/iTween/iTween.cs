/*
 * Each call adds an iTween component to its target and records it in a shared static list, which
 * Count and Stop read. The component's Update advances its own clock, waits out the delay, then
 * applies the eased factor. At the end, Finish removes the component from the list and destroys it
 * before sending the completion message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Replacement for the iTween plug-in calls the dialogs use: a component moving or rotating its
/// object over time with an easing curve (or along a cubic bezier), then sending "oncomplete" to
/// "oncompletetarget".
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInQuad,
        easeOutQuad,
        easeInOutQuad,
        easeInCubic,
        easeOutCubic,
        easeInOutCubic,
    }

    private enum Kind
    {
        Move,
        Rotate,
        Bezier,
    }

    private static readonly List<iTween> msTweens = new List<iTween>();

    private Kind mKind;
    private Vector3 mFrom;
    private Vector3 mTo;
    private Vector3[] mPath;
    private float mTime;
    private float mDelay;
    private float mElapsed;
    private EaseType mEase = EaseType.linear;
    private string mOnComplete;
    private GameObject mOnCompleteTarget;

    /// <summary>
    /// Moves the object to the world position in time seconds.
    /// </summary>
    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        if (target == null)
        {
            return;
        }
        // MoveTo always eases linearly here, where iTween's default ease is easeOutExpo.
        iTween tw = Launch(target, Kind.Move, time, 0f, EaseType.linear);
        tw.mFrom = target.transform.position;
        tw.mTo = position;
    }

    /// <summary>
    /// Rotates the object to the Euler angles args["rotation"]; args may hold "time", "delay",
    /// "easetype", "oncomplete" and "oncompletetarget".
    /// </summary>
    public static void RotateTo(GameObject target, Hashtable args)
    {
        if (target == null || args == null)
        {
            return;
        }
        float time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        float delay = args.ContainsKey("delay") ? System.Convert.ToSingle(args["delay"]) : 0f;
        // Only an EaseType value works here, because the cast throws on the ease's name as a
        // string, which iTween accepts. The default is linear here, where iTween's default is
        // easeOutExpo.
        EaseType ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
        iTween tw = Launch(target, Kind.Rotate, time, delay, ease);
        tw.mFrom = target.transform.localEulerAngles;
        tw.mTo = args.ContainsKey("rotation") ? (Vector3)args["rotation"] : tw.mFrom;
        // Rotations count from the current angle, so whole extra turns (e.g. -1440) are kept.
        tw.mFrom = new Vector3(Mathf.Repeat(tw.mFrom.x, 360f), Mathf.Repeat(tw.mFrom.y, 360f), Mathf.Repeat(tw.mFrom.z, 360f));
        tw.mOnComplete = args.ContainsKey("oncomplete") ? args["oncomplete"] as string : null;
        tw.mOnCompleteTarget = args.ContainsKey("oncompletetarget") ? args["oncompletetarget"] as GameObject : target;
    }

    /// <summary>
    /// Moves the object along the cubic bezier begin-control0-control1-end (world space).
    /// </summary>
    public static void MoveOnBezier(GameObject target, Vector3 begin, Vector3 control0, Vector3 control1, Vector3 end, float time, float delay, EaseType ease)
    {
        if (target == null)
        {
            return;
        }
        iTween tw = Launch(target, Kind.Bezier, time, delay, ease);
        tw.mPath = new Vector3[] { begin, control0, control1, end };
        target.transform.position = begin;
    }

    /// <summary>
    /// Stops every running tween where it is.
    /// </summary>
    public static void Stop()
    {
        List<iTween> all = new List<iTween>(msTweens);
        for (int i = 0; i < all.Count; i++)
        {
            if (all[i] != null)
            {
                all[i].Finish(false);
            }
        }
    }

    public static int Count()
    {
        return msTweens.Count;
    }

    private static iTween Launch(GameObject target, Kind kind, float time, float delay, EaseType ease)
    {
        iTween tw = target.AddComponent<iTween>();
        tw.mKind = kind;
        tw.mTime = Mathf.Max(time, 0f);
        tw.mDelay = Mathf.Max(delay, 0f);
        tw.mEase = ease;
        msTweens.Add(tw);
        return tw;
    }

    public static float Ease(EaseType ease, float t)
    {
        switch (ease)
        {
            case EaseType.easeInQuad:
                return t * t;
            case EaseType.easeOutQuad:
                return 1f - (1f - t) * (1f - t);
            case EaseType.easeInOutQuad:
                return t < 0.5f ? 2f * t * t : 1f - Mathf.Pow(-2f * t + 2f, 2f) / 2f;
            case EaseType.easeInCubic:
                return t * t * t;
            case EaseType.easeOutCubic:
                return 1f - Mathf.Pow(1f - t, 3f);
            case EaseType.easeInOutCubic:
                return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
            default:
                return t;
        }
    }

    private void Apply(float factor)
    {
        float e = Ease(mEase, factor);
        switch (mKind)
        {
            case Kind.Move:
                transform.position = Vector3.LerpUnclamped(mFrom, mTo, e);
                break;
            case Kind.Rotate:
                transform.localEulerAngles = Vector3.LerpUnclamped(mFrom, mTo, e);
                break;
            case Kind.Bezier:
                float u = 1f - e;
                transform.position = u * u * u * mPath[0] + 3f * u * u * e * mPath[1] + 3f * u * e * e * mPath[2] + e * e * e * mPath[3];
                break;
        }
    }

    private void Update()
    {
        mElapsed += Time.deltaTime;
        float t = mElapsed - mDelay;
        if (t < 0f)
        {
            return;
        }
        float factor = mTime > 0f ? Mathf.Clamp01(t / mTime) : 1f;
        Apply(factor);
        if (factor >= 1f)
        {
            Finish(true);
        }
    }

    private void Finish(bool complete)
    {
        msTweens.Remove(this);
        Destroy(this);
        if (complete && mOnCompleteTarget != null && !string.IsNullOrEmpty(mOnComplete))
        {
            mOnCompleteTarget.SendMessage(mOnComplete, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnDestroy()
    {
        msTweens.Remove(this);
    }
}
