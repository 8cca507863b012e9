/*
 * Builds and caches the UI-side view of the player's mounts. Init loads the mount table rows and
 * indexes each row's three unlock description strings by mount id. DataRefresh then pulls the host
 * mount info, rebuilds cellData with unlocked mounts first and locked ones after, and sets active
 * and time-active flags. Unlock checks pick one requirement kind per mount from MOUNT_CONFIG in a
 * fixed priority order, and both the progress text and the pass or fail test branch on that kind.
 * Attribute helpers fill mStarsCells, BreakAttributeCells and ShowPropsList for the selected
 * mount, and the equip helpers sort pack equipment and chain level, slot quality, piece and affix
 * checks. Several members dereference mMount without a check, so Init must succeed before they are
 * used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using ProtoTable;
using GameClient;

/// <summary>
/// Holds per-view state (cellData, mStarsCells, ShowPropsList, BreakAttributeCells,
/// mMountEquipInPackList, ServantData) that the Set methods and CanUnlock overwrite in place, so
/// callers read these fields right after the matching call.
/// </summary>
public class UEMountMan
{
    /// <summary>
    /// Requirement category chosen by GetUnLockType. NONE covers both a missing config and a config
    /// with no requirement set, and CanUnlock returns true for NONE in both cases.
    /// </summary>
    public enum UnlockType
    {
        NONE = -1,
        MOUNT_NUM = 0,
        TASK,
        ITEM,
        SERVANT,
        MOUNT,
    }

    /// <summary>
    /// One servant requirement copied from a config slot by CanUnlock: the servant template id plus
    /// the minimum level and star the owned servant must reach.
    /// </summary>
    public struct ServantUnlockData
    {
        public uint id;
        public uint level;
        public uint star;
    }

    public UEHostMount mMount = null;  //主机管理类
    public UEHostMount.MountInfo mInfo; //坐骑信息
    /// <summary>
    /// Attribute rows for the selected mount, rebuilt by SetCellStarInfo: the opened attributes of
    /// the current stage plus the not-yet-active ones, ordered by openLevel.
    /// </summary>
    public List<MountStarCell> mStarsCells = new List<MountStarCell>();
    /// <summary>
    /// Mount table rows loaded in Init; GetMountUIData and the name setters scan this list linearly
    /// by tid.
    /// </summary>
    public List<UIDataMount> mMountXmlData = new List<UIDataMount>();

    /// <summary>
    /// Keyed by mount tid, and each value holds exactly three entries in the order unlockDes1,
    /// unlockDes2, unlockDes3. GetDes and the fallback in GetUnlockNumDes therefore accept index 0
    /// to 2 and throw on an id with no entry.
    /// </summary>
    public Dictionary<int, List<string>> mMountDesDict = new Dictionary<int, List<string>>();
    /// <summary>
    /// Filled by the SERVANT branch of CanUnlock with the configured requirement slots; cleared
    /// each time that branch runs.
    /// </summary>
    public List<ServantUnlockData> ServantData = new List<ServantUnlockData>();

    /// <summary>
    /// One entry per mount for the list view, replaced by DataRefresh; SetCellData and
    /// SortCellDataForSeal change it in place.
    /// </summary>
    public List<MountCell> cellData = new List<MountCell>();

    /// <summary>
    /// Descriptions of the selected mount's equipment bonuses, replaced by SetMountEquipProp.
    /// </summary>
    public List<string> ShowPropsList = new List<string>();

    /// <summary>
    /// Number of servant requirement slots CanUnlock copies, so the config's servant array must
    /// hold at least this many entries.
    /// </summary>
    public const int SlotMaxNum = 3;

    const float INTSHOWLIMIT = 1f;
    /// <summary>
    /// Smallest bonus shown with a suffix: a positive master/resist bonus below 0.01 is displayed
    /// as 0.01, and so is a positive plain float bonus below FLOATSHOWLIMIT2.
    /// </summary>
    const float FLOATSHOWLIMIT = 0.01f;
    /// <summary>
    /// Threshold for plain float bonuses, which are fractions shown multiplied by 100; a bonus at
    /// exactly 0.0001 displays as 0.01.
    /// </summary>
    const float FLOATSHOWLIMIT2 = 0.0001f;

    /// <summary>
    /// Non-piece mount equipment found in the normal pack, each with its pack slot index; rebuilt
    /// and sorted by SetMountEquipInPackList.
    /// </summary>
    public List<MOUNTEQUIP_INFO> mMountEquipInPackList = new List<MOUNTEQUIP_INFO>();

    /// <summary>
    /// Break attribute groups for the selected mount, replaced by SetBreakAttributeCellInfo.
    /// </summary>
    public List<BreakAttribute> BreakAttributeCells = new List<BreakAttribute>();

    public UEMountMan()
    {

    }

    /// <summary>
    /// Returns false and leaves mMountDesDict untouched when the host mount or the table list is
    /// missing; otherwise rebuilds the dictionary from scratch.
    /// </summary>
    public bool Init()
    {
        mMount = UEGlobal.GetHostMount();
        if (mMount == null)
            return false;
        mMountXmlData = UIDataUtil.GetLstMount();
        if (mMountXmlData == null)
            return false;

        mMountDesDict.Clear();
        for (int i = 0; i < mMountXmlData.Count; i++)
        {
            List<string> lst = new List<string>();
            lst.Add(mMountXmlData[i].unlockDes1);
            lst.Add(mMountXmlData[i].unlockDes2);
            lst.Add(mMountXmlData[i].unlockDes3);
            // The indexer is used rather than Add, so a row with a duplicate tid replaces the
            // earlier entry instead of throwing.
            mMountDesDict[(int)mMountXmlData[i].tid] = lst;
        }
        return true;
    }

    /// <summary>
    /// Linear search by tid that skips null rows and returns the first match, or null when the list
    /// is unset or no row matches.
    /// </summary>
    public UIDataMount GetMountUIData(int mountId)
    {
        if (mMountXmlData != null)
        {
            for (int i = 0; i < mMountXmlData.Count; i++)
            {
                if (mMountXmlData[i] == null)
                    continue;

                if (mMountXmlData[i].tid == mountId)
                {
                    return mMountXmlData[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Snapshots the host mount info into mInfo, which GetFirstCanDo reads later, replaces cellData
    /// with a freshly built list, then sets the active flags and overwrites the names from the
    /// table rows.
    /// </summary>
    public void DataRefresh()
    {
        mInfo = mMount.GetInfo();
        cellData = GetMountCellData();
        SetCellData(true);
    }

    /// <summary>
    /// Sorts cellData in place with SortForSeal; call it after DataRefresh so the list is current.
    /// </summary>
    public void SortCellDataForSeal()
    {
        cellData.Sort(SortForSeal);
    }

    /// <summary>
    /// Puts mounts that pass the equipment gate first (checked without tips), then unlocked before
    /// locked, then ascending mountID. For example, two unlocked mounts 5 and 3 that both fail the
    /// gate fall through to the id test, so 3 comes first. Returns 0 for every pair when mMount is
    /// unset.
    /// </summary>
    public int SortForSeal(MountCell i, MountCell j)//设置cell排序方式
    {
        if (mMount == null)
            return 0;

        bool isCanEquipMountI = CanEquipInMountAboutSlot(i.mountID, false);
        bool isCanEquipMountJ = CanEquipInMountAboutSlot(j.mountID, false);
        if (isCanEquipMountI == true && isCanEquipMountJ == false)
            return -1;
        else if (isCanEquipMountI == false && isCanEquipMountJ == true)
            return 1;

        bool isUnLockedI = mMount.GetUnlockMountInfo(i.mountID) != null;
        bool isUnLockedJ = mMount.GetUnlockMountInfo(j.mountID) != null;

        if (isUnLockedI && !isUnLockedJ)
            return -1;
        if (!isUnLockedI && isUnLockedJ)
            return 1;

        return i.mountID < j.mountID ? -1 : 1;
    }

    /// <summary>
    /// Reads the table description directly; throws if mountId has no entry or index is outside 0
    /// to 2.
    /// </summary>
    public string GetDes(int mountId, int index)
    {
        return mMountDesDict[mountId][index];
    }

    /// <summary>
    /// Builds the "have/need" progress text for one requirement of the mount's unlock kind. Returns
    /// an empty string when the config or any host manager is missing. For SERVANT the switch
    /// breaks and the table description at index is returned instead.
    /// </summary>
    public string GetUnlockNumDes(int mountId, int index)
    {
        MOUNT_CONFIG mountConfig = UEDataUtil.GetMountConfig((uint)mountId);
        if (mountConfig == null)
        { return string.Empty; }

        UEHostPackSet hostPack = UEGlobal.GetHostPackSet();
        if (hostPack == null)
        { return string.Empty; }

        UEHostMount hostMount = UEGlobal.GetHostMount();
        if (hostMount == null)
        { return string.Empty; }

        UEMountMan mountMan = UEGlobal.GetMountMan();
        if (mountMan == null)
        { return string.Empty; }

        switch (GetUnLockType(mountId))
        {
            case UnlockType.NONE:
                return string.Empty;
            case UnlockType.MOUNT_NUM:
                {
                    // GetUnLockType picks MOUNT_NUM only when need is positive; index is ignored
                    // here. For example, 2 usable mounts against a need of 3 gives "2/3".
                    int now = hostMount.GetCanMountNum();
                    uint need = mountConfig.unlock_req_mount_num;
                    if (need > 0)
                    {
                        StringBuilder str = new StringBuilder();
                        str.AppendFormat("{0}/{1}", now, need);
                        return str.ToString();
                    }
                    break;
                }
            case UnlockType.TASK:
                {
                    UEHostTask hostTask = UEGlobal.GetHostTaskMan();
                    if (hostTask == null)
                    { return string.Empty; }

                    uint id = 0;
                    uint num = 0;
                    // Only index 0 and 1 map to task slots; any other index leaves id and num at
                    // 0.
                    if (index == 0)
                    {
                        id = mountConfig.unlock_req_mount_task_id1;
                        num = mountConfig.unlock_req_mount_task_finish_times1;
                    }
                    else if (index == 1)
                    {

                        id = mountConfig.unlock_req_mount_task_id2;
                        num = mountConfig.unlock_req_mount_task_finish_times2;
                    }
                    return string.Format("{0}/{1}", hostTask.GetTaskCompleteCount(id), num);
                }
            case UnlockType.ITEM:
                {
                    // index selects the item slot directly and must be within the unlock_req_item
                    // array. For example, holding 4 of an item that needs 10 yields "4/10".
                    int itemHadNum = hostPack == null ? 0 : hostPack.GetItemNum(mountConfig.unlock_req_item[index].unlock_req_item_tid, true);
                    uint itemNeedItemNum = mountConfig.unlock_req_item[index].unlock_req_item_num;
                    StringBuilder str = new StringBuilder();
                    str.AppendFormat("{0}/{1}", itemHadNum, itemNeedItemNum);
                    return str.ToString();
                }
            case UnlockType.SERVANT:
                break;
            case UnlockType.MOUNT:
                UEHostMount hostMount1 = UEGlobal.GetHostMount();
                if (hostMount1 != null)
                {
                    // Shows "1/1" when the required mount meets its configured status and "0/1"
                    // otherwise; the raw status is cast to MountUnlockSystemStatus for CheckMount.
                    int result = CheckMount((int)mountConfig.unlock_mounts[index].id, (MountUnlockSystemStatus)mountConfig.unlock_mounts[index].status) ? 1 : 0;
                    return string.Format("{0}/{1}", result, 1);
                }
                else
                {
                    return null;
                }
        }

        // Reached for SERVANT; like GetDes, it throws for an unknown id or an index outside 0 to
        // 2.
        return mMountDesDict[mountId][index];
    }

    /// <summary>
    /// True only when the mount is unlocked and its status condition holds. Unlock needs nothing
    /// more, Active needs MountLevel at or above the mount's active stage, and MaxStage needs the
    /// level to equal the max stage with every star full. Any other status returns false.
    /// </summary>
    private bool CheckMount(int mountId, MountUnlockSystemStatus status)
    {
        UEHostMount hostMount = UEGlobal.GetHostMount();
        if (hostMount == null)
            return false;

        var combatMountInfo = hostMount.GetUnlockMountInfo(mountId);
        if (combatMountInfo != null)
        {
            if (status == MountUnlockSystemStatus.Unlock)
            {
                return true;
            }
            else if (status == MountUnlockSystemStatus.Active)
            {
                if (combatMountInfo.MountLevel >= hostMount.GetMountActiveStage(mountId))
                {
                    return true;
                }
            }
            else if (status == MountUnlockSystemStatus.MaxStage)
            {
                if (hostMount.GetMountMaxStage(mountId) == combatMountInfo.MountLevel && hostMount.IsMountStarFull(combatMountInfo))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Formats a localized condition text for the given status, and only the Active format receives
    /// activeStage. Returns null for any other status.
    /// </summary>
    string GetStringByType(string systemName, int systemStatus, string name, int activeStage = 0)
    {
        switch ((MountUnlockSystemStatus)systemStatus)
        {
            case MountUnlockSystemStatus.Unlock:
                return string.Format(UEGlobal.GetString("COMMON_CULTIVATE_UNLOCK_CONDTION_DESC_UNLOCK"), systemName, name);
            case MountUnlockSystemStatus.Active:
                return string.Format(UEGlobal.GetString("COMMON_CULTIVATE_UNLOCK_CONDTION_DESC_ACTIVE"), systemName, name, activeStage);
            case MountUnlockSystemStatus.MaxStage:
                return string.Format(UEGlobal.GetString("COMMON_CULTIVATE_UNLOCK_CONDTION_DESC_MAX_STAGE"), systemName, name);
        }
        return null;
    }

    /// <summary>
    /// Returns the first requirement kind found in this priority: mount count, either task slot,
    /// either item slot, any of three servant slots, then any unlock_mounts entry. A config with
    /// both a task id and an item tid is classed as TASK, so CanUnlock and GetUnlockNumDes never
    /// look at its item requirement.
    /// </summary>
    public UnlockType GetUnLockType(int mountID)
    {
        MOUNT_CONFIG mountConfig = UEDataUtil.GetMountConfig((uint)mountID);
        if (mountConfig == null)
            return UnlockType.NONE;

        if (mountConfig.unlock_req_mount_num > 0)
            return UnlockType.MOUNT_NUM;

        if (mountConfig.unlock_req_mount_task_id1 > 0 || mountConfig.unlock_req_mount_task_id2 > 0)
            return UnlockType.TASK;

        if (mountConfig.unlock_req_item[0].unlock_req_item_tid > 0 || mountConfig.unlock_req_item[1].unlock_req_item_tid > 0)
            return UnlockType.ITEM;

        if (mountConfig.unlock_req_servant[0].unlock_req_servant_tid > 0 || mountConfig.unlock_req_servant[1].unlock_req_servant_tid > 0 || mountConfig.unlock_req_servant[2].unlock_req_servant_tid > 0)
            return UnlockType.SERVANT;

        if (HaveUnlockMounts(mountID))
            return UnlockType.MOUNT;

        return UnlockType.NONE;
    }

    /// <summary>
    /// True when any unlock_mounts entry has a positive id; false for a missing config or an empty
    /// array.
    /// </summary>
    private bool HaveUnlockMounts(int mountID)
    {
        MOUNT_CONFIG mountConfig = UEDataUtil.GetMountConfig((uint)mountID);
        if (mountConfig == null)
            return false;

        for (int i = 0; i < mountConfig.unlock_mounts.Length; ++i)
        {
            if (mountConfig.unlock_mounts[i].id > 0)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Returns false for a mount already unlocked, or when mMount is unset. Otherwise it tests only
    /// the requirements of the kind chosen by GetUnLockType. usingUnlockCells reports how many
    /// requirement rows that kind uses, for example 2 when both task slots are set, and it stays 0
    /// on each exit before the switch.
    /// </summary>
    public bool CanUnlock(int mountID, out int usingUnlockCells)
    {
        usingUnlockCells = 0;
        if (mMount == null)
            return false;

        // mountConfig is not checked here; when it is null, GetUnLockType yields NONE, so the
        // switch returns before any config field is read.
        MOUNT_CONFIG mountConfig = UEDataUtil.GetMountConfig((uint)mountID);
        UEHostMount.MountInfo.UnLockMount mountInfo = mMount.GetUnlockMountInfo(mountID);

        if (mountInfo != null)
            return false;

        switch (GetUnLockType(mountID))
        {
            case UnlockType.NONE:
                return true;
            case UnlockType.MOUNT_NUM:
                {
                    int now = mMount.GetCanMountNum();
                    uint need = mountConfig.unlock_req_mount_num;
                    usingUnlockCells = 1;
                    // For example, 3 usable mounts against a need of 3 passes, and 2 fails.
                    return now >= need;
                }
            case UnlockType.TASK:
                {
                    uint taskid0 = mountConfig.unlock_req_mount_task_id1;
                    uint finishTimes0 = mountConfig.unlock_req_mount_task_finish_times1;
                    uint taskid1 = mountConfig.unlock_req_mount_task_id2;
                    uint finishTimes1 = mountConfig.unlock_req_mount_task_finish_times2;
                    UEHostTask hostTask = UEGlobal.GetHostTaskMan();
                    if (hostTask == null)
                        return false;
                    // A configured task slot must name a known task template, or the whole check
                    // fails. When only the second slot is set, meetTask0Cond stays false and the
                    // result is false; an unset second slot counts as met.
                    bool meetTask0Cond = false;
                    if (taskid0 > 0)
                    {
                        UETaskDef.UETask task_cfg = UEGlobal.GetTaskMan().GetTaskTempByID(taskid0);
                        if (task_cfg == null)
                            return false;

                        if (hostTask.GetTaskCompleteCount(taskid0) >= finishTimes0)
                            meetTask0Cond = true;
                        usingUnlockCells = 1;
                    }

                    bool meetTask1Cond = false;
                    if (taskid1 > 0)
                    {
                        UETaskDef.UETask task_cfg = UEGlobal.GetTaskMan().GetTaskTempByID(taskid1);
                        if (task_cfg == null)
                            return false;

                        if (hostTask.GetTaskCompleteCount(taskid1) >= finishTimes1)
                            meetTask1Cond = true;
                        // usingUnlockCells ends at 2 whenever the second slot is set, whether or
                        // not the first one is.
                        usingUnlockCells = 2;
                    }
                    else
                    {
                        meetTask1Cond = true;
                    }

                    return meetTask0Cond && meetTask1Cond;
                }
            case UnlockType.ITEM:
                {
                    UEHostPackSet hostPack = UEGlobal.GetHostPackSet();
                    if (hostPack == null)
                        return false;

                    int itemHadNum0 = hostPack == null ? 0 : hostPack.GetItemNum(mountConfig.unlock_req_item[0].unlock_req_item_tid, true);
                    uint itemNeedItemNum0 = mountConfig.unlock_req_item[0].unlock_req_item_num;
                    int itemHadNum1 = hostPack == null ? 0 : hostPack.GetItemNum(mountConfig.unlock_req_item[1].unlock_req_item_tid, true);
                    uint itemNeedItemNum1 = mountConfig.unlock_req_item[1].unlock_req_item_num;

                    bool cond0 = false;
                    // A slot counts only when its required number is positive, and an unset second
                    // slot counts as met. For example, holding 5 against needs of 5 and 0 returns
                    // true with usingUnlockCells 1.
                    if (itemNeedItemNum0 > 0)
                    {
                        if (itemHadNum0 >= itemNeedItemNum0)
                            cond0 = true;
                        usingUnlockCells = 1;
                    }

                    bool cond1 = false;
                    if (itemNeedItemNum1 > 0)
                    {
                        if (itemHadNum1 >= itemNeedItemNum1)
                            cond1 = true;
                        usingUnlockCells = 2;
                    }
                    else
                    {
                        cond1 = true;
                    }
                    return cond0 && cond1;
                }
            case UnlockType.SERVANT:
                {
                    ServantData.Clear();

                    // Copies the first SlotMaxNum config slots and keeps those with a positive
                    // tid, so usingUnlockCells equals the number of configured servants.
                    for (int i = 0; i < SlotMaxNum; i++)
                    {
                        ServantUnlockData svData;
                        svData = new ServantUnlockData();
                        svData.id = mountConfig.unlock_req_servant[i].unlock_req_servant_tid; ;
                        svData.level = mountConfig.unlock_req_servant[i].unlock_req_servant_level;
                        svData.star = mountConfig.unlock_req_servant[i].unlock_req_servant_star;

                        if (svData.id > 0)
                        {
                            ServantData.Add(svData);
                        }
                    }

                    usingUnlockCells = ServantData.Count;
                    bool result = true;

                    for (int i = 0; i < ServantData.Count; i++)
                    {
                        UEHostServant.ServantItem servantinfo = UEGlobal.GetHostServant() != null ? UEGlobal.GetHostServant().GetServantItem(ServantData[i].id) : null;

                        // A required servant the player does not own clears result, as does an
                        // owned servant below the required level or star.
                        if (servantinfo == null)
                        {
                            result = false;
                            continue;
                        }
                        if (servantinfo != null)
                        {
                            // Level and star must both reach the requirement. For example, an
                            // owned servant at level 40 with 3 stars fails a requirement of level
                            // 30 and 4 stars.
                            if (servantinfo.Level >= ServantData[i].level && servantinfo.StarNum >= ServantData[i].star)
                                continue;
                            result = false;
                        }
                    }

                    return result;
                }
            case UnlockType.MOUNT:
                {
                    // The first pass counts configured entries for usingUnlockCells. The second
                    // pass returns false at the first configured entry whose mount is not unlocked
                    // or misses its status.
                    for (int i = 0; i < mountConfig.unlock_mounts.Length; ++i)
                    {
                        if (mountConfig.unlock_mounts[i].id > 0)
                            usingUnlockCells += 1;
                    }
                    for (int i = 0; i < mountConfig.unlock_mounts.Length; ++i)
                    {
                        UEHostMount hostMount = UEGlobal.GetHostMount();
                        if (hostMount == null)
                            return false;

                        if (mountConfig.unlock_mounts[i].id <= 0)
                            continue;

                        var combatMountInfo = hostMount.GetUnlockMountInfo(mountConfig.unlock_mounts[i].id);
                        if (combatMountInfo != null)
                        {
                            // Status 0 needs only ownership, status 1 needs MountLevel at or above
                            // the active stage, and status 2 needs the max stage with full stars.
                            // An entry with any other status is treated as met.
                            if (mountConfig.unlock_mounts[i].status == 0)
                                continue;
                            else if (mountConfig.unlock_mounts[i].status == 1)
                            {
                                if (combatMountInfo.MountLevel < hostMount.GetMountActiveStage(mountConfig.unlock_mounts[i].id))
                                    return false;
                            }
                            else if (mountConfig.unlock_mounts[i].status == 2)
                            {
                                if (hostMount.GetMountMaxStage(mountConfig.unlock_mounts[i].id) == combatMountInfo.MountLevel && hostMount.IsMountStarFull(combatMountInfo))
                                    continue;
                                else
                                    return false;
                            }
                        }
                        else
                            return false;
                    }
                    return true;
                }
        }

        return false;
    }

    #region 处理cell数据相关

    /// <summary>
    /// Scans lstUnlockMount from the end and returns the index of the last mount that still has
    /// stars to fill or is below its max stage. When every mount is complete, it returns the list's
    /// count, one past the end. For example, three complete mounts give 3, and an empty list gives
    /// 0. mInfo must have been set by DataRefresh first.
    /// </summary>
    private int GetFirstCanDo()
    {
        int mountIndex = 0;
        bool b = false;

        for (int i = mInfo.lstUnlockMount.Count - 1; i >= 0; --i)
        {
            UEHostMount.MountInfo.UnLockMount um = mInfo.lstUnlockMount[i];
            if (!mMount.IsMountStarFull(um) || (mMount.IsMountStarFull(um) && mMount.GetMountMaxStage(um.MountID) != um.MountLevel))
            {
                mountIndex = i;
                b = true;
                break;
            }
        }
        if (!b)
            mountIndex += mInfo.lstUnlockMount.Count;
        return mountIndex;
    }

    /// <summary>
    /// Position of the first cell in cellData with this mount id, or -1 if there is none.
    /// </summary>
    private int GetCellIndexByMountId(int MountId)
    {
        for (int i = 0; i < cellData.Count; i++)
        {
            if (cellData[i].mountID == MountId)
                return i;
        }

        return -1;
    }

    /// <summary>
    /// Copies the table name onto each cell whose id matches a row. If several rows share a tid,
    /// the last one wins, and cells without a row keep their current name.
    /// </summary>
    private void SetCellDataName()
    {
        for (int i = 0; i < cellData.Count; i++)
        {
            for (int j = 0; j < mMountXmlData.Count; j++)
            {
                if (cellData[i].mountID == mMountXmlData[j].tid)
                {
                    cellData[i].name = mMountXmlData[j].name;
                }
            }
        }
    }

     /// <summary>
     /// Same name copy as the overload above, applied to a caller-supplied list; a null list is
     /// ignored.
     /// </summary>
     private void SetCellDataName(List<MountCell> cellInfos)
     {
         if (cellInfos != null)
         {
             for (int i = 0; i < cellInfos.Count; i++)
             {
                 for (int j = 0; j < mMountXmlData.Count; j++)
                 {
                     if (cellInfos[i].mountID == mMountXmlData[j].tid)
                     {
                         cellInfos[i].name = mMountXmlData[j].name;
                     }
                 }
             }
         }
     }

    /// <summary>
    /// A cell is active only when it is the host's ActiveMount and either can be called now or has
    /// a nonzero active time stamp. isTimeActive follows the time stamp alone, so a cell that is
    /// not active can still be time-active.
    /// </summary>
    public void SetCellData(bool setName = false)//初始化显示信息，活跃状态
    {
        for (int i = 0; i < cellData.Count; i++)
        {
            var curM = mMount.GetCurMountInfo();

            uint timeStamp = mMount.GetActiveTimeStamp((uint)cellData[i].mountID);
            if (cellData[i].mountID == mMount.ActiveMount)
            {
                if (mMount.CanCurMountBeCalled(cellData[i].mountID) || timeStamp > 0)
                {
                    cellData[i].isActive = true;
                }
                else
                {
                    cellData[i].isActive = false;
                }
            }
            else
            {
                cellData[i].isActive = false;
            }

            cellData[i].isTimeActive = (timeStamp != 0);
        }
        if (setName)
        {
            SetCellDataName();
        }
    }

    /// <summary>
    /// Same flag rules as the parameterless overload, applied to cellInfos instead of cellData; a
    /// null list does nothing.
    /// </summary>
    public void SetCellData(List<MountCell> cellInfos, bool setName = false)//初始化显示信息，活跃状态
    {
        if (cellInfos != null)
        {
            for (int i = 0; i < cellInfos.Count; i++)
            {
                var curM = mMount.GetCurMountInfo();

                uint timeStamp = mMount.GetActiveTimeStamp((uint)cellInfos[i].mountID);
                if (cellInfos[i].mountID == mMount.ActiveMount)
                {
                    if (mMount.CanCurMountBeCalled(cellInfos[i].mountID) || timeStamp > 0)
                    {
                        cellInfos[i].isActive = true;
                    }
                    else
                    {
                        cellInfos[i].isActive = false;
                    }
                }
                else
                {
                    cellInfos[i].isActive = false;
                }

                cellInfos[i].isTimeActive = (timeStamp != 0);
            }

            if (setName)
            {
                SetCellDataName(cellInfos);
            }
        }
    }

    /// <summary>
    /// Builds a new list with every unlocked mount first, in GetUnlockMountLst order, followed by
    /// each id from GetAllMountIDs that has no unlocked entry. Locked cells get level 0 and
    /// isMaxStage false, but they still receive a name and slot qualities.
    /// </summary>
    public List<MountCell> GetMountCellData()//设置cell相关数据
    {
        List<MountCell> ret = new List<MountCell>();
        var unlockMounts = mMount.GetAllMountIDs();
        //已解锁的坐骑
        List<UEHostMount.MountInfo.UnLockMount> lstMountLocked = mMount.GetUnlockMountLst();
        for (int i = 0; i < lstMountLocked.Count; i++)
        {
            var item = new MountCell();
            item.level = lstMountLocked[i].MountLevel;
            item.islock = false;
            item.mountID = lstMountLocked[i].MountID;
            // isMaxStage needs both the top stage level and all stars full, so a mount at its max
            // stage with one star missing stays false.
            item.isMaxStage = mMount.GetMountMaxStage(lstMountLocked[i].MountID) == lstMountLocked[i].MountLevel && mMount.IsMountStarFull(lstMountLocked[i]) ? true : false;
            item.name = mMount.GetCellName(item.mountID);
            item.mount_slot = mMount.GetMountEquipSlotQuilty(item.mountID, false);
            ret.Add(item);
        }
        //未解锁的坐骑
        for (int i = 0; i < unlockMounts.Count; i++)
        {
            bool isLocked = true;
            // isLocked stays true only when no unlocked entry carries this id.
            for (int j = 0; j < lstMountLocked.Count; j++)
            {
                if (lstMountLocked[j].MountID == unlockMounts[i])
                {
                    isLocked = false;
                }
                else
                {
                    continue;
                }
            }
            if (isLocked)
            {
                var item = new MountCell();
                item.level = 0;
                item.islock = true;
                item.mountID = unlockMounts[i];
                item.isMaxStage = false;
                item.name = mMount.GetCellName(item.mountID);
                item.mount_slot = mMount.GetMountEquipSlotQuilty(item.mountID, false);
                ret.Add(item);
            }
        }
        return ret;
    }

    #endregion

    #region 处理坐骑属性相关
    /// <summary>
    /// Rebuilds mStarsCells for an unlocked mount from the stage config at its current level,
    /// appends not-yet-active attributes from GetUnActiveList, then sorts by openLevel. If mMount,
    /// the unlocked entry or the stage config is missing, it returns before clearing and the old
    /// list stays. If GetUnActiveList returns null, the new active rows stay unsorted.
    /// </summary>
    public void SetCellStarInfo(int id)
    {
        if (mMount == null)
            return;

        UEHostMount.MountInfo.UnLockMount mou = mMount.GetUnlockMountInfo(id);
        if (mou == null)
        {
            return;
        }

        MOUNT_STAGE_CONFIG cof = mMount.GetMountStageConfigByLevel(mou.MountID, mou.MountLevel);
        if (cof == null)
        {
            return;
        }

        mStarsCells.Clear();
        for (int i = 0; i < cof.attrs.Length; i++)
        {
            if (cof.attrs[i].is_open_attr > 0)
            {
                MountStarCell sInfo = new MountStarCell();
                sInfo.index = i;
                // MountStarLevels is read by attribute position, so it must be at least as long as
                // attrs.
                sInfo.star = mou.MountStarLevels[i];
                sInfo.value = cof.attrs[i].attr_base;
                // The per-star increment is converted to int before multiplying. For example, if
                // the increment is 2.7, three stars give 3 * 2 = 6.
                sInfo.addvalue = sInfo.star * (int)(cof.attrs[i].incr_attr_each_up);
                sInfo.isActive = true;
                sInfo.openLevel = mMount.GetOpenLevel(mou.MountID, i);
                mStarsCells.Add(sInfo);
            }
        }

        List<Mount_UnActiveInfo> unActives = mMount.GetUnActiveList(id);
        if (unActives == null)
        {
            return;
        }

        for (int i = 0; i < unActives.Count; i++)
        {
            MOUNT_STAGE_CONFIG cofs = mMount.GetMountStageConfigByLevel(id, unActives[i].activeStage);
            if (cofs != null)
            {
                MountStarCell sInfo = new MountStarCell();
                sInfo.index = unActives[i].index;
                // Inactive rows use the stage at which they activate as both star and openLevel,
                // so sorting places them by that stage; their addvalue is 0.
                sInfo.star = unActives[i].activeStage;
                sInfo.value = cofs.attrs[unActives[i].index].attr_base;
                sInfo.addvalue = 0;
                sInfo.isActive = false;
                sInfo.openLevel = sInfo.star;
                mStarsCells.Add(sInfo);
            }
        }
        mStarsCells.Sort(SortByIndex);
    }

    public void SetBreakAttributeCellInfo(int id)
    {
        BreakAttributeCells = GetBreakAttributes(id);
    }

    /// <summary>
    /// Returns a new list with one entry per stage_addon_package_ids element that yields at least
    /// one prop. OpenStage is the 1-based position in that array, so the third package opens at
    /// stage 3, and Stage is the mount's current level. The list is empty when mMount, the unlocked
    /// entry or the config is missing.
    /// </summary>
    public List<BreakAttribute> GetBreakAttributes(int id)
    {
        List<BreakAttribute> result = new List<BreakAttribute>();
        if(mMount == null)
        {
            return result;
        }

        UEHostMount.MountInfo.UnLockMount mou = mMount.GetUnlockMountInfo(id);
        if (mou == null)
        {
            return result;
        }

        MOUNT_CONFIG mountConfig = UEDataUtil.GetMountConfig((uint)id);
        if (mountConfig != null)
        {
            for(int i = 0; i < mountConfig.stage_addon_package_ids.Length; ++i)
            {
                List<AddonProp> addonPropInfos = UEPropUtil.GetAddonPropsByAddonPackID(mountConfig.stage_addon_package_ids[i]);
                if (addonPropInfos.Count > 0)
                {
                    BreakAttribute breakAttri = new BreakAttribute();
                    breakAttri.Addons = addonPropInfos;
                    breakAttri.Stage = mou.MountLevel;
                    breakAttri.OpenStage = i + 1;
                    result.Add(breakAttri);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Sums GetFightPower over the break entries, which GetBreakAttributes builds fresh; 0 when the
    /// mount is not unlocked.
    /// </summary>
    public int GetBreakAttributesFightPower(int id)
    {
        List<BreakAttribute> breaks = GetBreakAttributes(id);
        int result = 0;
        if (breaks != null)
        {
            for (int i = 0; i < breaks.Count; ++i)
            {
                result += breaks[i].GetFightPower();
            }
        }
        return result;
    }

    /// <summary>
    /// Orders by ascending openLevel, returning 1 whenever the left value is not smaller.
    /// </summary>
    private int SortByIndex(MountStarCell i, MountStarCell j)
    {
        return i.openLevel < j.openLevel ? -1 : 1;
    }

    /// <summary>
    /// ShowPropsList is cleared and then replaced by a new list, so any reference held to the old
    /// list sees it empty.
    /// </summary>
    public void SetMountEquipProp(int mountId)
    {
        ShowPropsList.Clear();
        ShowPropsList = GetMountEquipProp(mountId);
    }

    /// <summary>
    /// For an unlocked mount with an equipment id array, creates a temporary item per id to read
    /// its addon package and collects the packages in array order. These are passed with the
    /// per-slot percentages to GetAddonPropsDesc, which matches the two lists by position. Returns
    /// an empty list otherwise.
    /// </summary>
    public List<string> GetMountEquipProp(int mountId)
    {
        List<string> result = new List<string>();

        UEHostMount.MountInfo.UnLockMount mou = mMount.GetUnlockMountInfo(mountId);
        if (mou != null && mou.MountEquipId != null)
        {
            List<uint> addOn = new List<uint>();
            List<int>  percent = UEGlobal.GetHostMount().GetActiveMountSlotAddonPercent(mountId);
            for (int i = 0; i < mou.MountEquipId.Length; i++)
            {
                UEIvtrMountEquip ite = UEIvtrItem.CreateItem((uint)mou.MountEquipId[i], 0, 1, null) as UEIvtrMountEquip;
                if (ite != null)
                {
                    addOn.Add((uint)ite.add_on_id);
                }
            }

            result = GetAddonPropsDesc(addOn, percent);
        }

        return result;
    }

    /// <summary>
    /// Merges props across packages by type. The first prop object of each type is stored as is,
    /// and later props of that type add their value into that same object. decriptFloatValue holds,
    /// at the same position, the sum of each package's share at its slot percent. A package takes
    /// the percent at its index in slotAddonsPercent, or 0 when that list is null or too short.
    /// Finally, one description is produced per merged prop, with a bonus suffix when the share is
    /// large enough to show.
    /// </summary>
    public List<string> GetAddonPropsDesc(List<uint> addonPackIDs, List<int> slotAddonsPercent)
    {
        List<string> desc = new List<string>();
        List<AddonProp> properties = new List<AddonProp>();
        List<float> decriptFloatValue = new List<float>();
        for (int index = 0; index < addonPackIDs.Count; ++index)
        {
            int percent = 0;
            if(slotAddonsPercent == null || slotAddonsPercent.Count <= index)
            {
                percent = 0;
            }
            else
            {
                percent = slotAddonsPercent[index];
            }

            List<AddonProp> curAddonProps = UEGlobal.GetAddonPropsByAddonPackID(addonPackIDs[index]);
            for (int i = 0; i < curAddonProps.Count; ++i)
            {
                bool isRepeated = false;
                for (int propIndex = 0; propIndex < properties.Count; ++propIndex)
                {
                    if (curAddonProps[i].type == properties[propIndex].type)
                    {
                        isRepeated = true;

                        if (UEGlobal.IsMasterOrResist((int)curAddonProps[i].type))
                        {
                            properties[propIndex].intValue += curAddonProps[i].intValue;
                            // Master/resist shares are rounded up to an int before conversion. For
                            // example, intValue 25 at 30% gives ceil(7.5) = 8, which is passed to
                            // GetMasterOrResistFloat.
                            decriptFloatValue[propIndex] += UEGlobal.GetMasterOrResistFloat((int)System.Math.Ceiling(curAddonProps[i].intValue * percent / 100.0f));
                        }
                        else if (curAddonProps[i].isInt)
                        {
                            properties[propIndex].intValue += curAddonProps[i].intValue;
                            // Integer props keep the fractional share here, so 25 at 30% adds 7.5;
                            // rounding up happens only when the text is built.
                            decriptFloatValue[propIndex] += curAddonProps[i].intValue * percent / 100.0f;
                        }
                        else
                        {
                            properties[propIndex].floatValue += curAddonProps[i].floatValue;
                            decriptFloatValue[propIndex] += (curAddonProps[i].floatValue) * percent / 100.0f;
                        }
                    }
                }

                if (!isRepeated)
                {
                    properties.Add(curAddonProps[i]);
                    if (UEGlobal.IsMasterOrResist((int)curAddonProps[i].type))
                    {
                        decriptFloatValue.Add(UEGlobal.GetMasterOrResistFloat((int)System.Math.Ceiling(curAddonProps[i].intValue * percent / 100.0f)));
                    }
                    else if (curAddonProps[i].isInt)
                    {
                        decriptFloatValue.Add(curAddonProps[i].intValue * percent / 100.0f);
                    }
                    else
                    {
                        decriptFloatValue.Add((curAddonProps[i].floatValue) * percent / 100.0f);
                    }
                }
            }
        }

        for (int i = 0; i < properties.Count; ++i)
        {
            if (properties[i] != null)
            {
                if (UEGlobal.IsMasterOrResist((int)properties[i].type))
                {
                    // A master/resist share at or above 0.01 is shown with up to two decimals, a
                    // positive share below it is shown as 0.01, and zero adds no suffix.
                    if (decriptFloatValue[i] >= FLOATSHOWLIMIT)
                    {
                        desc.Add(properties[i].GetDesc() + string.Format(UEGlobal.GetString("MOUNT_SLOT_ADD_FLOAT"), decriptFloatValue[i].ToString("0.##")));
                    }
                    else if (decriptFloatValue[i] > 0.0f && decriptFloatValue[i] < FLOATSHOWLIMIT)
                    {
                        desc.Add(properties[i].GetDesc() + string.Format(UEGlobal.GetString("MOUNT_SLOT_ADD_FLOAT"), FLOATSHOWLIMIT.ToString("0.##")));
                    }
                    else
                    {
                        desc.Add(properties[i].GetDesc());
                    }
                }
                else if (properties[i].isInt)
                {
                    // Any positive integer share is shown rounded up, so 7.5 becomes 8.
                    if (decriptFloatValue[i] > 0.0f)
                    {
                        desc.Add(properties[i].GetDesc() + string.Format(UEGlobal.GetString("MOUNT_SLOT_ADD_INT"), (int)System.Math.Ceiling(decriptFloatValue[i])));
                    }
                    else
                    {
                        desc.Add(properties[i].GetDesc());
                    }
                }
                else
                {
                    // Other float props are fractions shown times 100, so a share of 0.0123
                    // appears as 1.23. A positive share below 0.0001 appears as 0.01.
                    if (decriptFloatValue[i] >= FLOATSHOWLIMIT2)
                    {
                        desc.Add(properties[i].GetDesc() + string.Format(UEGlobal.GetString("MOUNT_SLOT_ADD_FLOAT"), (decriptFloatValue[i] * 100.0f).ToString("0.##")));
                    }
                    else if (decriptFloatValue[i] > 0.0f && decriptFloatValue[i] < FLOATSHOWLIMIT2)
                    {
                        desc.Add(properties[i].GetDesc() + string.Format(UEGlobal.GetString("MOUNT_SLOT_ADD_FLOAT"), FLOATSHOWLIMIT.ToString("0.##")));
                    }
                    else
                    {
                        desc.Add(properties[i].GetDesc());
                    }
                }
            }  
        }

        return desc;
    }

    /// <summary>
    /// True when level reaches the config's activate_effect_stage, so a threshold of 5 is met at
    /// level 5; false when the config is missing.
    /// </summary>
    public bool CanMountShine(int id, int level)
    {
        bool canShine = false;
        MOUNT_CONFIG cofs = UEDataUtil.GetMountConfig((uint)id);
        if (cofs != null)
        {
            canShine = level >= cofs.activate_effect_stage ? true : false;
        }
        return canShine;
    }

    #endregion

    /// <summary>
    /// Mount and slot captured by SetMountEquipInPackList for SortPackList, because a
    /// Comparison&lt;T&gt; receives only the two items.
    /// </summary>
    private int MountIdForSort = 0;
    private int SlotIndexForSort = 0;
    /// <summary>
    /// Rebuilds the list from each normal-pack slot holding a non-piece mount equipment item,
    /// storing the slot index as a short, then sorts it for the given mount and slot.
    /// </summary>
    public void SetMountEquipInPackList(int mountId, int slotID)
    {
        mMountEquipInPackList.Clear();

        UEInventory packMounteEquip = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
        for (int i = 0; i < packMounteEquip.GetSize(); i++)
        {
            UEIvtrItem mounteEquip = packMounteEquip.GetItem(i, false);

            if (mounteEquip != null && mounteEquip is UEIvtrMountEquip)
            {
                UEIvtrMountEquip mountEquip = mounteEquip as UEIvtrMountEquip;
                if (mountEquip != null && mountEquip.is_piece == false)
                {
                    MOUNTEQUIP_INFO mInfo = new MOUNTEQUIP_INFO();
                    mInfo.MountEquip = mountEquip;
                    mInfo.Index = (short)i;
                    mMountEquipInPackList.Add(mInfo);
                }
            }
        }
        // Set before Sort, because SortPackList reads these fields on every comparison.
        MountIdForSort = mountId;
        SlotIndexForSort = slotID;
        mMountEquipInPackList.Sort(SortPackList);
    }

    /// <summary>
    /// Items that pass CanEquipInMount for the stored mount and slot, checked without tips, come
    /// first. Otherwise the item whose single addon package has the higher fight power comes first,
    /// so powers 120 and 90 sort as 120, 90. Returns 0 if mMount or either item is null.
    /// </summary>
    private int SortPackList(MOUNTEQUIP_INFO i, MOUNTEQUIP_INFO j)
    {
        if (mMount == null || i.MountEquip == null || j.MountEquip == null)
            return 0;

        bool isCanEquipMountI = CanEquipInMount(MountIdForSort, (int)i.MountEquip.Tid, SlotIndexForSort, false);
        bool isCanEquipMountJ = CanEquipInMount(MountIdForSort, (int)j.MountEquip.Tid, SlotIndexForSort, false);
        if (isCanEquipMountI == true && isCanEquipMountJ == false)
            return -1;
        else if (isCanEquipMountI == false && isCanEquipMountJ == true)
            return 1;

        int pvpPowerI = UEGlobal.GetFightPowerByAddonPackIDs(new List<uint>() { (uint)i.MountEquip.add_on_id });
        int pvpPowerJ = UEGlobal.GetFightPowerByAddonPackIDs(new List<uint>() { (uint)j.MountEquip.add_on_id });

        return pvpPowerI > pvpPowerJ ? -1 : 1;
    }



    /// <summary>
    /// Gate for mount equipment: the player level must reach mount_equip_unlock_level, and the
    /// mount must be unlocked and pass IsFullMount. With showTips, an error notice is shown for the
    /// first failing check, and isMountEquip only picks which of two text keys is used. Returns
    /// false without a notice when the special id config is missing.
    /// </summary>
    public bool CanEquipInMountAboutSlot(int moutId, bool showTips = true, bool isMountEquip = true)
    {
        SPECIAL_ID_CONFIG config = UEDataUtil.GetSpecialIDConfig();
        if (config == null)
            return false;

        if (config.mount_equip_unlock_level > UEGlobal.GetHostPlayerLevel())
        {
            if (showTips)
            {
                if (isMountEquip)
                {
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("MOUNT_EQUIP_CANNOT_UNLOCK_LEVEL"), config.mount_equip_unlock_level), DlgTipMan.MessageType.ERROR, false);
                }
                else
                {
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("MOUNT_EQUIP_CANNOT_UNLOCK_LEVEL2"), config.mount_equip_unlock_level), DlgTipMan.MessageType.ERROR, false);
                }
            }
            return false;
        }

        if (mMount.GetUnlockMountInfo(moutId) == null || !mMount.IsFullMount(mMount.GetUnlockMountInfo(moutId)))
        {
            if (showTips)
            {
                if (isMountEquip)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_EQUIP_CANNOT_UNLOCK_NOT_FULL"), DlgTipMan.MessageType.ERROR, false);
                }
                else
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_EQUIP_CANNOT_UNLOCK_NOT_FULL2"), DlgTipMan.MessageType.ERROR, false);
                }
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Rejects a null item or a piece; no notice is shown for either.
    /// </summary>
    private bool CanEquipByPiece(int moutId, UEIvtrMountEquip armItem, int slotPsoition, bool showTips = true)
    {
        if (armItem == null)
            return false;

        return !armItem.is_piece;
    }

    /// <summary>
    /// Passes when the item's slot_max_quality does not exceed the slot's quality from
    /// GetMountEquipSlotQuilty, so an item of 4 fits a slot of 4 but not 3. A null quality list, or
    /// a slot position outside it, fails without a notice.
    /// </summary>
    private bool CanEquipByQuility(int moutId, UEIvtrMountEquip armItem, int slotPsoition, bool showTips = true)
    {
        if (armItem == null)
            return false;

        List<uint> mountEquipSlotQuility = mMount.GetMountEquipSlotQuilty(moutId, false);
        if (mountEquipSlotQuility != null && mountEquipSlotQuility.Count > slotPsoition)
        {
            if (armItem.slot_max_quality > mountEquipSlotQuility[slotPsoition])
            {
                if (showTips)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_EQUIP_CANNOT_EQUIP_QUALITY"), DlgTipMan.MessageType.ERROR, false);
                }
                return false;
            }
            else
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Fails if any item already equipped on the mount has the same affix as armItem, and shows a
    /// notice when asked. Passes when no equipped item matches. A mount that is not unlocked, or
    /// has no equipment id array, fails without a notice.
    /// </summary>
    private bool CanEquipByAffix(int moutId, UEIvtrMountEquip armItem, int slotPsoition, bool showTips = true)
    {
        if (armItem == null)
            return false;

        UEHostMount.MountInfo.UnLockMount mountInfo = mMount.GetUnlockMountInfo(moutId);
        if (mountInfo != null)
        {
            if (mountInfo.MountEquipId != null)
            {
                bool isEquiped = false;
                for (int i = 0; i < mountInfo.MountEquipId.Length; i++)
                {
                    UEIvtrMountEquip ite = UEIvtrItem.CreateItem((uint)mountInfo.MountEquipId[i], 0, 1, null) as UEIvtrMountEquip;
                    if (ite != null && ite.affix == armItem.affix)
                    {
                        if (showTips)
                        {
                            UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_EQUIP_CANNOT_EQUIP_AFFIX"), DlgTipMan.MessageType.ERROR, false);
                        }
                        isEquiped = true;
                        return false;
                    }
                }
                return !isEquiped;
            }
        }
        return false;
    }

    /// <summary>
    /// Fails when the player level is below the item's limit_level, for example level 39 against
    /// 40.
    /// </summary>
    private bool CanEquipByLevel(UEIvtrMountEquip armItem, bool showTips = true)
    {
        if (armItem == null)
            return false;

        if (UEGlobal.GetHostPlayerLevel() < armItem.limit_level)
        {
            if (showTips)
            {
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("MOUNT_EQUIP_CANNOT_EQUIP_LEVEL"), armItem.limit_level), DlgTipMan.MessageType.ERROR, false);
            }
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Runs the mount gate first, then builds a temporary item from mountEquipID and applies the
    /// piece, quality, affix and level checks in that order. The &amp;&amp; chain stops at the
    /// first failure, so with showTips at most one notice appears overall. Returns false when the
    /// id does not create a mount equipment item.
    /// </summary>
    public bool CanEquipInMount(int moutId, int mountEquipID, int slotPsoition, bool showTips = true)
    {
        if (CanEquipInMountAboutSlot(moutId, showTips))
        {
            UEIvtrMountEquip armItem = UEIvtrItem.CreateItem((uint)mountEquipID, 0, 1, null) as UEIvtrMountEquip;
            if (armItem != null)
            {
                if (CanEquipByPiece(moutId, armItem, slotPsoition, showTips)
                    && CanEquipByQuility(moutId, armItem, slotPsoition, showTips)
                    && CanEquipByAffix(moutId, armItem, slotPsoition, showTips)
                    && CanEquipByLevel(armItem, showTips))
                {
                    return true;
                }
                else
                    return false;
            }
        }
        return false;
    }
}
