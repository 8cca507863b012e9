/*
 * Keeps every piece of furniture in the home-house instance in two maps, bought pieces keyed by
 * their MID and preview pieces keyed by local ids counted up from PRIVIEW_INIT_NUM, and drives
 * their ticking, ray and brush tracing, tap handling and release. New pieces are built by
 * CreateFurnitureObj, which picks the Normal or SingleFixed class from the config's furniture
 * type, and are then registered by AddPreviewFurniture or AddBuyFurniture, which also consume the
 * pending delete and pull-back ids held by the home cell manager. One-per-room fixtures such as
 * walls, floors and doors are swapped in two steps: ChangeSingleFixedFurniture parks the new
 * piece's id per type, and ChangeFurnitureInTick, run from Tick, deletes the shown piece only once
 * the new one has fully loaded. Two id lists let placements and deletions be held back and later
 * sent to the server as one batch through UEC2SCmd.PutFurnitureLst.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using BelraVex;

public class UEHomeFurnitureMan : UEManager
{
    /// <summary>
    /// First local id for preview pieces; CreateTemFurnitureIndex hands out 10000, 10001 and so on,
    /// and the counter is not reset in OnLeaveWorld.
    /// </summary>
    public const int PRIVIEW_INIT_NUM = 10000;
    /// <summary>
    /// Bought pieces keyed by MID; AddBuyFurniture replaces an entry that reuses an existing MID
    /// after releasing the old object.
    /// </summary>
    private Dictionary<int, UEHomeFurnitureObjBase> mBuyHomeFurnitureDic = new Dictionary<int, UEHomeFurnitureObjBase>();
    /// <summary>
    /// Preview pieces keyed by their local id; GetFurnitureObj searches this map only after the
    /// bought map, so a bought piece with the same key would be found first.
    /// </summary>
    private Dictionary<int, UEHomeFurnitureObjBase> mPreviewHomeFurnitureDic = new Dictionary<int, UEHomeFurnitureObjBase>();
    /// <summary>
    /// One entry per single-fixed furniture type, created lazily by ChangeSingleFixedFurniture the
    /// first time a fixture of that type is added.
    /// </summary>
    private Dictionary<UEHomeFurnitureType,SingleFixedDic> mSingleFixedFurnitureDic = new Dictionary<UEHomeFurnitureType,SingleFixedDic>();

    /// <summary>
    /// MIDs of bought pieces whose deletion is held back until DeleteDelayFurniture sends them as
    /// one batch.
    /// </summary>
    List<int> DelayDeleteList = new List<int>();
    /// <summary>
    /// MIDs of pieces whose placement is held back; DelayFurniturePutOut hides them and
    /// DelayFurniturePutIn places or sends them and empties the list.
    /// </summary>
    List<int> DelayPutIndexList = new List<int>();

    /// <summary>
    /// Swap state for one single-fixed type; -1 in either id field means no piece.
    /// </summary>
    public class SingleFixedDic
    {
        /// <summary>
        /// Id of a newly added fixture still waiting for its model to load; ChangeFurnitureInTick
        /// promotes it to curentShowId and sets this back to -1.
        /// </summary>
        public int cacheFurnitureId;
        /// <summary>
        /// Id of the fixture now on show for this type, whether a bought MID or a preview id.
        /// </summary>
        public int curentShowId;
        /// <summary>
        /// Init info of the last bought fixture that finished loading, recorded in
        /// ChangeFurnitureInTick and used by ResetSingleFixedFurniture to bring it back.
        /// </summary>
        public FurnitureInitInfo lastUseAndHaveBuyInfo;
    }
    /// <summary>
    /// Next preview id; post-incremented on each use, so ids never repeat within the life of this
    /// manager.
    /// </summary>
    int PreviewHomeFurnitureIndex = PRIVIEW_INIT_NUM;
    public UEHomeFurnitureMan(UEWorld world)
        : base(world)
    {
        idManger = (int)UEMANAGERID.HOMEFURNITURE;
        // Parent object for every piece created in CreateFurnitureObj; DontDestroyOnLoad keeps it,
        // and so the furniture under it, alive across scene loads.
        ManObj = UEMonoTools.NewGameObject("HomeFurniture");
        UnityEngine.GameObject.DontDestroyOnLoad(ManObj);
    }

    public int GetmPreviewHomeFurnitureDicNum()
    {
        return mPreviewHomeFurnitureDic.Count;
    }
    //----------------------------------------------

    ///----------------------------------------------
    public override bool OnLeaveWorld()
    {
        // The base call runs even outside the home instance, but the maps are only cleared when
        // inside it; otherwise false is returned and all furniture is kept.
        base.OnLeaveWorld();
        if (!UEGlobal.isInHomeHouseInstance())
            return false;

        // Passing true releases single-fixed previews as well and leaves resetTypes empty, so
        // ResetSingleFixedFurniture does not re-create bought fixtures just before
        // ReleaseBuyHomeFurniture releases them.
        ReleasePreviewHomeFurniture(true);
        ReleaseBuyHomeFurniture();
        // The swap state holds ids of pieces that were just released, so it is cleared with them.
        mSingleFixedFurnitureDic.Clear();
        DelayPutIndexList.Clear();

        // Puts the camera back into the game controller and resets it once the house furniture is
        // gone.
        if (UEGlobal.GetCamCtrlMan() != null)
        {
            UEGlobal.GetCamCtrlMan().SetCurCamCtrl(UECameraCtrl.CTRL_TYPE.GAME, true);
            UEGlobal.GetCamCtrlMan().GetGameCamCtrl().Reset();
        }
        return true;
    }

    ///----------------------------------------------
    public override bool RayTrace(UERayTrace pTraceInfo)
    {
        if (!UEGlobal.isInHomeHouseInstance())
            return false;

        // Both maps are walked without stopping at the first hit, so every selectable piece gets
        // to test against and update pTraceInfo; the result is true if any piece reported a hit.
        bool bHitted = false;
        foreach (KeyValuePair<int, UEHomeFurnitureObjBase> kv in mBuyHomeFurnitureDic)
        {
            UEHomeFurnitureObjBase pHomeFurniture = kv.Value;
            if (!pHomeFurniture.CanSelect())
                continue;

            if (pHomeFurniture.RayTrace(pTraceInfo))
                bHitted = true;
        }

        foreach (KeyValuePair<int, UEHomeFurnitureObjBase> kv in mPreviewHomeFurnitureDic)
        {
            UEHomeFurnitureObjBase pHomeFurniture = kv.Value;
            if (!pHomeFurniture.CanSelect())
                continue;

            if (pHomeFurniture.RayTrace(pTraceInfo))
                bHitted = true;
        }

        return bHitted;
    }

    public override bool BrushTrace(BrushTraceInfo pTraceInfo)
    {
        if (!UEGlobal.isInHomeHouseInstance())
            return false;

        // Only bought pieces take part in brush traces, and unlike RayTrace there is no CanSelect
        // filter.
        bool bHitted = false;
        foreach (KeyValuePair<int, UEHomeFurnitureObjBase> kv in mBuyHomeFurnitureDic)
        {
            UEHomeFurnitureObjBase pFurniture = kv.Value;
            if (pFurniture.BrushTrace(pTraceInfo))
                bHitted = true;
        }

        return bHitted;
    }
    public bool ProcessMessage(UEMsg msg)
    {
        // Message id 400 goes to the tap handler; every other id is ignored, and the method always
        // returns true.
        switch (msg.id)
        {
            case 400:
                OnMsgTap(msg);
                break;

            default:

                break;
        }
        return true;
    }

    /// <summary>
    /// Turns a tap into a ray from the scene camera and, on a hit, passes the hit object's id to
    /// ClickFurniture.
    /// </summary>
    void OnMsgTap(UEMsg msg)
    {
        // 使用射线相交的方式来进行处理
        UnityEngine.Vector2 screenPos = new UnityEngine.Vector2(
            UEMathUtil.Fix16ToFloat(msg.param1),
            UEMathUtil.Fix16ToFloat(msg.param2)
        );

        // The tap coordinates arrive as 16.16 fixed-point values in param1 and param2 and are
        // converted to float screen pixels above.
        UnityEngine.Ray ray = BelraVexRoot.UECamera.Camera.ScreenPointToRay(screenPos);
        UETraceRt trace;
        uint inHouseMask = 3u;
        // The ray is tested out to 2000 units against the collision layers in inHouseMask; only a
        // hit whose hitEntity is 7 is routed to the furniture click.
        if ( UECollision.RayTrace(ray.origin, ray.direction, 2000f, out trace, inHouseMask) )
        {
            long objId = trace.objectID;
            UInt32 entityId = trace.hitEntity;
            switch (entityId)
            {
                case 7u:
                    {
                        // objectID is a long and is cast to int to match the furniture map keys.
                        ClickFurniture((int)objId);
                    }
                    break;
                default:
                    break;
            }
        }
    }
    public void ClickFurniture(int mid)
    {
        // Looks in the bought map first and then the preview map; an id found in neither is
        // ignored.
        UEHomeFurnitureObjBase obj= GetFurnitureObj(mid);//传入的是家具的ID要取物体的ID
        if (obj != null)
            obj.OnClick();
    }
    //判断装修模式死否要进入该模式的标志
    //判断基础家具是否加载和初始化
    public bool IsBaseFurnitureEntityInit()
    {
        // An empty map returns false, so this gate stays closed until at least one bought piece
        // exists.
        if (mBuyHomeFurnitureDic != null && mBuyHomeFurnitureDic.Count > 0)
        {
            bool isCurrentNotInit = false;
            foreach (KeyValuePair<int, UEHomeFurnitureObjBase> kv in mBuyHomeFurnitureDic) // 迭代器
            {
                UEHomeFurnitureObjBase buyFurniture = kv.Value;
                // Pieces whose model load failed are not waited on.
                if (buyFurniture == null || (!buyFurniture.isModelLoadErr))
                {
                    // Only the seven structural types are required to have an entity; normal
                    // pieces, murals and carpets are not, so a slow carpet does not hold up the
                    // check.
                    if (buyFurniture.type == UEHomeFurnitureType.CEILING
                        || buyFurniture.type == UEHomeFurnitureType.DOOR
                        || buyFurniture.type == UEHomeFurnitureType.DROPLIGHT
                        || buyFurniture.type == UEHomeFurnitureType.FIREPLACE
                        || buyFurniture.type == UEHomeFurnitureType.FLOOR
                        || buyFurniture.type == UEHomeFurnitureType.WALL
                        || buyFurniture.type == UEHomeFurnitureType.WINDOW)
                        //不加载地毯，这样就不会阻塞进入装修
                    {
                        // A piece counts as ready once GetActiveEntity returns an entity with a
                        // transform.
                        if (buyFurniture.GetActiveEntity() == null
                                || buyFurniture.GetActiveEntity().transform == null)
                        {
                            isCurrentNotInit = true;
                        }

                    }
                
                }
            }
            // True only when no checked structural piece was still missing its entity.
            return !isCurrentNotInit;
        }
        return false;
    }
    //装修模式下判断家具是否加载和初始化
    public bool IsAllFurnitureEntityInit()
    {
        // Same readiness test as IsBaseFurnitureEntityInit but over every bought type; returns
        // false on an empty map and at the first piece not yet loaded.
        if (mBuyHomeFurnitureDic != null && mBuyHomeFurnitureDic.Count > 0)
        {
            foreach (KeyValuePair<int, UEHomeFurnitureObjBase> kv in mBuyHomeFurnitureDic) // 迭代器
            {
                UEHomeFurnitureObjBase buyFurniture = kv.Value;
                // Null entries and pieces with a model load error are skipped rather than failing
                // the check.
                if (buyFurniture == null ||buyFurniture.isModelLoadErr)
                {
                    continue;
                }
                if (buyFurniture.GetActiveEntity() == null
                        || buyFurniture.GetActiveEntity().transform == null)
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }

    public UEHomeFurnitureObjBase GetFurnitureObj(int index)
    {
        // Bought pieces win over previews when both maps hold the same key; null is returned when
        // neither does.
        UEHomeFurnitureObjBase ret = GetHaveBuyFurniture(index);
        if (ret != null)
        {
            return ret;
        }

        ret = GetPreviewFurniture(index);
        if (ret != null)
        {
            return ret;
        }

        return null;
    }

    private UEHomeFurnitureObjBase GetHaveBuyFurniture(int index)
    {
        UEHomeFurnitureObjBase obj;
        if (mBuyHomeFurnitureDic != null
            && (mBuyHomeFurnitureDic.TryGetValue(index, out obj) == true))
            return obj;
        return null;
    }

    private UEHomeFurnitureObjBase GetPreviewFurniture(int index)
    {
        UEHomeFurnitureObjBase obj;
        if (mPreviewHomeFurnitureDic != null
            && (mPreviewHomeFurnitureDic.TryGetValue(index, out obj) == true))
            return obj;
        return null;
    }

    /// <summary>
    /// Releases and removes the id from both maps; an id present in neither, such as -1, does
    /// nothing.
    /// </summary>
    public void DeleteFurnitureByIndex(int index)
    {
        UEHomeFurnitureObjBase obj;
        if (mBuyHomeFurnitureDic != null
            && (mBuyHomeFurnitureDic.TryGetValue(index, out obj) == true))
        {
            obj.Release();
            mBuyHomeFurnitureDic.Remove(index);
        }

        if (mPreviewHomeFurnitureDic != null
            && (mPreviewHomeFurnitureDic.TryGetValue(index, out obj) == true))
        {
            obj.Release();
            mPreviewHomeFurnitureDic.Remove(index);
        }
    }

    public void SetFurniturePos(FurnitureInitInfo info)
    {
        UEHomeFurnitureObjBase obj;
        // Only bought Normal pieces can be moved this way; previews and single-fixed pieces are
        // left as they are.
        if (mBuyHomeFurnitureDic != null && (mBuyHomeFurnitureDic.TryGetValue(info.mid, out obj) == true))
        {
            UEHomeFurnitureNormal fur = obj as UEHomeFurnitureNormal;
            if (fur != null)
            {
                // Selection is cleared before the piece is lifted so the move does not leave it in
                // a selected state.
                fur.isSelected = false;
                // The piece is un-put while it still holds its old cell coordinates, then put
                // again after SetCellXZ, so placement is applied at the new cells.
                fur.PutFurniture(false);
                fur.SetCellXZ(info.cellX, info.cellZ);
                fur.PutFurniture(true);
            }
        }
    }

    public bool isSingleFixedFurniture(uint Tid)
    {
        DATA_TYPE dt;
        // Looks up the furniture config for Tid; an unknown Tid gives false.
        FURNITURE_CONFIG fi = UEGlobal.GetDataMan().GetData(Tid, ID_SPACE.ID_SPACE_CONFIG, out dt) as FURNITURE_CONFIG;
        if (fi != null)
        {
            UEHomeFurnitureType fur_type = (UEHomeFurnitureType)fi.furniture_type;
            if (GetLogicType(fur_type) == FurnitureLogicType.SingleFixed)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when Tid matches either the fixture shown for its type or the fixture still loading for
    /// it.
    /// </summary>
    public bool isCurrentUsingSingleFixed(uint Tid)
    {
        DATA_TYPE dt;
        FURNITURE_CONFIG fi = UEGlobal.GetDataMan().GetData(Tid, ID_SPACE.ID_SPACE_CONFIG, out dt) as FURNITURE_CONFIG;
        if (fi != null)
        {
            UEHomeFurnitureType fur_type = (UEHomeFurnitureType)fi.furniture_type;
            // Also false for types that have never had a fixture added, since no entry exists for
            // them yet.
            if (GetLogicType(fur_type) == FurnitureLogicType.SingleFixed
                && mSingleFixedFurnitureDic != null
                && mSingleFixedFurnitureDic.ContainsKey(fur_type) 
                && mSingleFixedFurnitureDic[fur_type] != null)
            {
                // The shown fixture is checked first, then the pending one in cacheFurnitureId.
                UEHomeFurnitureSingleFixed curFurnitureShow = GetFurnitureObj(mSingleFixedFurnitureDic[fur_type].curentShowId) as UEHomeFurnitureSingleFixed;
                if (curFurnitureShow != null && curFurnitureShow.TID == Tid)
                {
                    return true;
                }
                UEHomeFurnitureSingleFixed curPreviewFurniture = GetFurnitureObj(mSingleFixedFurnitureDic[fur_type].cacheFurnitureId) as UEHomeFurnitureSingleFixed;
                if (curPreviewFurniture != null && curPreviewFurniture.TID == Tid)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns 0 without side effects when there is no cell manager or info is null.
    /// </summary>
    public int AddPreviewFurniture(FurnitureInitInfo info)
    {
        // The new local id is written into info.mid, so the caller's info object is changed.
        if (UEGlobal.GetHomeCellMan() == null || info == null)
            return 0;

        //生成一个临时ID， 在临时物件序列号中
        info.mid = CreateTemFurnitureIndex();

        // If creation fails the id is still used up and returned, but nothing is added to the map.
        UEHomeFurnitureObjBase obj = CreateFurnitureObj(info);
        if (obj != null)
        {
            obj.isBuy = false;
            // The previous NeedDeleteFurnitureId piece is deleted and the field reset to -1 so it
            // is handled only once.
            mPreviewHomeFurnitureDic.Add(info.mid, obj);

            //如果是替换则删掉旧物件
            UEGlobal.GetHomeCellMan().DeleteFuriniture(UEGlobal.GetHomeCellMan().NeedDeleteFurnitureId, false);
            UEGlobal.GetHomeCellMan().NeedDeleteFurnitureId = -1;
            //将被压缩掉的物品删除
            UEHomeFurnitureNormal fur = GetFurnitureObj(UEGlobal.GetHomeCellMan().PullbackFurniture) as UEHomeFurnitureNormal;
            if (fur!=null)
            {
                if (!fur.isLegal())
                {
                    UEGlobal.GetHomeCellMan().DeleteFuriniture(UEGlobal.GetHomeCellMan().PullbackFurniture, false);
                }
            }
            // The pull-back piece is deleted only if it is no longer legal where it stands; the
            // field is reset to -1 either way.
            UEGlobal.GetHomeCellMan().PullbackFurniture = -1;

            // A single-fixed preview becomes the pending fixture of its type and replaces the
            // shown one once loaded.
            UEHomeFurnitureSingleFixed furSF = obj as UEHomeFurnitureSingleFixed;
            if (furSF != null)
            {
                ChangeSingleFixedFurniture(furSF);
            }
        }


        return info.mid;
    }

    /// <summary>
    /// Registers a piece the server reports as bought; does nothing without a cell manager,
    /// homeland manager or data manager, or when the Tid has no config.
    /// </summary>
    public void AddBuyFurniture(FurnitureInitInfo info,bool DeleteIllegal = false)
    {
        if (UEGlobal.GetHomeCellMan() == null || UEGlobal.GetHomelandMan()==null)
            return ;

        DATA_TYPE dt;
        DataMan data = UEGlobal.GetDataMan();
        if (data != null)
        {
            FURNITURE_CONFIG dataFurniture = data.GetData(info.tid, ID_SPACE.ID_SPACE_CONFIG, out dt) as FURNITURE_CONFIG;
            if (dataFurniture != null)
            {
                UEHomeFurnitureType fur_type = (UEHomeFurnitureType)dataFurniture.furniture_type;
                // When the server confirms the very fixture already shown for its type, no new
                // object is built.
                if (GetLogicType(fur_type) == FurnitureLogicType.SingleFixed 
                    && mSingleFixedFurnitureDic != null
                    && mSingleFixedFurnitureDic.ContainsKey(fur_type)
                    && mSingleFixedFurnitureDic[fur_type] != null
                    && mSingleFixedFurnitureDic[fur_type].curentShowId == info.mid)
                {
                    //说明为直购状态的物件
                    int OldID = mSingleFixedFurnitureDic[fur_type].cacheFurnitureId;
                    // A different pending fixture of that type is deleted and the pending id
                    // cleared, so the confirmed one stays on show.
                    if (OldID != info.mid)
                    {
                        DeleteFurnitureByIndex(OldID);
                        mSingleFixedFurnitureDic[fur_type].cacheFurnitureId = -1;
                    }
                    return;
                }

                // If creation fails nothing is added and the pending delete and pull-back ids are
                // left untouched.
                UEHomeFurnitureObjBase obj = CreateFurnitureObj(info);
                if (obj != null)
                {
                    obj.isBuy = true;
                    // A MID already in the map has its old object released before the new one
                    // takes the slot.
                    if (mBuyHomeFurnitureDic.ContainsKey(info.mid))
                    {
                        //防止服务器端分配了重复的ID
                        mBuyHomeFurnitureDic[info.mid].Release();
                        mBuyHomeFurnitureDic[info.mid] = obj;
                    }
                    else
                    {
                        mBuyHomeFurnitureDic.Add(info.mid, obj);
                    }

                    //根据当前 cellMan中 NeedDeleteFurnitureId和PullbackFurniture存储的信息
                    //清理无用的该删除的物件,和可压缩的物件
                    UEGlobal.GetHomeCellMan().DeleteFuriniture(UEGlobal.GetHomeCellMan().NeedDeleteFurnitureId, false);
                    // Same clean-up as in AddPreviewFurniture: the replaced piece is deleted, and
                    // the pull-back piece is deleted only if illegal, each field then set to -1.
                    UEGlobal.GetHomeCellMan().NeedDeleteFurnitureId = -1;


                    //将被压缩掉的物品删除
                    UEHomeFurnitureNormal fur = GetFurnitureObj(UEGlobal.GetHomeCellMan().PullbackFurniture) as UEHomeFurnitureNormal;
                    if (fur!=null)
                    {
                        if (!fur.isLegal())
                        {
                            UEGlobal.GetHomeCellMan().DeleteFuriniture(UEGlobal.GetHomeCellMan().PullbackFurniture, false);
                        }
                    }
                    UEGlobal.GetHomeCellMan().PullbackFurniture = -1;
                    UEHomeFurnitureNormal normal = obj as UEHomeFurnitureNormal;
                    if (normal != null)
                    {
                        bool Noput = false;
                        // DeleteIllegal only matters for Normal pieces that fail isLegal; all
                        // others are placed normally.
                        if (DeleteIllegal && (!normal.isLegal()) )
                        {
                            //服务器非法放置  客户端无法容错 只能将错就错   先放置 进行爆炸特效显示 在销毁原有家具
                            Noput = true;
                        }
                        if (Noput)
                        {
                            //服务器非法放置  客户端无法容错 只能将错就错   先放置 进行爆炸特效显示 在销毁原有家具
                            UEC2SCmd.PutFurniture(obj.MID, 0, 0, 0, false, (int)obj.TID);
                            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("HOME_DECORATION_PUT_ERR_POISITION"),dataFurniture.name), DlgTipMan.MessageType.ERROR, false);
                        }
                        else
                        {
                            // The piece is placed first, then queued for a held-back placement or
                            // deletion if it reports either need.
                            normal.PutFurniture(true);
                            if (normal.IsDelayPut())
                            {
                                //非装修状态 需屏蔽 要等到真正进入后再统一显示
                                if (UEGlobal.GetFurnitureMan() != null)
                                    UEGlobal.GetFurnitureMan().AddInDelayPutIndexList(obj.MID);
                            }
                            if (normal.isDelayDelete())
                            {
                                //装修状态下不可删除已购买家具
                                if (UEGlobal.GetFurnitureMan() != null)
                                    UEGlobal.GetFurnitureMan().AddInDelayDeleteList(obj.MID);
                            }
                        }
                    }
                    //放置好单元型物品后，自动替换相应的单例物品
                    UEHomeFurnitureSingleFixed furSF = obj as UEHomeFurnitureSingleFixed;
                    // As with previews, a bought single-fixed piece becomes the pending fixture of
                    // its type.
                    if (furSF!=null)
                    {
                        ChangeSingleFixedFurniture(furSF);
                    }
                }
            }
        }
    }
    //获得当前显示的单例物品
    public UEHomeFurnitureSingleFixed GetSingleFixedFurnitureByType(UEHomeFurnitureType type)
    {
        // Returns null when the type has no entry or the shown id is not found in either map.
        if (mSingleFixedFurnitureDic.ContainsKey(type)
            && mSingleFixedFurnitureDic[type] != null)
        {
            return GetFurnitureObj(mSingleFixedFurnitureDic[type].curentShowId) as UEHomeFurnitureSingleFixed;
        }
        return null;
    }

    /// <summary>
    /// This re-adds the last bought, fully loaded fixture of the type. It does nothing when no info
    /// has been recorded. It always returns null.
    /// </summary>
    public UEHomeFurnitureSingleFixed ResetSingleFixedFurniture(UEHomeFurnitureType type)
    {
        // Types with no entry or no recorded bought info are left alone.
        if (mSingleFixedFurnitureDic.ContainsKey(type)
            && mSingleFixedFurnitureDic[type].lastUseAndHaveBuyInfo != null)
        {
            // Example: shown MID 5 with preview 10003 still pending gives curentShowId == 5, so
            // AddBuyFurniture just deletes 10003; if 10003 had already been shown, a new object
            // for MID 5 is created, parked as pending, and replaces 10003 once loaded.
            AddBuyFurniture(mSingleFixedFurnitureDic[type].lastUseAndHaveBuyInfo);
        }
        return null;
    }

    /// <summary>
    /// Records Obj as the pending fixture of its type; null does nothing.
    /// </summary>
    private void ChangeSingleFixedFurniture(UEHomeFurnitureSingleFixed Obj)
    {
        if (Obj != null)
        {

            SingleFixedDic SingleSet ;
            // A new entry starts with both ids at -1 and no bought info.
            if (!mSingleFixedFurnitureDic.TryGetValue(Obj.type, out SingleSet))
            {            
                SingleSet = new SingleFixedDic();
                SingleSet.cacheFurnitureId = -1;
                SingleSet.curentShowId = -1;
                SingleSet.lastUseAndHaveBuyInfo = null;
                mSingleFixedFurnitureDic.Add(Obj.type,SingleSet);
            }

            int OldID = mSingleFixedFurnitureDic[Obj.type].cacheFurnitureId;
            // A different earlier pending fixture is deleted at once, so at most one fixture per
            // type waits to load; re-adding the same MID changes nothing.
            if (OldID != Obj.MID)
            {
                DeleteFurnitureByIndex(OldID);
                mSingleFixedFurnitureDic[Obj.type].cacheFurnitureId = Obj.MID;
            }
        }
    }

    /// <summary>
    /// Runs every Tick and promotes each pending fixture whose model is initialised and fully
    /// loaded, so the old one is removed only when the new one can show.
    /// </summary>
    void ChangeFurnitureInTick()
    {
        int curID = -1;
        int OldID = -1;
        foreach (KeyValuePair<UEHomeFurnitureType, SingleFixedDic> kv in mSingleFixedFurnitureDic)
        {
            // Types with no pending fixture hold -1 here, and the lookup then finds no piece.
            curID = kv.Value.cacheFurnitureId;
            UEHomeFurnitureSingleFixed obj = GetFurnitureObj(curID) as UEHomeFurnitureSingleFixed;
            if (obj != null && obj.mModelInited && obj.GetActiveEntity() != null && obj.mModelLoadAll )
            {
                if (mSingleFixedFurnitureDic != null && mSingleFixedFurnitureDic[obj.type]!=null)
                {
                    // Only bought fixtures are remembered as the one to restore; previews never
                    // overwrite lastUseAndHaveBuyInfo.
                    if (obj.isBuy)
                    {
                        mSingleFixedFurnitureDic[obj.type].lastUseAndHaveBuyInfo = obj.GetFurnitureInitInfo();
                    }

                    // The shown fixture is deleted unless it is the same id as the pending one.
                    OldID = mSingleFixedFurnitureDic[obj.type].curentShowId;
                    if (curID != OldID)
                    {
                        DeleteFurnitureByIndex(OldID);
                    }
                    // Example: shown 5, pending 8 loaded: 5 is deleted, curentShowId becomes 8 and
                    // cacheFurnitureId -1.
                    mSingleFixedFurnitureDic[obj.type].cacheFurnitureId = -1;
                    mSingleFixedFurnitureDic[obj.type].curentShowId = obj.MID;

                }
            }
        }
    }
    public void ReleasePreviewHomeFurniture(bool leaveWorld = false)
    {
        // Ids to remove are collected and removed after the loop, because the map cannot change
        // while the foreach enumerates it.
        List<int> IDlist = new List<int>();
        List<UEHomeFurnitureType> resetTypes = new List<UEHomeFurnitureType>();
        foreach (KeyValuePair<int, UEHomeFurnitureObjBase> kv in mPreviewHomeFurnitureDic)
        {
            bool isSingleFixed = false;
            UEHomeFurnitureType singleType =  UEHomeFurnitureType.ERROR;
            // Outside a world exit, single-fixed previews are detected so they can be kept and
            // reset below.
            if (!leaveWorld)
            {

                UEHomeFurnitureSingleFixed FixedSingle = kv.Value as UEHomeFurnitureSingleFixed;
                if (FixedSingle != null)
                {
                    isSingleFixed = true;
                    singleType = FixedSingle.type;
                }
            }
            if (isSingleFixed)
            {
                // A one-per-room preview is not released here. It stays in the preview map, and
                // the bought fixture is re-added through AddBuyFurniture after the loop and later
                // replaces it in ChangeFurnitureInTick.
                resetTypes.Add(singleType);
            }
            else
            {
                kv.Value.Release();
                IDlist.Add(kv.Value.MID);
            }
        }
        for (int i = 0; i < IDlist.Count;i++ )
        {
            mPreviewHomeFurnitureDic.Remove(IDlist[i]);
        }
        // Each call goes through ResetSingleFixedFurniture, so two previews of one type give two
        // calls for that type.
        for (int i = 0; i < resetTypes.Count; i++)
        {
            ResetSingleFixedFurniture(resetTypes[i]);
        }
    }




    public void ReleaseBuyHomeFurniture()
    {
        // Every bought piece is released before the map is cleared; the swap state in
        // mSingleFixedFurnitureDic is not touched here.
        foreach (KeyValuePair<int, UEHomeFurnitureObjBase> kv in mBuyHomeFurnitureDic)
        {
            kv.Value.Release();
        }
        mBuyHomeFurnitureDic.Clear();
    }

    private int CreateTemFurnitureIndex()
    {
        // Post-increment: returns the current value and then advances, so the first call gives
        // 10000.
        return PreviewHomeFurnitureIndex++;
    }
    //通用创建家具
    public UEHomeFurnitureObjBase CreateFurnitureObj(FurnitureInitInfo info)
    {
        // Returns null when the data manager or info is missing, when the config is not found,
        // when the type maps to no logic class, or when Init fails.
        UEHomeFurnitureObjBase obj = null;

        if (UEGlobal.GetDataMan() != null && info != null)
        {
            DATA_TYPE dt;
            FURNITURE_CONFIG dataFurniture = UEGlobal.GetDataMan().GetData(info.tid, ID_SPACE.ID_SPACE_CONFIG, out dt) as FURNITURE_CONFIG;
            if (dataFurniture != null)
            {
                // GetLogicType chooses the class; an unlisted type gives Error, which is logged
                // and ends with null.
                switch (GetLogicType((UEHomeFurnitureType)dataFurniture.furniture_type))
                {
                    case FurnitureLogicType.Normal:
                        {
                            obj = new UEHomeFurnitureNormal(this);
                        }
                        break;
                    case FurnitureLogicType.SingleFixed:
                        {
                            obj = new UEHomeFurnitureSingleFixed(this);
                        }
                        break;
                    default:
                        UELogMan.LogError("Wrong UEHomeFurnitureObj type: " + (UEHomeFurnitureType)dataFurniture.furniture_type);
                        break;
                }

                if (obj == null)
                {
                    return null;
                }
                // The parent and BornStamp are set before Init, so Init runs with both in place.
                obj.SetParent(ManObj.transform);

                obj.BornStamp = masterWorld.GetBornStamp();
                // A failed Init is logged and the new object is dropped without being added to any
                // map.
                if (!obj.Init(info))
                {
                    UELogMan.LogError("UEHomeFurnitureMan::CreateFurnitureObj Error!");
                    return null;
                }

            }
        }

        return obj;
    }

    //----------------------------------------------
    public override void Tick(UInt32 deltime)
    {
        // Nothing ticks outside the home instance.
        if (!UEGlobal.isInHomeHouseInstance())
            return;

        foreach (KeyValuePair<int, UEHomeFurnitureObjBase> kv in mBuyHomeFurnitureDic)
        {
            UEHomeFurnitureObjBase buyFurniture = kv.Value;
            if (buyFurniture != null)
            {
                buyFurniture.Tick(deltime);
            }
        }
        // Previews tick after bought pieces, and the single-fixed swap check runs once both maps
        // have ticked, before the base tick.
        foreach (KeyValuePair<int, UEHomeFurnitureObjBase> kv in mPreviewHomeFurnitureDic)
        {
            UEHomeFurnitureObjBase previewFurniture = kv.Value;
            if (previewFurniture != null)
            {
                previewFurniture.Tick(deltime);
            }
        }
        //监视替换逻辑
		ChangeFurnitureInTick();

        base.Tick(deltime);

    }

    /// <summary>
    /// Maps each furniture type to its logic class: three free-standing types are Normal, seven
    /// structural types are SingleFixed, and anything else is Error.
    /// </summary>
    public static FurnitureLogicType GetLogicType(UEHomeFurnitureType type)
    {
        switch (type)
        {
            case UEHomeFurnitureType.NORMAL:
            case UEHomeFurnitureType.MURAL:
            case UEHomeFurnitureType.CARPET:
                return FurnitureLogicType.Normal;
            case UEHomeFurnitureType.DROPLIGHT:
            case UEHomeFurnitureType.FIREPLACE:
            case UEHomeFurnitureType.WALL:
            case UEHomeFurnitureType.CEILING:
            case UEHomeFurnitureType.FLOOR:
            case UEHomeFurnitureType.WINDOW:
            case UEHomeFurnitureType.DOOR:
                return FurnitureLogicType.SingleFixed;
            default:
                return FurnitureLogicType.Error;
        }
    }

    /// <summary>
    /// Builds one-click buy entries from the preview pieces and fills preivewLst with the local ids
    /// of the Normal pieces included.
    /// </summary>
    public List<UEGSC2SBuyFurniture.BuyInfo> GetBuyAllCmdInfo(out List<int> preivewLst)
    {
        //遍历正在显示的家具生成一键购买指令
        preivewLst = new List<int>();
        List<UEGSC2SBuyFurniture.BuyInfo> buyInfo = new List<UEGSC2SBuyFurniture.BuyInfo>();
        // Only previews whose buy_type is game money, prestige or virtual currency produce an
        // entry; other buy types are skipped.
        foreach (KeyValuePair<int, UEHomeFurnitureObjBase> fur in mPreviewHomeFurnitureDic)
        {
            UEHomeFurnitureObjBase buyObj = fur.Value;
            if (buyObj != null)
            {
                FURNITURE_CONFIG data = buyObj.mFurnitureConfig;
                if (data != null)
                {
                    //直购的家具无需购买，直接生成
                    if (data.buy_type == (uint)BUY_TYPE.GAME_MONEY 
                        || data.buy_type == (uint)BUY_TYPE.PRESTIGE
                        || data.buy_type == (uint)BUY_TYPE.VIRTUAL_CURRENCY)
                    {
                        UEGSC2SBuyFurniture.BuyInfo tempInfo = new UEGSC2SBuyFurniture.BuyInfo();
                        tempInfo.statu = 1;
                        tempInfo.tid = (int)buyObj.TID;

                        // Normal pieces are included only if CanOneKeyBuy allows it, and then
                        // carry their cell, direction and preview id.
                        UEHomeFurnitureNormal buyObjNormal = buyObj as UEHomeFurnitureNormal;
                        if (buyObjNormal != null )
                        {
                            //单一级家具是否一键购买
                            if (buyObjNormal.CanOneKeyBuy())
                            {
                                tempInfo.cellX = buyObjNormal.CellX;
                                tempInfo.cellZ = buyObjNormal.CellZ;
                                tempInfo.dir = (int)buyObjNormal.dirType;
                                tempInfo.previewId = buyObjNormal.MID;
                                preivewLst.Add(buyObjNormal.MID);
                                buyInfo.Add(tempInfo);
                            }
                        }
                        else
                        {
                            // Non-Normal pieces, the single-fixed fixtures, send only status and
                            // Tid and are not added to preivewLst.
                            buyInfo.Add(tempInfo);
                        }
                    }
                }
            }
        }

        return buyInfo;
    }
    /// <summary>
    /// Returns a fresh copy of the preview ids, so the caller may change it without touching the
    /// map.
    /// </summary>
    public List<int> GetPreviewHomeFurnitureList()
    {
        if (mPreviewHomeFurnitureDic != null && mPreviewHomeFurnitureDic.Keys != null)
        {
            return mPreviewHomeFurnitureDic.Keys.ToList();
        }
        return null;
    }

    /// <summary>
    /// Un-puts each listed Normal piece; ids not found or not Normal are skipped, and the list is
    /// not changed.
    /// </summary>
    public void DelayFurniturePutOutByList(List<int> DelayList)
    {
        for (int i = 0; i < DelayList.Count;i++ )
        {
            UEHomeFurnitureNormal normal = GetFurnitureObj(DelayList[i]) as UEHomeFurnitureNormal;
            if (normal!=null)
            {
                normal.PutFurniture(false);
            }
        }
    }

    /// <summary>
    /// Bought pieces are sent in one batch with status 1 instead of being placed locally; unbought
    /// ones are placed on the client at once.
    /// </summary>
    public void DelayFurniturePutInByList(List<int> DelayList)
    {
        //直购支付成功 统一放置物件 非延时显示	
        List<UEGSC2SPutFurniture.PutFurniture> fur = new List<UEGSC2SPutFurniture.PutFurniture>();
        for (int i = 0; i < DelayList.Count;i++ )
        {
            UEHomeFurnitureNormal normal = GetFurnitureObj(DelayList[i]) as UEHomeFurnitureNormal;
            if (normal != null)
            {
                if (normal.isBuy)
                {
                    UEGSC2SPutFurniture.PutFurniture temp = new UEGSC2SPutFurniture.PutFurniture();
                    temp.index = normal.MID;
                    temp.dir = (int)normal.dirType;
                    temp.cellX = normal.CellX;
                    temp.cellZ = normal.CellZ;
                    temp.statu = 1;
                    temp.tid = (int)normal.TID;
                    fur.Add(temp);
                }
                else
                {
                    normal.PutFurniture(true);
                }
            }
        }
        // The batch is sent even when empty.
        UEC2SCmd.PutFurnitureLst(fur);
    }
    public void AddInDelayPutIndexList(int id)
    {
        DelayPutIndexList.Add(id);
    }
    /// <summary>
    /// Un-puts the held-back pieces but keeps the list, so DelayFurniturePutIn can still place them
    /// afterwards.
    /// </summary>
    public void DelayFurniturePutOut()
    {
        for (int i = 0; i < DelayPutIndexList.Count;i++ )
        {
            UEHomeFurnitureNormal normal = GetFurnitureObj(DelayPutIndexList[i]) as UEHomeFurnitureNormal;
            if (normal != null)
            {
                normal.PutFurniture(false);
            }
        }
    }

    public void DelayFurniturePutIn()
    {
        // Same split as DelayFurniturePutInByList, over DelayPutIndexList: bought pieces go into
        // the batch, others are placed locally.
        List<UEGSC2SPutFurniture.PutFurniture> fur = new List<UEGSC2SPutFurniture.PutFurniture>();
        for (int i = 0; i < DelayPutIndexList.Count; i++)
        {
            UEHomeFurnitureNormal normal = GetFurnitureObj(DelayPutIndexList[i]) as UEHomeFurnitureNormal;
            if (normal != null)
            {
                if (normal.isBuy)
                {
                    UEGSC2SPutFurniture.PutFurniture temp = new UEGSC2SPutFurniture.PutFurniture();
                    temp.index = normal.MID;
                    temp.dir = (int)normal.dirType;
                    temp.cellX = normal.CellX;
                    temp.cellZ = normal.CellZ;
                    temp.statu = 1;
                    temp.tid = (int)normal.TID;
                    fur.Add(temp);
                }
                else
                {
                    normal.PutFurniture(true);
                }
            }
        }
        UEC2SCmd.PutFurnitureLst(fur);
        // Emptied after sending so each held-back piece is placed only once.
        DelayPutIndexList.Clear();
    }

    //添加延时删除
    public void AddInDelayDeleteList(int id)
    {
        // No duplicate check; adding an id twice keeps two entries.
        DelayDeleteList.Add(id);
    }
    //延时删除
    public void RemoveInDelayDeleteList(int id)
    {
        // List.Remove takes out only the first matching entry.
        DelayDeleteList.Remove(id);
    }

    /// <summary>
    /// Deletes each held-back bought Normal piece locally and sends it to the server with status 0
    /// in one batch; unknown or unbought ids are skipped.
    /// </summary>
    public void DeleteDelayFurniture()
    {
        List<UEGSC2SPutFurniture.PutFurniture> fur = new List<UEGSC2SPutFurniture.PutFurniture>();
        for (int i = 0; i < DelayDeleteList.Count;i++ )
        {
            UEHomeFurnitureNormal normal = GetFurnitureObj(DelayDeleteList[i]) as UEHomeFurnitureNormal;
            if (normal != null && normal.isBuy)
            {
                // The local object is released and removed from the maps here, but the normal
                // reference still gives its MID, cell and Tid for the command below.
                DeleteFurnitureByIndex(DelayDeleteList[i]);
                UEGSC2SPutFurniture.PutFurniture temp = new UEGSC2SPutFurniture.PutFurniture();
                temp.index = normal.MID;
                temp.dir = (int)normal.dirType;
                temp.cellX = normal.CellX;
                temp.cellZ = normal.CellZ;
                temp.statu = 0;
                temp.tid = (int)normal.TID;
                fur.Add(temp);
            }
        }
        UEC2SCmd.PutFurnitureLst(fur);
        //这一步非常需要2013-1-9
        DelayDeleteList.Clear();
    }
    //已购买家具的tid列表
    public List<UInt32> GetHaveBuyFurnitureTid()
    {
        // One Tid per bought piece with a config, so a Tid bought several times appears several
        // times.
        List<UInt32> tids = new List<UInt32>();
        foreach (KeyValuePair<int, UEHomeFurnitureObjBase> kv in mBuyHomeFurnitureDic)
        {
            if (kv.Value != null)
            {
                if (kv.Value.mFurnitureConfig != null)
                {
                    tids.Add(kv.Value.TID);
                }
            }
        }
        return tids;
    }

    #region debug
    /// <summary>
    /// Passes the debug flag to every non-null piece in both maps.
    /// </summary>
    public void DebugRender(bool bdebug)
    {
        foreach (KeyValuePair<int, UEHomeFurnitureObjBase> kv in mBuyHomeFurnitureDic)
        {
            if (kv.Value != null)
            {
                kv.Value.DebugRender(bdebug);
            }
        }
        foreach (KeyValuePair<int, UEHomeFurnitureObjBase> kv in mPreviewHomeFurnitureDic)
        {
            if (kv.Value != null)
            {
                kv.Value.DebugRender(bdebug);
            }
        }

    }
    #endregion


    /// <summary>
    /// Finds bought Normal pieces that fail isLegal(true), deletes them and tells the server with a
    /// put command of zero cells and a false flag; nothing happens without a cell manager.
    /// </summary>
    public void ResetIllLegalFurniture()
    {
        UEHomeCellMan cell = UEGlobal.GetHomeCellMan();
        List<UEHomeFurnitureNormal> illegalList = new List<UEHomeFurnitureNormal>();
        if (cell != null)
        {
            foreach (KeyValuePair<int, UEHomeFurnitureObjBase> kv in mBuyHomeFurnitureDic)
            {
                if (kv.Value != null)
                {
                    UEHomeFurnitureNormal normal = kv.Value as UEHomeFurnitureNormal;
                    if (normal!=null)
                    {
                        if (!normal.isLegal(true))
                        {
                            // Pieces are collected here and deleted after the foreach over
                            // mBuyHomeFurnitureDic, so the map does not change while enumerated.
                            illegalList.Add(normal);
                        }
                    }
                }
            }
            for (int i = 0; i < illegalList.Count; i++)
            {
                UEHomeFurnitureNormal normal = illegalList[i];
                // Deletion goes through the furniture manager from UEGlobal instead of calling
                // this instance directly.
                UEGlobal.GetFurnitureMan().DeleteFurnitureByIndex(normal.MID);
                UEC2SCmd.PutFurniture(normal.MID,0,0,0,false,(int)normal.TID);
            }
            
        }
    }
};
