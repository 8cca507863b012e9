using UnityEngine;

/// <summary>
/// Changes a value of its target over totalTime seconds after delay, forward (0 to 1) or in
/// reverse (1 to 0); when done it sends callWhenFinished to eventReceiver.
/// </summary>
public abstract class UIChangeBase : MonoBehaviour
{
    public enum ChangeDirection
    {
        Forward = 0,
        Reverse = 1,
    }

    public Transform target;
    public float totalTime = 1f;
    public float delay = 0f;
    public ChangeDirection changeDirection = ChangeDirection.Forward;
    public GameObject eventReceiver;
    public string callWhenFinished;

    protected float mElapsed = 0f;
    protected bool mRunning = false;

    /// <summary>
    /// Stops the change and puts the target back at the start value.
    /// </summary>
    public void Reset()
    {
        mRunning = false;
        mElapsed = 0f;
        if (target != null)
        {
            OnChange(changeDirection == ChangeDirection.Forward ? 0f : 1f);
        }
    }

    public void StartToChange()
    {
        if (target == null)
        {
            target = transform;
        }
        mElapsed = 0f;
        mRunning = true;
        OnChange(changeDirection == ChangeDirection.Forward ? 0f : 1f);
    }

    public bool IsRunning()
    {
        return mRunning;
    }

    /// <summary>
    /// Applies the value at factor (0 = from, 1 = to).
    /// </summary>
    protected abstract void OnChange(float factor);

    protected virtual void Update()
    {
        if (!mRunning)
        {
            return;
        }
        mElapsed += Time.deltaTime;
        float t = mElapsed - delay;
        if (t < 0f)
        {
            return;
        }
        float factor = totalTime > 0f ? Mathf.Clamp01(t / totalTime) : 1f;
        OnChange(changeDirection == ChangeDirection.Forward ? factor : 1f - factor);
        if (factor >= 1f)
        {
            mRunning = false;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
