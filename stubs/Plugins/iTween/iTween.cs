// Replacement for the iTween plug-in: moves or rotates an object over time with an ease, then calls its
// oncomplete method by name (SendMessage), as the game's callers expect.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutCubic,
    }

    static readonly List<iTween> msTweens = new List<iTween>();

    Vector3 mFrom;
    Vector3 mTo;
    bool mRotate;
    float mTime;
    float mElapsed;
    EaseType mEase;
    string mOnComplete;
    GameObject mOnCompleteTarget;

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        Launch(target, false, target.transform.position, position, time, EaseType.easeOutCubic, null, null);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Vector3 to = (Vector3)args["rotation"];
        float time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        EaseType ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutCubic;
        GameObject completeTarget = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
        Launch(target, true, target.transform.eulerAngles, to, time, ease, args["oncomplete"] as string, completeTarget);
    }

    // Stops every running tween.
    public static void Stop()
    {
        foreach (iTween tween in msTweens.ToArray())
        {
            Destroy(tween);
        }
        msTweens.Clear();
    }

    static void Launch(GameObject target, bool rotate, Vector3 from, Vector3 to, float time, EaseType ease, string onComplete, GameObject completeTarget)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.mRotate = rotate;
        tween.mFrom = from;
        tween.mTo = to;
        tween.mTime = time;
        tween.mEase = ease;
        tween.mOnComplete = onComplete;
        tween.mOnCompleteTarget = completeTarget;
        msTweens.Add(tween);
    }

    void Update()
    {
        mElapsed += Time.deltaTime;
        float t = mTime > 0f ? Mathf.Clamp01(mElapsed / mTime) : 1f;
        if (mEase == EaseType.easeOutCubic)
        {
            t = 1f - (1f - t) * (1f - t) * (1f - t);
        }
        Vector3 value = Vector3.Lerp(mFrom, mTo, t);
        if (mRotate)
        {
            transform.eulerAngles = value;
        }
        else
        {
            transform.position = value;
        }
        if (mElapsed >= mTime)
        {
            msTweens.Remove(this);
            Destroy(this);
            if (!string.IsNullOrEmpty(mOnComplete) && mOnCompleteTarget != null)
            {
                mOnCompleteTarget.SendMessage(mOnComplete, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
