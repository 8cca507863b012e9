using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the sub-objects of the world, by id.
/// </summary>
public class UESubObjMan : UEManager
{
    private Dictionary<long, UESubObj> mDictSubObj = new Dictionary<long, UESubObj>();

    public UESubObjMan(UEWorld world) : base(world)
    {
        idManger = MAN_TYPE.MAN_SUBOBJ;
        ManObj = UEMonoTools.NewGameObject("SubObjs");
        UnityEngine.Object.DontDestroyOnLoad(ManObj);
    }

    /// <summary>
    /// The sub-object sid; with a born stamp, only that life of it.
    /// </summary>
    public UESubObj GetSubObj(long sid, uint bornStamp = 0u)
    {
        UESubObj obj;
        if (!mDictSubObj.TryGetValue(sid, out obj))
            return null;

        if (bornStamp != 0 && obj.BornStamp != bornStamp)
            return null;

        return obj;
    }

    /// <summary>
    /// A sub-object came into sight (born: it was just made) at the real time enterTime; info is its
    /// id. One already in sight is kept.
    /// </summary>
    public void SubObjEnter(int info, bool born, float enterTime)
    {
        if (mDictSubObj.ContainsKey(info))
        {
            return;
        }
        UESubObj obj = new UESubObj(this);
        obj.SID = info;
        obj.ObjTransform.parent = ManObj.transform;
        mDictSubObj[info] = obj;
    }

    /// <summary>
    /// The sub-object's life is over: it leaves the world.
    /// </summary>
    public void SubObjLeave(long sid)
    {
        UESubObj obj;
        if (mDictSubObj.TryGetValue(sid, out obj))
        {
            mDictSubObj.Remove(sid);
            obj.Release();
        }
    }

    public override void Tick(uint deltime)
    {
        foreach (KeyValuePair<long, UESubObj> p in mDictSubObj)
        {
            if (p.Value != null)
            {
                p.Value.Tick(deltime);
            }
        }
    }

    public override bool OnLeaveWorld()
    {
        foreach (KeyValuePair<long, UESubObj> p in mDictSubObj)
        {
            if (p.Value != null)
            {
                p.Value.Release();
            }
        }
        mDictSubObj.Clear();
        return base.OnLeaveWorld();
    }
}
