using System;
using UnityEngine;
using BelraVex;

/// <summary>
/// Base of everything that stands in the world (players, NPCs, matters, sub-objects): a scene
/// object carrying its position and direction, the position the server last gave, the selected
/// target and the head dialog (name, HP) above it.
/// </summary>
public class UEObject
{
    private Vector3 mServerPos;
    private long mSelTarget = 0;
    // the object keeps facing this one until the time ends
    private long mFaceTarget = 0;
    private uint mFaceTime = 0;
    // the place the object walks to, and the milliseconds left to get there
    private Vector3 mMoveDest;
    private uint mMoveTime = 0;

    public UEObject()
    {
        GameObject go = SyraTixObjectUtil.NewGameObject(GetType().Name);
        ObjTransform = go.transform;
        TouchRadius = 0.5f;
    }

    // the scene object the object's models hang under
    public Transform ObjTransform { get; private set; }

    public UEHeadDlgMan HeadDlgMan { get; set; }

    // how near another object must come to touch this one
    public float TouchRadius { get; set; }

    public virtual bool IsPlayer() { return false; }
    public virtual bool IsHostPlayer() { return false; }
    public virtual bool IsElsePlayer() { return false; }
    public virtual bool IsNPC() { return false; }
    public virtual bool IsMonsterNPC() { return false; }
    public virtual bool IsSubObj() { return false; }

    public virtual Vector3 GetPos()
    {
        return ObjTransform.position;
    }

    public virtual void SetPos(Vector3 pos)
    {
        ObjTransform.position = pos;
    }

    public Vector3 GetDir()
    {
        return ObjTransform.forward;
    }

    public virtual void SetDir(Vector3 dir)
    {
        if (dir.sqrMagnitude > 0f)
        {
            ObjTransform.forward = dir;
        }
    }

    /// <summary>
    /// Turns to dir, over time milliseconds.
    /// </summary>
    public virtual void SetDestDir(Vector3 dir, int time = 0)
    {
        SetDir(dir);
    }

    public Vector3 GetServerPos()
    {
        return mServerPos;
    }

    public void SetServerPos(Vector3 pos)
    {
        mServerPos = pos;
    }

    public long GetSelTarget()
    {
        return mSelTarget;
    }

    public virtual void SetSelTarget(long id)
    {
        mSelTarget = id;
    }

    /// <summary>
    /// The horizontal direction to the selected target; dir is left as it is when there is none.
    /// </summary>
    public bool GetHDirToSelTarget(ref Vector3 dir)
    {
        UEObject target = mSelTarget > 0 ? UEGlobal.GetObject(mSelTarget) : null;
        if (target == null || target == this)
            return false;

        Vector3 d = target.GetPos() - GetPos();
        d.y = 0f;
        if (d.sqrMagnitude <= 0f)
            return false;

        dir = d.normalized;
        return true;
    }

    /// <summary>
    /// Keeps facing the object idTarget for time milliseconds; 0 ends the lock.
    /// </summary>
    public void LockFaceTo(long idTarget, uint time = 0)
    {
        mFaceTarget = idTarget;
        mFaceTime = idTarget != 0 ? time : 0;
    }

    /// <summary>
    /// Walks to dest, arriving in time milliseconds (at once for 0), facing the way it goes.
    /// </summary>
    public void MoveTo(Vector3 dest, uint time)
    {
        Vector3 d = dest - GetPos();
        d.y = 0f;
        SetDir(d);
        mMoveDest = dest;
        mMoveTime = time;
        if (time == 0)
        {
            SetPos(dest);
        }
    }

    /// <summary>
    /// Stops where the server says it stands.
    /// </summary>
    public void StopMoveAt(Vector3 pos)
    {
        mMoveTime = 0;
        SetPos(pos);
        SetServerPos(pos);
    }

    public virtual void PlaySkillAction(string actName, bool restart, int time, SkillATTParam att)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Plays a skill's action on the model entity, aimed where att says (nothing without a model).
    /// </summary>
    protected static void PlayEntitySkillAction(UEActorEntity entity, string actName, bool restart, int time, SkillATTParam att)
    {
        if (entity == null || string.IsNullOrEmpty(actName))
            return;

        UEActionParam param = new UEActionParam(actName);
        param.restart = restart;
        param.playTime = time;
        if (att != null)
        {
            param.targetPos = att.CastPos;
            param.targetentityid = att.Target != null ? att.Target.ID : 0;
        }
        entity.PlayAttackActionByName(param);
    }

    public virtual void StopLayerAction(UEACTIONLAYER layer)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// A bubble of text over the object's head, in the chat skin chatSkinId (-1: the plain one).
    /// </summary>
    public void PopInfo(string text, int chatSkinId)
    {
        UEHeadDlgSpeak speak = HeadDlgMan != null ? HeadDlgMan.Get3DTextInstance(UEHeadDlgMan.HeadDlgType.Speak) as UEHeadDlgSpeak : null;
        if (speak != null)
        {
            speak.Speak(text, chatSkinId);
        }
    }

    public virtual void ReleaseHeadDlgMan()
    {
        // the pooled head dialog is closed and goes back to the pool
        if (HeadDlgMan != null)
        {
            HeadDlgMan.Close();
            HeadDlgMan = null;
        }
        UEHeadDlgManPool.GetInstance().ReleaseObjHeadRef(this);
    }

    public virtual void Tick(uint deltime)
    {
        if (mMoveTime > 0)
        {
            // the part of the way left that this frame covers
            if (deltime >= mMoveTime)
            {
                mMoveTime = 0;
                SetPos(mMoveDest);
            }
            else
            {
                SetPos(Vector3.Lerp(GetPos(), mMoveDest, (float)deltime / mMoveTime));
                mMoveTime -= deltime;
            }
        }
        if (mFaceTarget != 0)
        {
            UEObject target = UEGlobal.GetObject(mFaceTarget);
            if (target != null && target != this)
            {
                Vector3 d = target.GetPos() - GetPos();
                d.y = 0f;
                SetDir(d);
            }
            mFaceTime = mFaceTime > deltime ? mFaceTime - deltime : 0;
            if (mFaceTime == 0)
            {
                mFaceTarget = 0;
            }
        }
    }

    public virtual void Release()
    {
        ReleaseHeadDlgMan();
        if (ObjTransform != null)
        {
            SyraTixObjectUtil.Destroy(ObjTransform.gameObject);
            ObjTransform = null;
        }
    }
}
