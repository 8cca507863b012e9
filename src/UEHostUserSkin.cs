/*
 * Tracks the host's unlocked skins and fashions, with remaining seconds for timed ones. It merges
 * server lists through SetSkinData and single unlock messages through OnMsgUnlockSkin, and Tick
 * counts the timers down. The skin catalog is filtered by profession mask and level and then
 * cached. It also works out which skins can be unlocked now: equipment-type skins need every
 * configured equipment id worn, and other types need enough unlock items in the normal pack.
 * CheckUnlockSkin queues a quick action for each such id, while CanUnlockSkin only reports whether
 * any exist.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public class UEHostUserSkin
{


    public enum SKINTYPE
    {
        SKIN = 0,
        FASHION,//时装
        ALL
    }

    //皮肤文件类型
    public enum UNLOCK_TIME_LIMIT
    {
        SEVEN = 0,   //7天
        THIRTY = 1,   //30天
        FOREVER = 2,    //永久
    }


    public enum UNLOCK_TYPE
    {
        EQUIP_UNLOCK = 1,  //装备
        ITEM_UNLOCK = 2,  //永久道具
        ITEM_BINDCASH_UNLOCK = 3,//限时道具_绑定钻石
        ITEM_CASH_UNLOCK = 4,  //限时道具_钻石
    }

    /// <summary>
    /// Holds permanent and timed ids; timed ones also have a countdown entry in UnlockedFashon.
    /// </summary>
    public List<uint> UnlockedSkinId = new List<uint>();

    /// <summary>
    /// Remaining seconds per timed id, counted down by Tick.
    /// </summary>
    public Dictionary<uint, long> UnlockedFashon = new Dictionary<uint, long>();
    /// <summary>
    /// Tick accumulator; each 1000 units counts one second and the remainder carries over.
    /// </summary>
    private uint thetime = 0;

    //缓存大厅的时装数据
    private List<UIDataSkin> mHostSkins;

    //缓存每套时装所对应的装备TID列表.
    private Dictionary<uint, uint[]> mValidEquipIDCache = new Dictionary<uint, uint[]>();


    //设置皮肤
    public void SetSkinData(UEGSS2CPlayerSkinData cmd)
    {
        // Entries are appended and nothing is cleared first; ids already held are not added again
        // and the remaining time of a held timed id is overwritten.
        for (int i = 0; i < cmd.count; i++)
        {
            long endTimeLimitSecond = cmd.skinInfo[i].end_time;
            uint unlockSkinID = cmd.skinInfo[i].unlock_skin_id;
            // An end_time of -1 marks a permanent unlock.
            if (endTimeLimitSecond == -1)
            {
                //-1代表时间永久有效
                if (UnlockedSkinId.Contains(unlockSkinID) == false)
                {
                    UnlockedSkinId.Add(unlockSkinID);
                }
            }
            else
            {
                int timeSub = UEGlobal.GetGame().GetServGMTTime();
                // Example: end_time 10000 and server time 9400 store 600 seconds; an end_time at
                // or before the current time removes the id from both collections.
                if (endTimeLimitSecond - timeSub > 0)
                {
                    //时间限定
                    if (UnlockedSkinId.Contains(unlockSkinID) == false)
                    {
                        UnlockedSkinId.Add(unlockSkinID);
                    }
                    UnlockedFashon[unlockSkinID] = endTimeLimitSecond - timeSub;
                }
                else
                {
                    //已经过期，不重新添加到list里
                    UnlockedFashon.Remove(unlockSkinID);
                    UnlockedSkinId.Remove(unlockSkinID);
                }
            }
        }
    }

    //解锁成功后
    public void OnMsgUnlockSkin(uint skinId, long time)
    {
        if (UnlockedSkinId.Contains(skinId) == false)
        {
           UnlockedSkinId.Add(skinId);

           // Equipment-type skins (unlock_type 1) notify only when first added; other types notify
           // only when a permanent unlock arrives below.
           if (GetConfig(skinId).unlock_type == 1)
           {
               UEGlobal.ShowNotify(UEGlobal.GetString("SKIN_FASHION_GET"), DlgTipMan.MessageType.SPECIAL, false);
           }
        }
          

        // A time of -1 makes the unlock permanent by dropping any countdown entry.
        if ( time == -1)
        {
            UnlockedFashon.Remove(skinId);

            if (GetConfig(skinId).unlock_type != 1)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("SKIN_FASHION_GET"), DlgTipMan.MessageType.SPECIAL, false);
            }
        }
        else
        {
            int timeSub = UEGlobal.GetGame().GetServGMTTime();
            if (time - timeSub > 0)
            {
                long t;
                if (UnlockedFashon.TryGetValue(skinId, out t) == false)
                {
                    UnlockedFashon.Add(skinId, time - timeSub);
                }
                else
                {
                    UnlockedFashon[skinId] = time - timeSub;
                }
            }
            else
            {
                UnlockedFashon.Remove(skinId);
                UnlockedSkinId.Remove(skinId);
            }
        }
    }



    /// <summary>
    /// True only for an unlocked id that has no countdown entry.
    /// </summary>
    public bool IsSkinUnlockFover(uint skinId)
    {
        if (UnlockedSkinId.Contains(skinId))
        {
            long leftTime;
            if (UnlockedFashon.TryGetValue(skinId, out leftTime))
            {
                return false;
            }
            return true;
        }
        return false;
    }

    public bool IsSkinUnlock(uint skinId)
    {
        return UnlockedSkinId.Contains(skinId);
    }

    public List<UIDataSkin> GetHostSkins()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        // Returns null and caches nothing until the host has a profession and a level, so a later
        // call can still build the list.
        if (host == null || host.Profession == 0 || host.Level == 0)
        {
            return null;
        }

        if (mHostSkins == null)
        {
            mHostSkins = new List<UIDataSkin>();
            List<UIDataSkin> lst = UIDataUtil.GetLstSkin();

            for (int i = 0; i < lst.Count; i++)
            {
                UIDataSkin skin = lst[i];

                DATA_TYPE dt;
                SKIN_CONFIG skinConfig = UEGlobal.GetDataMan().GetData(skin.tid, ID_SPACE.ID_SPACE_CONFIG, out dt) as SKIN_CONFIG;

                //预防错误日志
                if (skinConfig != null && skin != null && (skinConfig.prof_mask & (1 << host.Profession)) != 0 && skin.level <= host.Level)
                {
                    mHostSkins.Add(skin);
                }
            }

        }

        return mHostSkins;
    }


    public SKIN_CONFIG GetConfig(uint skinID)
    {
        DATA_TYPE dt;
        SKIN_CONFIG config = UEGlobal.GetDataMan().GetData(skinID, ID_SPACE.ID_SPACE_CONFIG, out dt) as SKIN_CONFIG;

        return config;
    }


    //拿到每套皮肤关联的装备ID列表.
    public uint[] GetValidEquipIDs(uint skinID)
    {
        uint[] idArray = null;
        if ( mValidEquipIDCache.TryGetValue(skinID, out idArray) == false )
        {
            SKIN_CONFIG cfg = GetConfig(skinID);
            if (cfg == null)
            {
                return null;
            }

            List<uint> lstID = new List<uint>();
            for (int i = 0; i < cfg.unlock_equip_ids.Length; ++i)
            {
                // Zero ids are dropped; for example, {101, 0, 205} becomes {101, 205}. A null
                // config returns null without caching anything.
                if (cfg.unlock_equip_ids[i] != 0)
                {
                    lstID.Add(cfg.unlock_equip_ids[i]);
                }
            }

            idArray = lstID.ToArray();
            mValidEquipIDCache.Add(skinID, idArray);
        }

        return idArray;
    }
   
    //是否装备中有需要解锁的时装对应装备
    public bool IsWearEquip(uint tid)
    {
        if (UEGlobal.GetHostEquipment() != null)
        {
            // A FindItem result above 0 counts as wearing the item.
            return UEGlobal.GetHostEquipment().FindItem(tid) > 0;
        }

        return false;
    }

    
    public bool FindCanWearItem(uint tid)
    {
       
        UEInventory pkg = UEGlobal.GetHostEquipPack();
        if (pkg != null)
        {
            List<uint> slots = pkg.GetAllItemSlotsByTid(tid);
            if (slots != null)
            {
                for (int i = 0; i < slots.Count; ++i)
                {
                    // Checks every slot that holds this tid and returns true on the first copy the
                    // host can use.
                    UEIvtrEquip e = pkg.GetItem((int)slots[i]) as UEIvtrEquip;
                    if (e != null)
                    {
                        UEIvtrEquip.EQUIP_STATE type = UEGlobal.GetHostPlayer().CanUseEquipment(e);
                        if (type == UEIvtrEquip.EQUIP_STATE.CanUse)
                        {
                            return true;
                        }

                    }
                }
            }
        }

        return false;
    }


    //是否获得需要解锁的时装对应装备
    public bool IsGetEquip(uint tid)
    {
        if (UEGlobal.GetHostPackSet() != null)
        {
            return UEGlobal.GetHostPackSet().FindItem(tid);
        }

        return true;
    }

    //已经收集到的时装对应装备和需要收集到该时装的Equip ID 数量
    public int GetCurUnlockCount(uint[] requireEquipIDs)
    {
        int count = 0;
        // Counts only worn equipment, not equipment that is merely carried.
        for (int i = 0; i < requireEquipIDs.Length; i++)
        {
            if (IsWearEquip(requireEquipIDs[i]))
            {
                count++;
            }
        }
        return count;
    }


    //是否拥有某个时装对应的所有物品(装备/普通物品)
    public bool DoHaveAllItems(uint skinID, SKINTYPE skinType = SKINTYPE.ALL)
    {
        SKIN_CONFIG skinConfig = GetConfig(skinID);
        // Equipment-type skins match the SKIN or ALL filter and need every valid equipment id
        // worn; an empty id list gives false.
        if (skinConfig.unlock_type == (int)UNLOCK_TYPE.EQUIP_UNLOCK && (skinType == SKINTYPE.SKIN || skinType == SKINTYPE.ALL))
        {
            uint[] requireEquipTIDs = GetValidEquipIDs(skinID);
            if (requireEquipTIDs != null && requireEquipTIDs.Length > 0)
            {
                return (GetCurUnlockCount(requireEquipTIDs) == requireEquipTIDs.Length);
            }
        }
        else if (skinConfig.unlock_type != 1 && (skinType == SKINTYPE.FASHION || skinType == SKINTYPE.ALL))
        {
            UEInventory hostPacket = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
            int allCount = hostPacket.GetItemTotalNum(skinConfig.unlock_item_id);
            return allCount >= skinConfig.unlock_item_num_forever;
        }

        return false;
    }

    //获取可以解锁的时装数据
    public List<uint> GetCanUnlockSkins(SKINTYPE skinType = SKINTYPE.ALL)
    {
        List<uint> returnValue = new List<uint>();
        List<UIDataSkin> skins = GetHostSkins();

        if (skins != null)
        {
            for (int i = 0; i < skins.Count; i++)
            {
                // Permanently unlocked skins are excluded, but timed ones can be listed again.
                if (skins[i] != null && !IsSkinUnlockFover(skins[i].tid) && DoHaveAllItems(skins[i].tid, skinType))
                {
                    returnValue.Add(skins[i].tid);
                }
            }
        }

        return returnValue;
    }

    //检查主动功能添加
    public bool CheckUnlockSkin(SKINTYPE skinType = SKINTYPE.ALL)
    {
        List<uint> canUnlockIDs = GetCanUnlockSkins(skinType);
        if (canUnlockIDs == null || canUnlockIDs.Count <= 0)
        {
            return false;
        }

        if (UEGlobal.GetQuickActionMan() == null)
        {
            return false;
        }

        for (int i = 0; i < canUnlockIDs.Count; i++)
        {
            // Queues one UNLOCK_SKIN action per unlockable id.
            UEGlobal.GetQuickActionMan().AddNewAction(UEQuickActionMan.ActionType.UNLOCK_SKIN, canUnlockIDs[i]);
        }
        return canUnlockIDs.Count > 0;
    }

    //是否可以解锁时装数据
    public bool CanUnlockSkin(SKINTYPE skinType = SKINTYPE.ALL)
    {
        List<uint> canUnlockIDs = GetCanUnlockSkins(skinType);
        if (canUnlockIDs == null || canUnlockIDs.Count <= 0)
        {
            return false;
        }

        return true;
    }

    public void Tick(uint time)
    {
        thetime += time;
        if (thetime >= 1000)
        {
            thetime -= 1000;
            for (int i = 0; i < UnlockedSkinId.Count; i++)
            {
                long leftTime;
                if (UnlockedFashon.TryGetValue(UnlockedSkinId[i], out leftTime))
                {
                    if (leftTime > 0)
                    {
                        leftTime--;
                        if (leftTime < 0)
                        {
                            leftTime = 0;
                        }
                        UnlockedFashon[UnlockedSkinId[i]] = leftTime;
                    }
                    else
                    {
                        UnlockedFashon.Remove(UnlockedSkinId[i]);
                        UnlockedSkinId.Remove(UnlockedSkinId[i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Searches only the cache, so it returns null until GetHostSkins has built the list.
    /// </summary>
    public UIDataSkin GetSkinData(uint skinId)
    {
        if (mHostSkins != null)
        {
            for (int i = 0; i < mHostSkins.Count; i++)
            {
                if (mHostSkins[i].tid == skinId)
                {
                    return mHostSkins[i];
                }
            }
        }
        return null;
    }

}
