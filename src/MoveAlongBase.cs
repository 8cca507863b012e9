/*
 * Base for components that move a transform every frame. Start picks the target (this transform
 * unless a subclass already set one), calls Reset, then StartMove when MoveOnStart is set. While
 * moving, Update passes the frame's delta time to the subclass's ApplyDelta. The position and
 * rotation accessors read and write local or world values according to IsLocal, so subclasses stay
 * in one space throughout.
 */
using UnityEngine;

public abstract class MoveAlongBase : MonoBehaviour
{
    public float Speed = 1.0f;
    public bool IsLocal = true;
    public bool MoveOnStart = true;
    /// <summary>
    /// Subclasses may assign this before Start; otherwise Start uses this object's transform, and
    /// every accessor below needs it set.
    /// </summary>
    protected Transform mTarget;
    protected bool mIsMoving;

    protected virtual void Start()
    {
        if (mTarget == null)
        {
            mTarget = this.transform;
        }
        Reset();

        if (MoveOnStart)
        {
            StartMove();
        }
    }

    protected virtual void Update()
    {
        if (mIsMoving)
        {
            ApplyDelta(Time.deltaTime);
        }
    }

    public virtual void StartMove()
    {
        mIsMoving = true;
    }

    public void StopMove()
    {
        mIsMoving = false;
    }

    /// <summary>
    /// Hook for subclasses to place the target at its starting pose; Start calls it before any
    /// movement.
    /// </summary>
    public virtual void Reset()
    {
    }

    public Vector3 GetPosition()
    {
        if (IsLocal)
        {
            return mTarget.transform.localPosition;
        }
        else
        {
            return mTarget.transform.position;
        }
    }

    public void SetPosition(Vector3 pos)
    {
        if (IsLocal)
        {
            mTarget.transform.localPosition = pos;
        }
        else
        {
            mTarget.transform.position = pos;
        }
    }

    public Quaternion GetRotation()
    {
        if (IsLocal)
        {
            return mTarget.transform.localRotation;
        }
        else
        {
            return mTarget.transform.rotation;
        }
    }

    public void SetRotation(Quaternion rot)
    {
        if (IsLocal)
        {
            mTarget.transform.localRotation = rot;
        }
        else
        {
            mTarget.transform.rotation = rot;
        }
    }

    public virtual float GetSpeed()
    {
        return Speed;
    }

    public void Show(bool isShow)
    {
        if (this.gameObject != null)
        {
            this.gameObject.SetActive(isShow);
        }
    }
    protected abstract void ApplyDelta(float delta);
}
