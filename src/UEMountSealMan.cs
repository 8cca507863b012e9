/*
 * Builds the list of mount-equip items in the normal pack that the seal panel can select, and
 * turns the checked rows into slot indices for a command, a summed empower value and upgrade
 * checks. SetMountEquipInPackList must run first, since CheckByColor, CheckPiece, GetCmdSlot and
 * GetEmpowerNum all read and change the shared mMountEquipInPackList and its isCheck flags.
 * Lower-level items become one row per pack slot, while items at MOUNT_EQUIP_STACK_LEVEL or above
 * get one row per unit. The upgrade checks are chained, and each can post its own error notice
 * when ShowNotify is set. A queue of mount and slot pairs is kept for upgrade effects.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.Collections;

/// <summary>
/// One selectable row. Index is the pack slot the item came from, and several rows can share one
/// slot and one item object.
/// </summary>
public class MOUNTEQUIP_SELECT_INFO
{
    public bool isCheck;
    public short Index;
    /// <summary>
    /// For items below MOUNT_EQUIP_STACK_LEVEL this is the whole stack count of the slot. For items
    /// at or above that level it is always 1, because each unit gets its own row.
    /// </summary>
    public int stackNum;        // in pack

    public UEIvtrMountEquip MountEquip;
}

public class UEMountSealMan
{
    /// <summary>
    /// The values are compared directly against MountEquip.Quality in CheckByColor.
    /// </summary>
    public enum SelectColor
    {
        Blue = 3,
        Purple = 4,
        Orange = 5,
    }

    public bool isBlueCheck = false;
    public bool isPurpleCheck = false;
    public bool isOrangeCheck = false;

    /// <summary>
    /// Items at this level or higher are split into one row per unit, so they can be checked one at
    /// a time.
    /// </summary>
    public const int MOUNT_EQUIP_STACK_LEVEL = 6;

    public List<MOUNTEQUIP_SELECT_INFO> mMountEquipInPackList = new List<MOUNTEQUIP_SELECT_INFO>();

    // effect
    public bool NeedPlayEmpowerEffect = false;
    public UpgradeEffectInfo effectInfo = new UpgradeEffectInfo();
    /// <summary>
    /// Filled by AddUpgradeEffectInfo in arrival order, one entry per upgraded mount and slot.
    /// </summary>
    public Queue<UpgradeEffectInfo> effectInfoList = new Queue<UpgradeEffectInfo>();

    public struct UpgradeEffectInfo
    {
        public int mountId;
        public int slotIndex;
    }
    public void AddUpgradeEffectInfo(int MountID, int slotPos)
    {
        UpgradeEffectInfo tInfo = new UpgradeEffectInfo();
        tInfo.mountId = MountID;
        tInfo.slotIndex = slotPos;
        effectInfoList.Enqueue(tInfo);
    } 

    // 查找满槽位的坐骑
    public int GetFirstCanEquipMountId(MountDisPlayType type = MountDisPlayType.All)
    {
        UEHostMount mHostMount = UEGlobal.GetHostMount();
        if (mHostMount == null)
            return -1;

        UEMountMan mMountMan = UEGlobal.GetMountMan();
        if (mMountMan == null)
            return -1;

        UEHostMount.MountInfo tInfo = mHostMount.GetInfo();
        if (tInfo == null)
            return -1;

        // Walks the unlocked mounts from last to first, so the last-listed mount that matches the
        // filter and is full wins. When type is All no UI data is looked up. Otherwise a mount
        // with no UI data is skipped. Returns -1 when the host mount, the mount manager or its
        // info is missing, or when nothing matches.
        for (int i = tInfo.lstUnlockMount.Count - 1; i >= 0; i--)
        {
            UEHostMount.MountInfo.UnLockMount tMount = tInfo.lstUnlockMount[i];
            if (tMount == null)
                continue;

            bool suitDisPlayType = false;

            if(type == MountDisPlayType.All)
            {
                suitDisPlayType = true;
            }
            else
            {
                UIDataMount tUIDataMount = mMountMan.GetMountUIData(tMount.MountID);
                if(tUIDataMount != null && tUIDataMount.disPlayType == (int)type)
                {
                    suitDisPlayType = true;
                }
            }

            if (suitDisPlayType == false)
                continue;

            if (mHostMount.IsFullMount(tMount) == true)
            {
                return tMount.MountID;
            }
        }


        return -1;
    }

    // 查找应该自动镶嵌的坐骑
    private int GetFirstCanDo(MountDisPlayType type = MountDisPlayType.All)
    {
        UEMountMan mMountMan = UEGlobal.GetMountMan();
        if (mMountMan == null)
            return -1;

        int mountId = GetFirstCanEquipMountId(type);
        if (mountId > 0)
        {
            return -1;
        }

        return -1;
    }

    public void CheckByColor(SelectColor color, bool Check, int maxLimit)
    {
        // Only the first maxLimit rows of the sorted list are touched. For example, with 10 rows
        // and maxLimit 6, rows 0 to 5 are considered, which are the lowest-quality rows because of
        // the sort. A maxLimit of 0 or less changes nothing.
        int num = mMountEquipInPackList.Count < maxLimit ? mMountEquipInPackList.Count : maxLimit;

        for (int i = 0; i < num; ++i)
        {
            if (mMountEquipInPackList[i].MountEquip == null)
                continue;

            if (mMountEquipInPackList[i].MountEquip.Quality == (int)color)
            {
                // Assigns Check both ways, so unchecking a color clears only the rows of that
                // quality inside the limit.
                mMountEquipInPackList[i].isCheck = Check;
            }
        }
    }

    public void CheckPiece(int maxLimit)
    {
        int num = mMountEquipInPackList.Count < maxLimit ? mMountEquipInPackList.Count : maxLimit;

        for (int i = 0; i < num; ++i)
        {
            if (mMountEquipInPackList[i].MountEquip == null)
                continue;

            // Pieces are only ever set to checked here and never cleared.
            if (mMountEquipInPackList[i].MountEquip.is_piece)
            {
                mMountEquipInPackList[i].isCheck = true;
            }
        }
    }


    /// <summary>
    /// Discards all previous selections and rebuilds from the pack. Pieces below the stack level
    /// start checked, and higher-level rows always start unchecked. For example, a slot 4 holding 3
    /// units of a level-6 item yields three rows, each with Index 4 and stackNum 1.
    /// </summary>
    public void SetMountEquipInPackList()
    {
        mMountEquipInPackList.Clear();
        UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);

        for (int i = 0; i < pack.GetSize(); ++i)
        {
            UEIvtrItem item = pack.GetItem(i);
            if (null == item)
                continue;

            if (!(item is UEIvtrMountEquip))
                continue;

            UEIvtrMountEquip mountEquip = item as UEIvtrMountEquip;
            if (mountEquip == null)
                continue;

            if (mountEquip.level < MOUNT_EQUIP_STACK_LEVEL)
            {
                MOUNTEQUIP_SELECT_INFO tInfo = new MOUNTEQUIP_SELECT_INFO();
                tInfo.MountEquip = mountEquip;
                // The pack slot is narrowed to short. GetCmdSlot later skips rows whose Index is
                // negative.
                tInfo.Index = (short)i;
                tInfo.stackNum = pack.GetItemNumBySlot(i);
                tInfo.isCheck = mountEquip.is_piece;
                mMountEquipInPackList.Add(tInfo);
            }
            else
            {
                int num = pack.GetItemNumBySlot(i);

                for (int j = 0; j < num; ++j)
                {
                    MOUNTEQUIP_SELECT_INFO tInfo = new MOUNTEQUIP_SELECT_INFO();
                    tInfo.MountEquip = mountEquip;
                    tInfo.Index = (short)i;
                    tInfo.stackNum = 1;
                    tInfo.isCheck = false;
                    mMountEquipInPackList.Add(tInfo);
                }
            }
        }

        // Sorts ascending by quality, then level, then affix. The maxLimit cut in CheckByColor and
        // CheckPiece applies to this order.
        mMountEquipInPackList.Sort(SortPackList);
    }

    /// <summary>
    /// Returns 0 when the host mount or either item is missing. Otherwise it orders by Quality,
    /// then level, then affix, and rows equal on all three return 1.
    /// </summary>
    private int SortPackList(MOUNTEQUIP_SELECT_INFO i, MOUNTEQUIP_SELECT_INFO j)
    {
        UEHostMount mHostMount = UEGlobal.GetHostMount();
        if (mHostMount == null)
            return 0;

        if (null == i.MountEquip)
            return 0;

        if (null == j.MountEquip)
            return 0;

        // by Quality
        if (i.MountEquip.Quality < j.MountEquip.Quality)
            return -1;
        else if (i.MountEquip.Quality > j.MountEquip.Quality)
            return 1;

        // by level
        if (i.MountEquip.level < j.MountEquip.level)
            return -1;
        else if (i.MountEquip.level > j.MountEquip.level)
            return 1;

        // by affix
        if (i.MountEquip.affix < j.MountEquip.affix)
            return -1;
        else
            return 1;
    }

    /// <summary>
    /// Expands each checked row into stackNum copies of its slot index. For example, a row with
    /// Index 2 and stackNum 5 adds five 2s, and two level-6 rows from slot 7 add 7 twice.
    /// isAllCannotEquip stays true when nothing is checked. Once one checked item is found
    /// equippable, the per-item mount scan is skipped for the rest.
    /// </summary>
    public ushort[] GetCmdSlot(out bool isAllCannotEquip)
    {
        isAllCannotEquip = true;

        List<ushort> tList = new List<ushort>();
        for(int i = 0; i < mMountEquipInPackList.Count; i++)
        {
            MOUNTEQUIP_SELECT_INFO tInfo = mMountEquipInPackList[i];
            if (tInfo.MountEquip == null)
                continue;

            if (tInfo.isCheck == false)
                continue;

            if (tInfo.Index < 0)
                continue;

            if (isAllCannotEquip == true)
                isAllCannotEquip = isAllMountCannotEquipThisMountEquip((int)tInfo.MountEquip.Tid);
        
            for(int j = 0; j < tInfo.stackNum; ++j)
                tList.Add((ushort)tInfo.Index);
        }

        return tList.ToArray();
    }

    /// <summary>
    /// Returns false at the first unlocked mount that has an empty slot (id 0) for which
    /// CanEquipInMount accepts this item at that slot position j. Also returns true when the mount
    /// manager or host mount is missing.
    /// </summary>
    public bool isAllMountCannotEquipThisMountEquip(int mountEquipId)
    {
        UEMountMan mMountMan = UEGlobal.GetMountMan();
        UEHostMount mHostMount = UEGlobal.GetHostMount();
        if(mMountMan != null && mHostMount != null)
        {
            for(int i = 0; i <  mHostMount.GetUnlockMountLst().Count; i++)
            {
                UEHostMount.MountInfo.UnLockMount tLockMount = mHostMount.GetUnlockMountLst()[i];
                if (tLockMount == null)
                    continue;

                if (tLockMount.MountEquipId == null)
                    continue;

                int[] mountEquipIdList = mHostMount.GetUnlockMountLst()[i].MountEquipId;
                for(int j = 0; j < mountEquipIdList.Length; j++)
                {
                    // 空的坐骑格子
                    if (mountEquipIdList[j] == 0)
                    {
                        // 能装备
                        if (mMountMan.CanEquipInMount(tLockMount.MountID, mountEquipId, j) == true)
                        {
                            // 某一个坐骑能装备
                            return false;
                        }
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Adds need_exp[level - 1] times stackNum for each checked row that has an upgrade_id. Level-0
    /// items and tables shorter than the level are skipped. For example, level 3 with need_exp {10,
    /// 25, 45} and stackNum 2 adds 45 × 2 = 90.
    /// </summary>
    public int GetEmpowerNum()
    {
        int empowerNum = 0;

        for(int i = 0; i < mMountEquipInPackList.Count; i++)
        {
            UEIvtrMountEquip mountEquip = mMountEquipInPackList[i].MountEquip;
            if(mountEquip != null && mountEquip.upgrade_id > 0 && mMountEquipInPackList[i].isCheck == true)
            {
                MOUNT_EQUIP_UPGRADE_CONFIG tUpConfig = UEDataUtil.GetMountEquipUpgradeTable((uint)mountEquip.upgrade_id);
                if (tUpConfig == null)
                    continue;

                if (tUpConfig.need_exp == null)
                    continue;

                if (tUpConfig.need_exp.Length < mountEquip.level)
                    continue;

                if (mountEquip.level > 0)
                {
                    empowerNum += tUpConfig.need_exp[mountEquip.level - 1] * mMountEquipInPackList[i].stackNum;
                }
            }
        }

        return empowerNum;
    }


    /// <summary>
    /// Builds template items from ids to read the data. True only when next_level_tid is positive,
    /// the next-level item can be created and level is below max_level. Every other path shows the
    /// level-max notice when asked.
    /// </summary>
    public bool CanUpgradeByMountEquipLevel(uint mountEquipId, bool ShowNotify = false)
    {
        // 是否已经达到饰品最大等级
        UEIvtrMountEquip tCurEquip = UEIvtrItem.CreateItem(mountEquipId, 0, 1) as UEIvtrMountEquip;
        if (tCurEquip != null)
        {
            UEIvtrMountEquip tNextEquip = UEIvtrItem.CreateItem((uint)tCurEquip.next_level_tid, 0, 1) as UEIvtrMountEquip;
            if(tNextEquip != null && tCurEquip.next_level_tid > 0 && tCurEquip.level < tCurEquip.max_level)
            {
                return true;
            }
        }

        if(ShowNotify == true)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_SEAL_CAN_NOT_UPGRADE_LEVEL_MAX"), DlgTipMan.MessageType.ERROR);
        }

        return false;
    }

    /// <summary>
    /// True when the player level reaches the next level's limit_level. The notice carries that
    /// required level. If either template item can't be created, it returns false without a notice.
    /// </summary>
    public bool CanUpgradeByPlayerLevel(uint mountEquipId, bool ShowNotify = false)
    {
        UEIvtrMountEquip tCurEquip = UEIvtrItem.CreateItem(mountEquipId, 0, 1) as UEIvtrMountEquip;
        if (tCurEquip != null)
        {
            UEIvtrMountEquip tNextEquip = UEIvtrItem.CreateItem((uint)tCurEquip.next_level_tid, 0, 1) as UEIvtrMountEquip;
            if (tNextEquip != null)
            {
                // 人物等级达到
                if (tNextEquip.limit_level <= UEGlobal.GetHostPlayerLevel())
                {
                    return true;
                }
                else
                {
                    if(ShowNotify == true)
                    {
                        UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("MOUNT_SEAL_CAN_NOT_UPGRADE_PLAYERLEVEL"), tNextEquip.limit_level), DlgTipMan.MessageType.ERROR);
                    }

                    return false;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Runs the level check first, and because of &amp;&amp; the player-level check and its notice
    /// only run if that passes. The cost is the gap between consecutive need_exp entries. For
    /// example, {10, 25, 45} at level 2 gives 45 − 25 = 20, which must be positive and no more than
    /// MountequipPower. On a failed cost check nextLevelNeedPower keeps the computed gap.
    /// </summary>
    public bool CanUpgradeMountEquip(uint mountEquipId,out int nextLevelNeedPower, bool ShowNotify = false)
    {
        nextLevelNeedPower = 0;

        if(CanUpgradeByMountEquipLevel(mountEquipId,ShowNotify) && CanUpgradeByPlayerLevel(mountEquipId, ShowNotify))
        {
            // These early returns post no notice.
            UEHostMount mHostMount = UEGlobal.GetHostMount();
            if (mHostMount == null)
                return false;

            UEIvtrMountEquip tCurEquip = UEIvtrItem.CreateItem(mountEquipId, 0, 1) as UEIvtrMountEquip;
            if (tCurEquip == null)
                return false;

            if (tCurEquip.next_level_tid <= 0)
                return false;

            UEIvtrMountEquip tNextEquip = UEIvtrItem.CreateItem((uint)tCurEquip.next_level_tid, 0, 1) as UEIvtrMountEquip;
            if (tNextEquip == null)
                return false;

            if (tCurEquip.upgrade_id <= 0)
                return false;

            if (tCurEquip.next_level_tid <= 0)
                return false;

            // 人战力是否足够
            MOUNT_EQUIP_UPGRADE_CONFIG tUpgradeConfig = UEDataUtil.GetMountEquipUpgradeTable((uint)tCurEquip.upgrade_id);
            if (tUpgradeConfig != null && tUpgradeConfig.need_exp != null && tUpgradeConfig.need_exp.Length > tCurEquip.level && tCurEquip.level > 0)
            {
                // need more Power
                nextLevelNeedPower = tUpgradeConfig.need_exp[tCurEquip.level] - tUpgradeConfig.need_exp[tCurEquip.level - 1];
                if (nextLevelNeedPower > 0 && nextLevelNeedPower <= mHostMount.MountequipPower)
                {
                    return true;
                }
                else
                {
                    if(ShowNotify)
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_SEAL_CAN_NOT_UPGRADE_POWER"), DlgTipMan.MessageType.ERROR);
                    }

                    return false;
                }
            }
        }

        // Reached when an earlier check failed or the upgrade table did not qualify. This generic
        // notice follows any specific notice already shown.
        if (ShowNotify)
        {
            // MOUNT_SEAL_CAN_NOT_UPGRADE
            UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_SEAL_CAN_NOT_UPGRADE"), DlgTipMan.MessageType.ERROR);
        }

        return false;
    }
}
