/*
 * Builds and serves the game's welfare (reward activity) objects from configuration tables, then
 * keeps them in step with server data. Init loads the config lists and fills a two-level table
 * keyed first by welfare type and then by id; a flat list of every object is built from that
 * table. Queries read either the table or the flat list to pick activities by id, type, condition,
 * show type or date state. OnReceiveServerData pushes server records into the objects. Tick
 * periodically raises red-point flags. The push pickers remember their last choice between calls,
 * and the return-honor cache is merged from server lists.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UEWelfare;

public class UEWelfareMan
{
    /// <summary>
    /// Outer key is the welfare type; inner key is the row id for types above 0, or the activity
    /// (active_id) for type 0. The seven-day, charge and companion activities are also stored under
    /// type 0, and the lucky wheel under outer key 6. Lookups by activity id go through the type 0
    /// table.
    /// </summary>
    private Dictionary<int, Dictionary<int, UEWelfareBase>> mWelfareDic = new Dictionary<int, Dictionary<int, UEWelfareBase>>();
    /// <summary>
    /// Config lists loaded by Init; GetActivityTemplByID scans mActivityAwardTempl, so it must be
    /// filled before InitActivitys runs.
    /// </summary>
    List<UIDataWelfare> mUIDataWelfares; 
    List<UIDataActivityAwardTempl> mActivityAwardTempl; 
    List<UIDataBatchAward> mBatchAward; 

    /// <summary>
    /// Flattened copy of every object in mWelfareDic, rebuilt only by InitActivitys; its order
    /// follows dictionary enumeration, and GetActivityByCondition returns the first match in that
    /// order.
    /// </summary>
    List<UEWelfareBase> mWelfareLst;

    /// <summary>
    /// The previous pick of GetCurPushActivity; it stays a candidate while it still meets its push
    /// condition, so the choice is sticky between calls.
    /// </summary>
    UEWelfareBase mLastPushWelfare = null;
    List<UEWelfareBase> mAllPushWelfares = new List<UEWelfareBase>();


    /// <summary>
    /// Same role as mLastPushWelfare, for the negative-priority picker.
    /// </summary>
    UEWelfareBase mLastExtraPushWelfare = null;
    List<UEWelfareBase> mAllExtraPushWelfares = new List<UEWelfareBase>();
    
    /// <summary>
    /// Accumulates the delTime passed to Tick and fires once the total reaches
    /// SLOW_TICK_FRAME_INTERNAL.
    /// </summary>
    UECounter mSlowTickCounter;
    const int SLOW_TICK_FRAME_INTERNAL = 600000; //10分钟检测一次
 
    /// <summary>
    /// Counts every config row, including rows that were skipped at init as not visible on the
    /// current server.
    /// </summary>
    public int GetNormalActivityCount()
    {
        if (mUIDataWelfares != null)
        {
            return mUIDataWelfares.Count;
        }
        return 0;
    }

    /// <summary>
    /// Returns a new list on each call, in config-row order, holding the objects whose show type
    /// matches and which are not out of date. A row with a positive pre-active id is dropped when
    /// that prerequisite is found in the type 0 table without server data. Example: a row whose
    /// pre-active id is 12, where activity 12 exists but has had no server record yet, is left out;
    /// if activity 12 is not in the table at all, the row is kept.
    /// </summary>
    public List<UEWelfareBase> GetNormalActivitysInDate(UEWelfare.WelfareShowType type)
    {
        List<UEWelfareBase> norWelfareLst = new List<UEWelfareBase>();
        if (norWelfareLst == null)
        {
            return null;
        }
        else
        {
            norWelfareLst.Clear();
        }

        if (mUIDataWelfares != null)
        {
            int dependentId = 0;
            for (int i = 0; i < mUIDataWelfares.Count;i++ )
            {
                Dictionary<int, UEWelfareBase> welfareDic;
                // Rows filtered out at init have no entry here, so TryGetValue leaves welfare null
                // and the row is skipped.
                mWelfareDic.TryGetValue(mUIDataWelfares[i].welfare_type, out welfareDic);
                if (welfareDic == null)
                {
                    continue;
                }
                int welfareKeyID = 0;
                // This key rule must match the one used when InitCommonActivity registered the
                // row.
                if (mUIDataWelfares[i].welfare_type > 0)
                {
                    welfareKeyID = mUIDataWelfares[i].id;
                }
                else
                {
                    welfareKeyID = mUIDataWelfares[i].active_id;
                }
                UEWelfareBase welfare = null;
                welfareDic.TryGetValue(welfareKeyID, out welfare);
                if (welfare != null)
                {
                    if (welfare.GetWelfareShowType() != type)
                    {
                        continue;
                    }
                    if (welfare.GetState() != UEWelfareBase.ActivityState.OutofDate)
                    {
                        dependentId = welfare.GetPreActiveId();
                        if (dependentId > 0)
                        {
                            UEWelfareBase dependentParent = null;
                            if (mWelfareDic.TryGetValue(0,out welfareDic) && welfareDic != null && welfareDic.TryGetValue(dependentId,out dependentParent) && dependentParent != null)
                            {
                                UEWelfareActivity dependentAct = dependentParent as UEWelfareActivity;
                                if (!dependentAct.HasServerData())
                                {
                                    continue;
                                }
                            }
                        }
                        if (welfare.GetWelfareType() == WelfareType.WELFARE_BUYBACK)
                        {
                            UEWelfareBase.ActivityState aState = welfare.GetState();
                        }
                        norWelfareLst.Add(welfare);
                    }
                }
            }
        }

        return norWelfareLst;
    }

    /// <summary>
    /// True only when GetNormalActivitysInDate finds at least one entry; it builds the full list to
    /// answer.
    /// </summary>
    public bool IsHaveNormalActivitysInDate(UEWelfare.WelfareShowType type )
    {
        List<UEWelfareBase> norWelfareLst = GetNormalActivitysInDate(type);
        if (norWelfareLst == null)
        {
            return false;
        }

        if (norWelfareLst.Count == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns the live list itself, so callers that change it change the manager's state.
    /// </summary>
    public List<UEWelfareBase> GetActivitys()
    {
        return mWelfareLst;
    }

    /// <summary>
    /// Linear scan that returns the first template with the id; ids of 0 or below return null
    /// without searching.
    /// </summary>
    public UIDataActivityAwardTempl GetActivityTemplByID(int id)
    {
        if (id <= 0 )
        {
            return null;
        }
        for (int i = 0; i < mActivityAwardTempl.Count;i++ )
        {
            if (mActivityAwardTempl[i] != null && mActivityAwardTempl[i].id == id)
            {
                return mActivityAwardTempl[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Same linear first-match scan as GetActivityTemplByID, but with no guard on the id.
    /// </summary>
    public UIDataBatchAward GetUIDataBatchAwardByID(int id)
    {
        for (int i = 0; i < mBatchAward.Count; i++)
        {
            if (mBatchAward[i] != null && mBatchAward[i].id == id)
            {
                return mBatchAward[i];
            }
        }
        return null;
    }

    /// <summary>
    /// With the default id of -1, returns whichever entry the type's inner dictionary enumerates
    /// first, which suits types holding a single object; otherwise it is an exact lookup by id.
    /// Returns null when the type has no table.
    /// </summary>
    public UEWelfareBase  GetWelfareByType(UEWelfare.WelfareType type,int id = -1)
    {
        UEWelfareBase welfare = null;

        Dictionary<int, UEWelfareBase> welfareDic;

        mWelfareDic.TryGetValue((int)type,out welfareDic);
        if (welfareDic != null)
        {
            if (id != -1)
            {
                welfareDic.TryGetValue(id, out welfare);
            } else
            {
                using (Dictionary<int,UEWelfareBase>.Enumerator e = welfareDic.GetEnumerator())
                {
                    if (e.MoveNext())
                        welfare = e.Current.Value;
                }
            }
            
        }
        return welfare;
    }

    /// <summary>
    /// The lucky wheel is stored under outer key 6, not under type 0, so its id is routed to the
    /// type lookup; every other id is looked up in the type 0 table.
    /// </summary>
    public UEWelfareBase GetActivityByID(int activityID)
    {
        if (activityID == UEWelfareDef.GetLuckyWheelActivityId())
        {

            // get lucky wheel by type
            return GetWelfareByType(WelfareType.WELFARE_LUCKYWHEEL);
        } 

        UEWelfareBase welfare = null;

        Dictionary<int, UEWelfareBase> welfareDic ;
        mWelfareDic.TryGetValue(0, out welfareDic);
        if (welfareDic != null)
        {

            welfareDic.TryGetValue(activityID, out welfare);
        }
        return welfare;
    }

    /// <summary>
    /// Order matters: the config lists must be loaded before InitActivitys, because creating
    /// activities looks up award templates and reads the config rows. Server visibility is decided
    /// here from the server selected at that moment.
    /// </summary>
    public bool Init()
    {
        mUIDataWelfares =  UIDataUtil.GetLstWelfare();
        mBatchAward = UIDataUtil.GetLstBatchAward();
        mActivityAwardTempl =  UIDataUtil.GetLstActivityAwardTempl();
        mSlowTickCounter = new UECounter();
        mSlowTickCounter.period = SLOW_TICK_FRAME_INTERNAL;
        InitActivitys();
        return true;
    }
    /// <summary>
    /// Clears the table and rebuilds it and mWelfareLst from scratch; objects from an earlier build
    /// are dropped, along with any server data they held.
    /// </summary>
    private void InitActivitys()
    {
        mWelfareDic.Clear();
        InitCommonActivity();
        InitSpecialActivity();
        mWelfareLst = new List<UEWelfareBase>();
        using (var e = mWelfareDic.GetEnumerator())
        {
            while (e.MoveNext())
            {
                mWelfareLst.AddRange(e.Current.Value.Values);
            }

        }

    }

    /// <summary>
    /// For each visible row, types above 0 are created without an award template and keyed by row
    /// id; type 0 rows are created with the template of their active_id and keyed by it. A null
    /// result is only logged by AddToWelfareDic, and the row is then skipped.
    /// </summary>
    private  void InitCommonActivity()
    {
        UEWelfareBase welfare = null;

        if (mUIDataWelfares != null)
        {
            for (int i = 0; i < mUIDataWelfares.Count; i++)
            {
                if (mUIDataWelfares[i] == null)
                {
                    continue;
                }

                if (!IsWelfareCurServerVisible(mUIDataWelfares[i]))
                {
                    continue;
                }

                if (mUIDataWelfares[i].welfare_type > 0)
                {
                    welfare = UEWelfareUtil.CreateWelfare((UEWelfare.WelfareType)mUIDataWelfares[i].welfare_type, mUIDataWelfares[i], null);
                    AddToWelfareDic(mUIDataWelfares[i].welfare_type, mUIDataWelfares[i].id, welfare);
                }
                else
                {
                    welfare = UEWelfareUtil.CreateWelfare((UEWelfare.WelfareType)mUIDataWelfares[i].welfare_type, mUIDataWelfares[i], GetActivityTemplByID(mUIDataWelfares[i].active_id));
                    AddToWelfareDic(mUIDataWelfares[i].welfare_type, mUIDataWelfares[i].active_id, welfare);

                    if (welfare == null)
                    {
                        continue;
                    }

                    // A sign-in activity also registers its companion activities named by param2
                    // and param3, when those are positive. After this block, welfare still refers
                    // to the row's own activity.
                    if (welfare != null && welfare.GetCondition() == WelfareCondition.COND_SIGN_IN)
                    {
                        int signActiveId = welfare.GetParam2();
                        int tarActiveId = welfare.GetParam3();
                        UEWelfareBase companion = null;
                        if (signActiveId > 0)
                        {
                            companion = UEWelfareUtil.CreateWelfare((UEWelfare.WelfareType)mUIDataWelfares[i].welfare_type, null, GetActivityTemplByID(signActiveId));
                            AddToWelfareDic(mUIDataWelfares[i].welfare_type, signActiveId, companion);
                        }
                        if (tarActiveId > 0)
                        {
                            companion = UEWelfareUtil.CreateWelfare((UEWelfare.WelfareType)mUIDataWelfares[i].welfare_type, null, GetActivityTemplByID(tarActiveId));
                            AddToWelfareDic(mUIDataWelfares[i].welfare_type, tarActiveId, companion);                        
                        }
                    }

                    // This tests the row's own activity.
                    // The param1 award id is registered without a positivity check, so a duplicate
                    // or zero id only logs an error through AddToWelfareDic.
                    if (welfare != null && welfare.GetCondition() == WelfareCondition.COND_LEVEL)
                    {
                        int pAwardId = welfare.GetParam1();
                     
                        welfare = UEWelfareUtil.CreateWelfare((UEWelfare.WelfareType)mUIDataWelfares[i].welfare_type, null, GetActivityTemplByID(pAwardId));
                        AddToWelfareDic(mUIDataWelfares[i].welfare_type, pAwardId, welfare);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Registers activities that are not config rows: the seven-day activity (id 6) and every
    /// positive activityID from the charge config go under type 0, and the lucky wheel goes under
    /// outer key 6. An id already present, for example a charge activity that a config row has
    /// already created, is logged and the first object is kept.
    /// </summary>
    private void InitSpecialActivity()
    {
        UEWelfareBase welf = null; 

        // 7天活动
        welf = UEWelfareUtil.CreateWelfare(WelfareType.WELFARE_ACTIVITY, null, GetActivityTemplByID(6));
        AddToWelfareDic(0, 6, welf);


        UEXmlConfigMan conf = UEGlobal.GetXmlConfigMan();
        if (conf != null)
        {
            UEChargeConf chargeConf = conf.GetConfig<UEChargeConf>(UEXmlConfigMan.ConfigType.Charge);
            if (chargeConf != null && chargeConf.data != null)
            {
                foreach(var item in chargeConf.data)
                {
                    if (item == null)
                    {
                        continue;
                    }
                    int activityID = item.activityID ;
                    if (activityID > 0)
                    {
                        welf = UEWelfareUtil.CreateWelfare(WelfareType.WELFARE_ACTIVITY, null, GetActivityTemplByID(activityID));
                        AddToWelfareDic(0, activityID , welf);
                    }
                }
            }
        }

        // 转盘
        welf = UEWelfareUtil.CreateWelfare(WelfareType.WELFARE_LUCKYWHEEL, null, GetActivityTemplByID(UEWelfareDef.GetLuckyWheelActivityId()));
        AddToWelfareDic(6, UEWelfareDef.GetLuckyWheelActivityId(), welf);

    }

    /// <summary>
    /// Null objects are logged and dropped. A repeated id within one type is logged, and the first
    /// object registered stays. The inner dictionary for a type is created on first use.
    /// </summary>
    void AddToWelfareDic(int type, int id,UEWelfareBase welfare)
    {
        if (welfare == null)
        {
            BelraVex.UELogMan.LogError("can't add welfare,welfare is null,type :　"+(WelfareType)type +" id : "+id);
            return;
        }

        Dictionary<int, UEWelfareBase> welfareDic;
        mWelfareDic.TryGetValue(type, out welfareDic);
        if (welfareDic != null )
        {
            if (!welfareDic.ContainsKey(id))
            {
                welfareDic.Add(id, welfare);
            }
            else
            {
                BelraVex.UELogMan.LogError("welfare dictionary type:" + (WelfareType)type + " contains id:" + id);
            }

        }
        else
        {
            welfareDic = new Dictionary<int, UEWelfareBase>();
            welfareDic.Add(id, welfare);
            mWelfareDic.Add(type, welfareDic);
        }
    }

    /// <summary>
    /// Condition-based getters return the first matching activity in mWelfareLst that is not out of
    /// date; the as-cast yields null if that object is not a UEWelfareActivity.
    /// </summary>
    public UEWelfareActivity GetSignInActivity()
    {
        return GetActivityByCondition(WelfareCondition.COND_SIGN_IN);
    }

    public UEWelfareActivity GetAccSignInActivity()
    {
        return GetActivityByCondition(WelfareCondition.COND_ACC_SIGN_IN);
    }

    /// <summary>
    /// Ids 6, 2 and 3 are looked up directly in the type 0 table, with no date check.
    /// </summary>
    public UEWelfareActivity GetSevenDayActivity()
    {
        return GetActivityByID(6) as UEWelfareActivity;
    }

    public UEWelfareActivity GetContiLoginActivity()
    {
        return GetActivityByID(2) as UEWelfareActivity;
    }

    public UEWelfareActivity GetLevelGiftActivity()
    {
        return GetActivityByID(3) as UEWelfareActivity;
    }

    public UEWelfareActivityBuyBack GetBuyBackActivity()
    {
        return GetWelfareByType(WelfareType.WELFARE_BUYBACK) as UEWelfareActivityBuyBack;
    }

    public UEWelfareActivity GetOpenServerActivity()
    {
        return GetActivityByCondition(UEWelfare.WelfareCondition.COND_OPEN_SERVER);
    }

    /// <summary>
    /// Out-of-date matches are skipped, so a later match with the same condition can still be
    /// returned.
    /// </summary>
    private UEWelfareActivity GetActivityByCondition(WelfareCondition condition)
    {
        if (mWelfareLst != null)
        {
            for (int i = 0; i < mWelfareLst.Count; i++)
            {
                if (mWelfareLst[i] != null && mWelfareLst[i].GetCondition() == condition)
                {
                    if (mWelfareLst[i].GetState() == UEWelfareBase.ActivityState.OutofDate)
                    {
                        continue;
                    }
                    return mWelfareLst[i] as UEWelfareActivity;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The award index is the server day minus one, so day 1 checks index 0; true only when that
    /// day's award is still Ungeted.
    /// </summary>
    public bool CanSignInToday()
    {
        UEWelfareActivity welfare = GetSignInActivity();
        if (welfare != null && welfare.GetAwardStateByIndex(UETimeUtil.GetServDay(true) - 1) == UEWelfare.BatchAwardState.Ungeted)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// With loadAll, every activity or lucky wheel whose server-data source matches isFromGS takes
    /// its matching record, or null when none is present, so entries missing from a full load are
    /// cleared. Otherwise only the listed records are applied, and all other objects keep their
    /// data. Example: a full load holding tids 2 and 6 clears every other matching activity's data.
    /// </summary>
    public void OnReceiveServerData(bool loadAll, UEWelfareActivity.ServerDataInfo[] infos, bool isFromGS)
    {
        if (loadAll)
        {
            if(mWelfareLst !=null)
            for (int i = 0; i < mWelfareLst.Count;i++)
            {
                if (mWelfareLst[i].IsServerDataFormGS() == isFromGS && mWelfareLst[i].GetWelfareType() == UEWelfare.WelfareType.WELFARE_ACTIVITY)
                {
                    UEWelfareActivity welfare = mWelfareLst[i] as UEWelfareActivity;

                    bool find = false;
                    for (int j = 0; j < infos.Length; j++)
                    {
                        if (mWelfareLst[i] != null && infos[j] != null)
                        {
                            // Activities match on their own id; the lucky wheel below matches on
                            // the lucky wheel activity id instead.
                            if (mWelfareLst[i].GetID() == infos[j].tid)
                            {
                                find = true;
                                welfare.SetServerData(infos[j]);
                                break;
                            }
                        }
                    }
                    if (!find)
                        welfare.SetServerData(null);
                }
                else if (mWelfareLst[i].IsServerDataFormGS() == isFromGS && mWelfareLst[i].GetWelfareType() == UEWelfare.WelfareType.WELFARE_LUCKYWHEEL)
                {
                    UEWelfareLuckyWheel luckyWheel = mWelfareLst[i] as UEWelfareLuckyWheel;

                    bool find = false;
                        for (int j = 0; j < infos.Length; j++)
                        {
                            if (mWelfareLst[i] != null && infos[j] != null)
                            {
                                if (UEWelfareDef.GetLuckyWheelActivityId() == infos[j].tid)
                                {
                                    find = true;
                                    luckyWheel.SetServerData(infos[j]);
                                    break;
                                }
                            }
                        }
                    if (!find)
                        luckyWheel.SetServerData(null);
                }
            }
        } else
        {
            
            for (int i = 0; i < infos.Length; i++)
            {
                // Partial updates route lucky wheel records to the object found by type; any other
                // tid is looked up in the type 0 table and logged when absent.
                if (infos[i] != null && infos[i].tid != UEWelfareDef.GetLuckyWheelActivityId())
                {

                    UEWelfareActivity welfare = GetActivityByID((int)infos[i].tid) as UEWelfareActivity;

                    if (welfare != null)
                    {
                        // Records from the other source are ignored for this object without
                        // logging.
                        if (welfare.IsServerDataFormGS() == isFromGS)
                        {
                            welfare.SetServerData(infos[i]);
                        }
                    }else
                    {
                        BelraVex.UELogMan.LogError("activity == null, id == " + infos[i].tid);
                    }
                }
                else if (infos[i] != null && infos[i].tid == UEWelfareDef.GetLuckyWheelActivityId())
                {

                    UEWelfareLuckyWheel welfareTmp = GetWelfareByType(WelfareType.WELFARE_LUCKYWHEEL) as UEWelfareLuckyWheel;

                    if (welfareTmp != null && welfareTmp.IsServerDataFormGS() == isFromGS)
                    {
                        welfareTmp.SetServerData(infos[i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Picks the activity to push. A candidate comes from the type 0 entry for each row's active_id
    /// and must meet its push condition with a priority above both 0 and the last pick's priority.
    /// The top-priority candidates are kept and one is chosen at random when there are ties.
    /// Example: last pick has priority 3 and still qualifies; rows at 5 and 5 displace it and one
    /// of the two is chosen; with no row above 3 the last pick is returned again. The result, null
    /// included, becomes the new last pick.
    /// </summary>
    public UEWelfareBase GetCurPushActivity()
    {
        UEWelfareBase welfare = null;

        Dictionary<int, UEWelfareBase> welfareDic;
        mWelfareDic.TryGetValue(0, out welfareDic);

        mAllPushWelfares.Clear();
        if (mUIDataWelfares != null)
        {
            int maxPriority = 0;
            if (mLastPushWelfare != null && mLastPushWelfare.MeetPushCondition())
            {
                maxPriority = mLastPushWelfare.GetPushPriority();
                mAllPushWelfares.Add(mLastPushWelfare);
            }
            int maxPriorityTmp = -1;

            for (int i = 0; i < mUIDataWelfares.Count; i++)
            {
                UEWelfareBase tmp;
                if (welfareDic != null && welfareDic.TryGetValue(mUIDataWelfares[i].active_id, out tmp) && tmp != null && tmp.GetPushPriority() > maxPriority && tmp.MeetPushCondition())
                {

                    if (tmp.GetPushPriority() > maxPriorityTmp)
                    {
                        // The candidate set is rebuilt when a higher priority is found. If nothing
                        // beats it, the last pick is kept while it still qualifies.
                        mAllPushWelfares.Clear();
                        mAllPushWelfares.Add(tmp);
                        maxPriorityTmp = tmp.GetPushPriority();
                    } else if (tmp.GetPushPriority() == maxPriorityTmp)
                    {
                        mAllPushWelfares.Add(tmp);
                    }

                    
                }
            }

        }

        // The null checks on entries mean a null pick is possible; the result is still stored as
        // the new last pick.
        if (mAllPushWelfares != null && mAllPushWelfares.Count > 0)
        {
            if (mAllPushWelfares.Count == 1 && mAllPushWelfares[0] != null)
            {
                welfare = mAllPushWelfares[0];
            } else
            {
                int index = UnityEngine.Random.Range(0, mAllPushWelfares.Count);
                if (mAllPushWelfares[index] != null)
                {
                    welfare = mAllPushWelfares[index];
                }
            }
        }
        mLastPushWelfare = welfare;
        return welfare;
    }

    /// <summary>
    /// Same selection as GetCurPushActivity, but only for negative priorities, starting from
    /// int.MinValue, and with its own last pick. Example: candidates at -1 and -4 yield the one at
    /// -1.
    /// </summary>
    public UEWelfareBase GetCurPushActivity_negtive_priority()
    {
        UEWelfareBase welfare = null;

        Dictionary<int, UEWelfareBase> welfareDic;
        mWelfareDic.TryGetValue(0, out welfareDic);

        mAllExtraPushWelfares.Clear();
        if (mUIDataWelfares != null)
        {
            int maxPriority = int.MinValue;
            if (mLastExtraPushWelfare != null && mLastExtraPushWelfare.MeetPushCondition())
            {
                maxPriority = mLastExtraPushWelfare.GetPushPriority();
                mAllExtraPushWelfares.Add(mLastExtraPushWelfare);
            }
            int maxPriorityTmp = int.MinValue;

            for (int i = 0; i < mUIDataWelfares.Count; i++)
            {
                UEWelfareBase tmp;
                if (welfareDic != null && welfareDic.TryGetValue(mUIDataWelfares[i].active_id, out tmp) && tmp != null && tmp.GetPushPriority() > maxPriority && tmp.GetPushPriority() < 0 && tmp.MeetPushCondition())
                {
                    if(tmp.GetPushPriority() > maxPriorityTmp)
                    {
                        mAllExtraPushWelfares.Clear();
                        mAllExtraPushWelfares.Add(tmp);
                        maxPriorityTmp = tmp.GetPushPriority();
                    }
                    else if(tmp.GetPushPriority() == maxPriorityTmp)
                    {
                        mAllExtraPushWelfares.Add(tmp);
                    }
                }
            }

        }
        if (mAllExtraPushWelfares != null && mAllExtraPushWelfares.Count > 0)
        {
            if (mAllExtraPushWelfares.Count == 1 && mAllExtraPushWelfares[0] != null)
            {
                welfare = mAllExtraPushWelfares[0];
            } else
            {
                int index = UnityEngine.Random.Range(0, mAllExtraPushWelfares.Count);
                if (mAllExtraPushWelfares[index] != null)
                {
                    welfare = mAllExtraPushWelfares[index];
                }
            }
        }
        mLastExtraPushWelfare = welfare;
        return welfare;
    }
    /// <summary>
    /// When the accumulated time reaches the period, the counter is reset and each show type is
    /// checked for a new-mark activity. Red points are only ever switched on here, never off.
    /// </summary>
    public void Tick(uint delTime)
    {
        if (mSlowTickCounter!=null)
        {
            mSlowTickCounter.IncCounter(delTime);
            if (mSlowTickCounter.IsFull())
            {
                mSlowTickCounter.Reset(false);

                if (CheckNewActivity(WelfareShowType.WELFARE_NORMAL))
                {
                    UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.Welfare,true);
                }
                if (CheckNewActivity(WelfareShowType.WELFARE_RECHARGE))
                {
                    UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.WelfareRecharge, true);
                }
            }
        
        }

        
    }

    /// <summary>
    /// True on the first in-date activity of the show type whose CheckNewMark returns true.
    /// </summary>
    private bool CheckNewActivity(UEWelfare.WelfareShowType type)
    {
        List<UEWelfareBase> norWelfareLst = GetNormalActivitysInDate(type);
        if (norWelfareLst != null)
        {
            for (int i = 0; i < norWelfareLst.Count;i++ )
            {
                if (norWelfareLst[i] != null && norWelfareLst[i].CheckNewMark())
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Scans all activities except id 6 and the two sign-in conditions, and is true when any of
    /// them has an award that has not been collected. Unlike CheckNormalActivitysInData, it ignores
    /// show type and date state.
    /// </summary>
    public bool CheckYellowActivity()
    {
        if (mWelfareLst != null)
        {
            for (int i = 0; i < mWelfareLst.Count; i++)
            {
                if (mWelfareLst[i] != null)
                {
                    if (mWelfareLst[i].GetID() == 6 || mWelfareLst[i].GetCondition() == WelfareCondition.COND_SIGN_IN || mWelfareLst[i].GetCondition() == WelfareCondition.COND_ACC_SIGN_IN)
                    {
                        continue;
                    }


                    if (mWelfareLst[i].HasUngetedAward())
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True when any activity other than the sign-in ones reports IsTimeLimit; the seven-day
    /// activity is not excluded here.
    /// </summary>
    public bool CheckTimeLimitActivity()
    {
        if (mWelfareLst != null)
        {
            for (int i = 0; i < mWelfareLst.Count; i++)
            {
                if (mWelfareLst[i] != null)
                {
                    if (mWelfareLst[i].GetCondition() == WelfareCondition.COND_SIGN_IN || mWelfareLst[i].GetCondition() == WelfareCondition.COND_ACC_SIGN_IN)
                    {
                        continue;
                    }


                    if (mWelfareLst[i].IsTimeLimit())
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same exclusions as CheckYellowActivity, but only over the in-date activities of the given
    /// show type.
    /// </summary>
    public bool CheckNormalActivitysInData(UEWelfare.WelfareShowType type)
    {
        List<UEWelfareBase> norWelfareLst = GetNormalActivitysInDate(type);
        if (norWelfareLst != null)
        {
            for (int i = 0; i < norWelfareLst.Count; i++)
            {
                if (norWelfareLst[i] != null)
                {
                    if (norWelfareLst[i].GetID() == 6 || norWelfareLst[i].GetCondition() == WelfareCondition.COND_SIGN_IN || norWelfareLst[i].GetCondition() == WelfareCondition.COND_ACC_SIGN_IN)
                    {
                        continue;
                    }


                    if (norWelfareLst[i].HasUngetedAward())
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 获取福利礼包活动
    /// </summary>
    /// <returns></returns>
    public UEWelfareBase[] GetWelfarePackage()
    {
        // A new array on each call, holding activities flagged IsPopIfLogin that are not out of
        // date.
        List<UEWelfareBase> lst = new List<UEWelfareBase>();
        int count = mWelfareLst.Count;
        for (int i = 0; i < count; i++)
        {
            if (mWelfareLst[i].IsPopIfLogin() && mWelfareLst[i].GetState() != UEWelfareBase.ActivityState.OutofDate)
            {
                lst.Add(mWelfareLst[i]);
            }
        }

        return lst.ToArray();
    }

    /// <summary>
    /// A card counts as owned when its id is positive and GetCardLeftDays is 0 or more, so a card
    /// on its last day still counts.
    /// </summary>
    public bool HasWelfareCard(WelfareCardType cardType)
    {
        int cardId = UEWelfareDef.GetWelfareCardId(cardType);
        if (cardId > 0)
        {
            UEWelfareActivity card = GetActivityByID(cardId) as UEWelfareActivity;
            if (card != null && card.GetCardLeftDays() >= 0)
            {
                return true;
            }
        }
        return false;
    }

    public UEWelfareActivity GetActivityByMonthCardType(WelfareCardType cardType)
    {
        return GetActivityByID(UEWelfareDef.GetWelfareCardId(cardType)) as UEWelfareActivity;
    }

    public bool IsPoppedWelPackThisLogin { get; set; }

    /// <summary>
    /// Checked from highest to lowest tier, so an owner of several cards gets Diamond, then Gold,
    /// then Silver.
    /// </summary>
    public WelfareCardType GetSpecialMonthCardOwned()
    {
        if (HasWelfareCard(WelfareCardType.DiamondMonthCard))
        {
            return WelfareCardType.DiamondMonthCard;
        }

        if (HasWelfareCard(WelfareCardType.GoldMonthCard))
        {
            return WelfareCardType.GoldMonthCard;
        }

        if (HasWelfareCard(WelfareCardType.SilverMonthCard))
        {
            return WelfareCardType.SilverMonthCard;
        }

        return WelfareCardType.Invalid;
    }

    /// <summary>
    /// Non-card types and missing card activities give a ratio of 1. Otherwise param3 is read as a
    /// percentage: a param3 of 150 gives 1.5.
    /// </summary>
    public float getExtraAwardRatio(WelfareCardType cardType)
    {
        if (cardType != WelfareCardType.SilverMonthCard &&
            cardType != WelfareCardType.GoldMonthCard &&
            cardType != WelfareCardType.DiamondMonthCard)
            return 1;

        UEWelfareActivity card = UEGlobal.GetWelfareMan().GetActivityByMonthCardType(cardType);

        if (card == null)
        {
            return 1;
        }

        float extraAwardRatio = card.GetParam3();

        return extraAwardRatio / 100;
    }


    public bool IsValidWelfarePackage()
    {
        UEWelfareBase[] lstWelfarePack = GetWelfarePackage();
        if (lstWelfarePack == null || lstWelfarePack.Length == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Stores the flag together with the current server timestamp, then saves the game config;
    /// nothing is saved when the game or config object is missing.
    /// </summary>
    public void SetPopWelfarePackage(bool isAlways)
    {
        SyraTix gameObj = UEGlobal.GetGame();
        UEConfig configObj = UEGlobal.GetConfig();
        if (gameObj == null || configObj == null)
        {
            return;
        }

        configObj.GameSet.isPopWelfarePackage = isAlways;
        configObj.GameSet.lastSetPopWelfarePackageTime = gameObj.GetCurServStampTime();
        configObj.SaveGameConfigs(true);
    }

    /// <summary>
    /// Returns the stored flag and, through servStamp, the server time it was set; with no config
    /// it returns false and 0.
    /// </summary>
    public bool IsPopWelfarePackage(out int servStamp)
    {
        UEConfig configObj = UEGlobal.GetConfig();
        if (configObj == null)
        {
            servStamp = 0;
            return false;
        }

        servStamp = configObj.GameSet.lastSetPopWelfarePackageTime;
        return configObj.GameSet.isPopWelfarePackage;
    }

    public Dictionary<int, UEGSS2CReturnHonorInfo.HonorInfo> mRetrunHonorDic = new Dictionary<int, UEGSS2CReturnHonorInfo.HonorInfo>();
    /// <summary>
    /// With refreshAll, the cache is replaced; otherwise the entries are merged by tid, later
    /// entries in the list overwriting earlier ones.
    /// </summary>
    public void RefreshReturnHonor(List<UEGSS2CReturnHonorInfo.HonorInfo> infoLst, bool refreshAll)
    {
        if(refreshAll)
        {
            mRetrunHonorDic.Clear();
        }
        if(infoLst != null)
        {
            for(int i= 0;i < infoLst.Count;++i)
            {
                mRetrunHonorDic[infoLst[i].tid] = infoLst[i];
            }
        }
    }

    public UEGSS2CReturnHonorInfo.HonorInfo GetReturnHonor(int tid)
    {
        UEGSS2CReturnHonorInfo.HonorInfo info;
        mRetrunHonorDic.TryGetValue(tid, out info);
        return info;
    }

    /// <summary>
    /// Server-reported times take precedence; failing that, the first config row with the id gives
    /// its configured times; failing both, 0.
    /// </summary>
    public int GetReturnHonorLeftBuyTimes(int tid)
    {
        var temp = GetReturnHonor(tid);
        if (temp != null)
            return temp.times;
        var tempHonor = UIDataUtil.GetLstReturnHonor();
        for(int i =0;i < tempHonor.Count; ++i)
        {
            if(tempHonor[i].id == tid)
                return tempHonor[i].times;
        }
        return 0;
    }

    public List<GNET.Rpcdata.RoleBindDetail> RoleBindInfo;
    public List<GNET.Rpcdata.RoleBindDetail> RoleBoundInfo;

    /// <summary>
    /// Not visible when the row is null, the restraint type is out of range, or no server cluster
    /// is known (-1). AllServerVisible passes at once. Otherwise server_ids is a comma list:
    /// SelectServersVisible passes only if a positive parsed id equals the cluster, and
    /// SelectServersInVisible passes unless one does. Example: "3,7" on cluster 7 is visible for
    /// Select and hidden for InVisible. Entries that fail to parse are ignored, and a null
    /// server_ids hides the row in both modes.
    /// </summary>
    public bool IsWelfareCurServerVisible(UIDataWelfare mData)
    {
        if (mData == null)
            return false;

        UEWelfareBase.WelfareRestraintType restraintType = (UEWelfareBase.WelfareRestraintType)mData.welfare_restraint_type;
        if (restraintType < 0 || restraintType >= UEWelfareBase.WelfareRestraintType.Count)
            return false;

        int curServerClusterId = -1;
        UEServerMan serverMan = UEGlobal.GetServerListMan();
        if (serverMan != null)
        {
            UEServerInfo info = serverMan.GetSelectServer();
            if (info != null)
            {
                curServerClusterId = serverMan.SelectInfo.ServerClusterId;
            }
        }
        if (curServerClusterId < 0)
            return false;

        if (restraintType == UEWelfareBase.WelfareRestraintType.AllServerVisible)
            return true;

        if (mData.server_ids != null)
        {
            string[] serverIds = mData.server_ids.Split(',');
			if(restraintType == UEWelfareBase.WelfareRestraintType.SelectServersVisible)
			{
	            if (serverIds != null && serverIds.Length > 0)
	            {
	                for (int i = 0; i < serverIds.Length; i++)
	                {
	                    int id;
	                    if (Int32.TryParse(serverIds[i], out id))
	                    {
	                        if (id > 0 && id == curServerClusterId)
	                        {
	                            return true;
	                        }
	                    }
	                }
	            }
			}
			else if (restraintType == UEWelfareBase.WelfareRestraintType.SelectServersInVisible)
			{
				if (serverIds != null && serverIds.Length > 0) {
					for (int i = 0; i < serverIds.Length; i++)
					{
						int id;
						if (Int32.TryParse(serverIds[i], out id))
						{
							if (id > 0 && id == curServerClusterId)
							{
								return false;
							}
						}
					}
				}

				return true;
			}
        }

        return false;
    }

    /// <summary>
    /// Finds the first config row with this id and resolves its object with the same key rule as
    /// InitCommonActivity; returns null if the row's type has no table or the object was never
    /// created.
    /// </summary>
    public UEWelfareBase GetNormalActivityByUIDataId(int dataId)
    {
        if (mUIDataWelfares != null)
        {
            for (int i = 0; i < mUIDataWelfares.Count; i++)
            {
                if (mUIDataWelfares[i].id == dataId)
                {
                    UEWelfareBase welfare;
                    Dictionary<int, UEWelfareBase> welfareDic;
                    mWelfareDic.TryGetValue(mUIDataWelfares[i].welfare_type, out welfareDic);
                    if (welfareDic == null)
                    {
                        break;
                    }
                    int welfareKeyID;
                    if (mUIDataWelfares[i].welfare_type > 0)
                    {
                        welfareKeyID = mUIDataWelfares[i].id;
                    }
                    else
                    {
                        welfareKeyID = mUIDataWelfares[i].active_id;
                    }
                    welfareDic.TryGetValue(welfareKeyID, out welfare);
                    return welfare;
                }
            }
        }

        return null;
    }
}
