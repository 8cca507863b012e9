using UnityEngine;
using BelraVex;

/// <summary>
/// Base of the camera controllers: keeps the camera's position and looking direction, moves them
/// to a destination over a given time in Tick, and puts them on the engine camera.
/// </summary>
public class UECameraCtrl
{
    /// <summary>
    /// Kinds of controllers UECamCtrlMan switches between.
    /// </summary>
    public enum CTRL_TYPE
    {
        GAME = 0,
        LOGIN = 1,
        HOME = 2,
        ANIM = 3,
    }

    Vector3 mPos = Vector3.zero;
    Vector3 mDir = Vector3.forward;

    Vector3 mPosFrom;
    Vector3 mPosTo;
    uint mPosTime;
    uint mPosElapsed;
    bool mPosMoving;

    Vector3 mDirFrom;
    Vector3 mDirTo;
    uint mDirTime;
    uint mDirElapsed;
    bool mDirMoving;

    public CTRL_TYPE CtrlType { get; protected set; }

    public Vector3 Pos
    {
        get { return mPos; }
    }

    public Vector3 Dir
    {
        get { return mDir; }
    }

    /// <summary>
    /// Stops any move in progress.
    /// </summary>
    public virtual bool Reset()
    {
        mPosMoving = false;
        mDirMoving = false;
        return true;
    }

    public void SetPos(Vector3 pos)
    {
        mPos = pos;
        mPosMoving = false;
        ApplyToCamera();
    }

    public void SetDir(Vector3 dir)
    {
        if (dir.sqrMagnitude > 0.0f)
        {
            mDir = dir.normalized;
        }
        mDirMoving = false;
        ApplyToCamera();
    }

    /// <summary>
    /// Moves the position to pos over time milliseconds (at once for 0).
    /// </summary>
    public void SetDestPos(Vector3 pos, uint time)
    {
        if (time == 0)
        {
            SetPos(pos);
            return;
        }
        mPosFrom = mPos;
        mPosTo = pos;
        mPosTime = time;
        mPosElapsed = 0;
        mPosMoving = true;
    }

    /// <summary>
    /// Turns the direction to dir over time milliseconds (at once for 0).
    /// </summary>
    public void SetDestDir(Vector3 dir, uint time)
    {
        if (time == 0)
        {
            SetDir(dir);
            return;
        }
        mDirFrom = mDir;
        mDirTo = dir.sqrMagnitude > 0.0f ? dir.normalized : mDir;
        mDirTime = time;
        mDirElapsed = 0;
        mDirMoving = true;
    }

    /// <summary>
    /// Advances the moves by deltime milliseconds.
    /// </summary>
    public virtual void Tick(uint deltime)
    {
        if (!mPosMoving && !mDirMoving)
        {
            return;
        }
        if (mPosMoving)
        {
            mPosElapsed += deltime;
            float t = mPosElapsed >= mPosTime ? 1.0f : (float)mPosElapsed / mPosTime;
            mPos = Vector3.Lerp(mPosFrom, mPosTo, t);
            mPosMoving = t < 1.0f;
        }
        if (mDirMoving)
        {
            mDirElapsed += deltime;
            float t = mDirElapsed >= mDirTime ? 1.0f : (float)mDirElapsed / mDirTime;
            Vector3 dir = Vector3.Slerp(mDirFrom, mDirTo, t);
            if (dir.sqrMagnitude > 0.0f)
            {
                mDir = dir.normalized;
            }
            mDirMoving = t < 1.0f;
        }
        ApplyToCamera();
    }

    protected void ApplyToCamera()
    {
        UECamera camera = BelraVexRoot.UECamera;
        if (camera == null || camera.Camera == null)
        {
            return;
        }
        camera.Position = mPos;
        camera.Camera.transform.rotation = Quaternion.LookRotation(mDir, Vector3.up);
    }
}
