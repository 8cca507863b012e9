using System;
using UnityEngine;
using BelraVex;

/// <summary>
/// A matter lying in the world (item, money, mine, dynamic object), as the server describes it
/// while it is in sight.
/// </summary>
public class UEMatter : UEObject
{
    public enum DISAPPEAR_TYPE
    {
        IMMEDIATE = 0,
        FADEOUT,
    }

    public UEMatter(UEMatterMan man)
    {
        MatterMan = man;
        MapIndex = -1;
    }

    public UEMatterMan MatterMan { get; private set; }

    public InfoMatter MatterInfo { get; private set; }
    public long MID { get; private set; }
    public uint TID { get; private set; }
    // the life of the matter: a matter found again by its id must have the same stamp
    public uint BornStamp { get; set; }
    // it dropped in sight (and not just came into sight)
    public bool BornInSight { get; set; }
    // place in the manager's list of matters on the map; -1 when not in it
    public int MapIndex { get; set; }
    public bool Visible { get; set; }
    // the manager drops it on its next tick
    public bool ShouldRemove { get; protected set; }

    // horizontal and full distance to the host, updated each tick
    public float DistToHost { get; protected set; }
    public float DistToHostH { get; protected set; }

    // the effect that flies to the picker, and the one played where it lands
    public UEEffect PickFlyEffect { get; set; }
    public string PickHitEffectPath { get; protected set; }

    public virtual bool IsMine() { return false; }
    public virtual bool IsMoney() { return false; }

    public virtual bool IsHide()
    {
        return false;
    }

    public virtual bool Init(InfoMatter info)
    {
        MatterInfo = info;
        MID = info.mid;
        TID = info.tid;
        SetPos(info.pos);
        SetServerPos(GetPos());
        return true;
    }

    public void SetParent(Transform parent)
    {
        ObjTransform.parent = parent;
    }

    /// <summary>
    /// Whether the host may gather the matter now: _GC_SUCCESS, else the GATHER_CHECK bits of
    /// checkmask that fail (already gathering counts only when not keeping on with it).
    /// </summary>
    public virtual uint GatherCheck(bool keeping, uint checkmask = 0xFFFFFFFF)
    {
        uint failed = 0;
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null && host.GatherParam.isGathering && !keeping)
            failed |= (uint)GATHER_CHECK._GC_GATHERING;
        if (ShouldRemove || mFadeTime > 0)
            failed |= (uint)GATHER_CHECK._GC_DISAPPEAR;
        if (host == null || host.IsDead())
            failed |= (uint)GATHER_CHECK._GC_HOST_DEAD;
        return failed & checkmask;
    }

    // the action the matter's model plays now
    public string CurAction { get; private set; }

    public void PlaySkillAction(string action)
    {
        CurAction = action;
    }

    // milliseconds a fading matter has left; 0 when it does not fade
    public const uint FADEOUT_TIME = 1000;
    uint mFadeTime;

    /// <summary>
    /// Goes from the world; a fading matter is dropped once it faded.
    /// </summary>
    public void Disappear(DISAPPEAR_TYPE type = DISAPPEAR_TYPE.IMMEDIATE)
    {
        if (type == DISAPPEAR_TYPE.IMMEDIATE)
        {
            ShouldRemove = true;
            return;
        }
        mFadeTime = FADEOUT_TIME;
    }

    public virtual void Reset()
    {
        ShouldRemove = false;
        MapIndex = -1;
        mFadeTime = 0;
    }

    public override void Tick(uint deltime)
    {
        base.Tick(deltime);
        if (mFadeTime > 0)
        {
            mFadeTime = deltime >= mFadeTime ? 0 : mFadeTime - deltime;
            ShouldRemove = mFadeTime == 0;
        }
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            Vector3 d = GetPos() - host.GetPos();
            DistToHost = d.magnitude;
            d.y = 0f;
            DistToHostH = d.magnitude;
        }
    }
}
