using System;
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

/// <summary>
/// The instance (map) the host is in and everything in it: the managers of players, NPCs, matters,
/// sub-objects and the home objects, the scene variables the server sets, and the scene data.
/// </summary>
public class UEWorld
{
    private List<UEManager> mManagers = new List<UEManager>();
    private UEPlayerMan mPlayerMan;
    private UENPCMan mNPCMan;
    private UEMatterMan mMatterMan;
    private UESubObjMan mSubObjMan;
    private UEHomeFurnitureMan mHomeFurnitureMan;
    private UEWeddingCarMan mWeddingCarMan;
    private UEMaidObjMan mMaidMan;
    private UEHomeLandObjMan mHomeLandObjMan;
    // counts the objects born in this world, so an id reused later is told apart
    private uint mBornStamp = 0;

    public UEWorld(int instanceId)
    {
        InstanceID = instanceId;
        UEInstance conf = UEGlobal.GetInsanceConf();
        InstInfo = conf != null ? conf.GetInstanceInfo(instanceId) : null;
        sceneVarInfo = new Dictionary<int, int>();

        mPlayerMan = AddManager(new UEPlayerMan(this));
        mNPCMan = AddManager(new UENPCMan(this));
        mMatterMan = AddManager(new UEMatterMan(this));
        mSubObjMan = AddManager(new UESubObjMan(this));
        mWeddingCarMan = AddManager(new UEWeddingCarMan(this));
        mHomeLandObjMan = AddManager(new UEHomeLandObjMan(this));
        mHomeFurnitureMan = AddManager(new UEHomeFurnitureMan(this));
        mMaidMan = AddManager(new UEMaidObjMan(this));
    }

    private T AddManager<T>(T man) where T : UEManager
    {
        mManagers.Add(man);
        man.OnEnterWorld(this);
        return man;
    }

    public int InstanceID { get; private set; }
    public InstanceInfo InstInfo { get; private set; }

    // the scene has loaded
    public bool WorldLoaded { get; set; }

    // the scene's variables, as the server sets them
    public Dictionary<int, int> sceneVarInfo { get; private set; }

    public UEPlayerMan GetPlayerMan() { return mPlayerMan; }
    public UENPCMan GetNPCMan() { return mNPCMan; }
    public UEMatterMan GetMatterMan() { return mMatterMan; }
    public UESubObjMan GetSubObjMan() { return mSubObjMan; }
    public UEWeddingCarMan GetWeddingCarMan() { return mWeddingCarMan; }
    public UEHomeFurnitureMan GetHomeFurnitureMan() { return mHomeFurnitureMan; }
    public UEMaidObjMan GetMaidMan() { return mMaidMan; }
    public UEHomeLandObjMan GetHomeLandObjMan() { return mHomeLandObjMan; }

    public uint GetBornStamp()
    {
        return ++mBornStamp;
    }

    /// <summary>
    /// The object idobj of any kind; the host player included.
    /// </summary>
    public UEObject GetObject(long idobj, uint bornStamp = 0u, bool onlyAlive = false)
    {
        if (UENetDef.IsPlayerID(idobj))
            return mPlayerMan.GetPlayer(idobj, bornStamp, onlyAlive);
        if (UENetDef.IsNPCID(idobj))
            return mNPCMan.GetNPC(idobj, bornStamp, onlyAlive);
        if (UENetDef.IsMatterID(idobj))
            return mMatterMan.GetMatter(idobj, bornStamp);
        if (UENetDef.IsSubObjID(idobj))
            return mSubObjMan.GetSubObj(idobj, bornStamp);
        return null;
    }

    public void Tick(uint deltime)
    {
        for (int i = 0; i < mManagers.Count; i++)
        {
            mManagers[i].Tick(deltime);
        }
    }

    public void Release()
    {
        for (int i = 0; i < mManagers.Count; i++)
        {
            mManagers[i].OnLeaveWorld();
        }
        mManagers.Clear();
        WorldLoaded = false;
    }

    public float GetGroundHeight(Vector3 pos)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// The waypoints from the host to destPos in this world: the world holds no walk data (no
    /// scene navigation), so the route is the straight way to destPos.
    /// </summary>
    public List<Vector3> GetPathListBetweenTwoPosForHost(Vector3 destPos)
    {
        return new List<Vector3> { destPos };
    }

    /// <summary>
    /// The scene's data piece of that kind and id (a path, a region ...); null when the scene has
    /// none.
    /// </summary>
    public UEScnData GetScnData(ScnDataType type, uint id)
    {
        UEScene scene = BelraVexRoot.Scene;
        Dictionary<uint, UEScnData> dict = scene != null ? scene.GetScnDataDict(type) : null;
        UEScnData data;
        if (dict == null || !dict.TryGetValue(id, out data))
            return null;
        return data;
    }

    public string GetScnDataMd5()
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// The host stands in the scene's region regionId.
    /// </summary>
    public bool IsInRegion(int regionId)
    {
        UEScnDataRegion region = GetScnData(ScnDataType.SDT_REGION, (uint)regionId) as UEScnDataRegion;
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        return region != null && host != null && region.IsPointIn(host.GetPos());
    }

    public bool IsInLeagueWarRegion()
    {
        throw new NotImplementedException();
    }

    public void SetShadowLv(int lv)
    {
        throw new NotImplementedException();
    }
}
