/*
 * Decides periodically which registered objects get an overhead display and hands them pooled
 * UEHeadDlgMan instances. Objects register through SetObjHeadRef with a transform to follow and a
 * show callback. Tick, gated by _tickCnt, sorts the registered objects into the host player, other
 * players, monster NPCs, followings and the rest, filters each group, and gathers the survivors in
 * mNeedShowObjHeadList. Objects that are filtered out release their display. Each survivor gets a
 * manager from CreateHeadDlgMan, which reuses a free one before instantiating the prefab. The
 * class is a lazy singleton; Release tears it down together with UEHeadDlgMan.Root.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class UEHeadDlgManPool
{
    public class ObjHeadRef
    {
        public UEObject obj;
        public Transform parent;
        public Action onShowAllCallBack;
        public ObjHeadRef()
        {

        }

        public void Release()
        {
            obj = null;
            onShowAllCallBack = null;
        }
    }

    static UEHeadDlgManPool pool = null;
    /// <summary>
    /// This is the capacity of npcKeysArray. Monster NPCs beyond this many in one pass lose their
    /// display.
    /// </summary>
    const int VIS_MAX_COUNT = 256;
    List<UEHeadDlgMan> mHeadDlgManList = new List<UEHeadDlgMan>();
    Dictionary<UEObject, ObjHeadRef> mObjHeadRefDic = new Dictionary<UEObject, ObjHeadRef>();
    List<ObjHeadRef> mElsePlayerList = new List<ObjHeadRef>();
    List<ObjHeadRef> mFollowingList = new List<ObjHeadRef>();
    List<ObjHeadRef> mNeedShowObjHeadList = new List<ObjHeadRef>();
    /// <summary>
    /// A scratch buffer reused by each Tick; only its first cnt entries are valid in a given pass.
    /// </summary>
    object[] npcKeysArray = new object[VIS_MAX_COUNT];
    UECounter _tickCnt = new UECounter();

    private UEHeadDlgManPool()
    {
        // The period set here is what Tick waits for, so classification runs only intermittently,
        // not on every call.
        _tickCnt.period = 800;
        _tickCnt.Reset(false);
    }

    public static UEHeadDlgManPool GetInstance()
    {
        if (pool == null)
        {
            pool = new UEHeadDlgManPool();
        }
        return pool;
    }

    public void SetObjHeadRef(UEObject obj, Transform parent, Action showAllCallBack)
    {
        // Registering an object again updates its parent and callback in place instead of adding a
        // duplicate key.
        if (mObjHeadRefDic.ContainsKey(obj))
        {
            ObjHeadRef headRef = mObjHeadRefDic[obj];
            headRef.parent = parent;
            headRef.onShowAllCallBack = showAllCallBack;
        }
        else
        {
            ObjHeadRef headRef = new ObjHeadRef();
            headRef.obj = obj;
            headRef.parent = parent;
            headRef.onShowAllCallBack = showAllCallBack;
            mObjHeadRefDic.Add(obj, headRef);
        }
    }

    public void ReleaseObjHeadRef(UEObject obj)
    {
        // Unknown objects are ignored. The record's obj and callback are cleared before it leaves
        // the dictionary.
        if (mObjHeadRefDic.ContainsKey(obj))
        {
            ObjHeadRef headRef = mObjHeadRefDic[obj] as ObjHeadRef;
            headRef.Release();
            mObjHeadRefDic.Remove(obj);
        }
    }

    public UEHeadDlgMan CreateHeadDlgMan(UEObject obj)
    {
        // The first manager with isUsed false is reclaimed. A new one is instantiated and appended
        // only when none is free, so the list grows until OnLoadNewLevel or Release trims it.
        for (int i = 0; i < mHeadDlgManList.Count; ++i)
        {
            if (!mHeadDlgManList[i].isUsed)
            {
                mHeadDlgManList[i].InitInstance(obj);
                return mHeadDlgManList[i];
            }
        }

        GameObject resObj = UEUITools.GetPrefab(@"Interface&Dialog&3DText&UEHeadDlgMan");
        if (resObj == null)
        {
            BelraVex.UELogMan.LogError("cannot find ui path : UEHeadDlgMan", BelraVex.LoggerFile.LF_DEFAULT);
            return null;
        }

        // 创建文字管理器
        GameObject newObj = (GameObject)UEMonoTools.CreateChild(null, resObj);
        // 将其放在层
        NGUITools.SetLayer(newObj, 11);
        // The manager is kept across scene loads; OnLoadNewLevel later destroys only the instances
        // not in use.
        UnityEngine.Object.DontDestroyOnLoad(newObj);
        UEHeadDlgMan man = newObj.GetComponent<UEHeadDlgMan>();
        mHeadDlgManList.Add(man);
        man.InitInstance(obj);
        return man;
    }

    /// <summary>
    /// 释放
    /// </summary>
    public void Release()
    {
        // Destroys every manager, empties every collection and the shared Root, then drops the
        // singleton. npcKeysArray is left null, so this instance must not be ticked again.
        for (int i = 0; i < mHeadDlgManList.Count; ++i)
        {
            if (mHeadDlgManList[i] != null)
            {
                mHeadDlgManList[i].Destroy();
                mHeadDlgManList[i] = null;
            }
        }
        mHeadDlgManList.Clear();

        mObjHeadRefDic.Clear();
        mElsePlayerList.Clear();
        mFollowingList.Clear();
        mNeedShowObjHeadList.Clear();
        npcKeysArray = null;

        if (UEHeadDlgMan.Root != null)
        {
            UEMonoTools.Destroy(UEHeadDlgMan.Root.gameObject, false);
            UEHeadDlgMan.Root = null;
        }
        pool = null;
    }

    public void OnLoadNewLevel()
    {
        // The loop walks backwards so RemoveAt does not shift an unvisited entry into the current
        // index. Managers still in use are kept.
        for (int i = mHeadDlgManList.Count - 1; i >= 0; --i)
        {
            if (mHeadDlgManList[i] != null && !mHeadDlgManList[i].isUsed)
            {
                mHeadDlgManList[i].Destroy();
                mHeadDlgManList[i] = null;
                mHeadDlgManList.RemoveAt(i);
            }
        }
    }

    #region tick

    public void Tick(uint delTime)
    {
        // The pass runs only when _tickCnt.IncCounter returns true for the accumulated delTime.
        if (!_tickCnt.IncCounter(delTime))
        {
            return;
        }

        mNeedShowObjHeadList.Clear();
        mElsePlayerList.Clear();
        mFollowingList.Clear();

        int cnt = 0;
        if (mObjHeadRefDic != null)
        {
            Dictionary<UEObject, ObjHeadRef>.Enumerator it = mObjHeadRefDic.GetEnumerator();
            while (it.MoveNext())
            {
                UEObject obj = it.Current.Key;
                ObjHeadRef headRef = it.Current.Value;
                if (obj == null)
                {
                    continue;
                }

                // The host player is always shown. Other players and followings are gathered for
                // the filters below, and sub objects and demo players always lose their display.
                if (obj.IsHostPlayer()) // 主角算一个
                {
                    mNeedShowObjHeadList.Add(headRef);
                }
                else if (obj.IsElsePlayer()) //其他玩家算一个
                {
                    mElsePlayerList.Add(headRef);
                }
                else if (obj.IsMonsterNPC())
                {
                    // Monster NPCs past VIS_MAX_COUNT are released in dictionary enumeration
                    // order, before the distance sort. The ones dropped are therefore not
                    // necessarily the farthest.
                    if (cnt < VIS_MAX_COUNT)
                    {
                        npcKeysArray[cnt++] = obj;
                    }
                    else
                    {
                        obj.ReleaseHeadDlgMan();
                    }
                }
                else if (obj.IsSubObj())
                {
                    obj.ReleaseHeadDlgMan();
                }
                else
                {
                    UEDemoPlayer demoPlayer = obj as UEDemoPlayer;
                    UEFollowing following = obj as UEFollowing;
                    if (demoPlayer != null)
                    {
                        demoPlayer.ReleaseHeadDlgMan();
                    }
                    else if (following != null) // 跟随
                    {
                        mFollowingList.Add(headRef);
                    }
                    else
                    {
                        mNeedShowObjHeadList.Add(headRef);
                    }
                }
            }
        }

        // 过滤其他玩家，几个状态不显示 没有过滤距离
        for (int i = 0; i < mElsePlayerList.Count; ++i)
        {
            UEElsePlayer player = mElsePlayerList[i].obj as UEElsePlayer;
            if (player == null)
                continue;

            // Another player loses the display when the world's instance info turns player names
            // off, or when the player has the state flag tested here.
            bool display = true;
            // 是不是同界面不显示血条，或者就近参战， 隐身不显示
            if ((player.PlayerMan != null && player.PlayerMan.masterWorld != null && player.PlayerMan.masterWorld.InstInfo != null && !player.PlayerMan.masterWorld.InstInfo.showPlayerName) ||
                player.DoHaveState(17179869184ul))
            {
                display = false;
            }
            if (display)
            {
                mNeedShowObjHeadList.Add(mElsePlayerList[i]);
            }
            else
            {
                player.ReleaseHeadDlgMan();
            }
        }

        int calcNum = 0;      // 计算数量
        // The first cnt NPCs are sorted by distance to the host player, so the nearest ones get
        // the limited slots below.
        UEObjectUtil.objDistanceComparer.disType = UEObjectUtil.ObjDistanceCompare.DistanceType.DISTANCE_TO_HOST_H;
        UEObjectUtil.QuickSort(npcKeysArray, UEObjectUtil.objDistanceComparer, 0, cnt);
        for (int i = 0; i < cnt; ++i)
        {
            UENPC npc = npcKeysArray[i] as UENPC;
            if (npc == null)
            {
                continue;
            }
            // 隐形，潜行，不显示 隐身，切换场景不显示
            bool display = true;
            if (npc.DoHaveState(2251799813685248ul) || npc.DoHaveState(17179869184ul) ||
                npc.IsDiappearing() || (npc.MonDataConf != null && npc.MonDataConf.show_name == 0))
            {
                display = false;
            }

            if (!display)
            {
                npc.ReleaseHeadDlgMan();
            }
            else
            {
                // Only displayable NPCs use up the NpcNameMaxNum budget. For example, with a limit
                // of 3 and five displayable NPCs sorted nearest first, the first three are shown
                // and the last two released. An NPC hidden by state or config takes no slot.
                if (calcNum < UEGlobal.GetConfig().SysSet.NpcNameMaxNum)
                {
                    ++calcNum;
                    mNeedShowObjHeadList.Add(mObjHeadRefDic[npc]);
                }
                else
                {
                    npc.ReleaseHeadDlgMan();
                }
            }
        }

        // 跟随坐骑的显示与否
        for (int i = 0; i < mFollowingList.Count; ++i)
        {
            UEFollowing following = mFollowingList[i].obj as UEFollowing;
            if (following == null) continue;
            // A following object keeps its display only while Visible is true.
            if (following.Visible == false)
            {
                following.ReleaseHeadDlgMan();
            }
            else
            {
                mNeedShowObjHeadList.Add(mFollowingList[i]);
            }
        }


        for (int i = 0; i < mNeedShowObjHeadList.Count; ++i)
        {
            UEObject obj = mNeedShowObjHeadList[i].obj;
            if (obj == null) continue;
            // An object without a manager gets a new one with scale 0.5 and a cyan template
            // colour; an existing manager is reused as it is.
            if (obj.HeadDlgMan == null)
            {
                obj.HeadDlgMan = CreateHeadDlgMan(obj);
                obj.HeadDlgMan.SetScale(0.5f);
                obj.HeadDlgMan.SetOriColor(Color.cyan);
            }
            obj.HeadDlgMan.SetHangPoint(mNeedShowObjHeadList[i].parent);
            // The callback is set before ShowAll, so it runs if this call turns the display on.
            // For a display that is already shown, ShowAll does nothing.
            obj.HeadDlgMan.SetOnShowAllCallback(mNeedShowObjHeadList[i].onShowAllCallBack);
            obj.HeadDlgMan.ShowAll(true);
        }
    }

    #endregion
}
