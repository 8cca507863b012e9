using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's mounts: the ones it unlocked (stage, stars of each attribute, bless, equipment and
/// the cultivation of each equipment slot), the time-limited activations, the active mount and
/// the mount equipment power. The server's mount commands fill it; the checks the mount dialogs
/// make before a request read it with the mount configs.
/// </summary>
public class UEHostMount
{
    /// <summary>
    /// Time-limited activation of a mount (a time stamp of 0 is a lasting one).
    /// </summary>
    public class TimeInfo
    {
        public uint id;
        public uint timeStamp;
    }

    private MountInfo mInfo = new MountInfo();
    private List<TimeInfo> mLstTimeInfo = new List<TimeInfo>();
    // players riding on the host's multi-seat mount, by id, with their seat
    private Dictionary<long, int> mMultiMountMembers = new Dictionary<long, int>();

    public UEHostMount.MountInfo.UnLockMount GetUnlockMountInfo(uint mountId)
    {
        return GetUnlockMountInfo((int)mountId);
    }

    public int GetMountActiveStage(uint mountId)
    {
        return GetMountActiveStage((int)mountId);
    }

    public int GetMountMaxStage(uint mountId)
    {
        return GetMountMaxStage((int)mountId);
    }

    public uint ActiveMount;

    /// <summary>
    /// 0 cannot be activated (a time-limited activation runs), otherwise it can.
    /// </summary>
    public bool BeAcitveTimeLimit(int mountId)
    {
        for (int i = 0; i < mLstTimeInfo.Count; i++)
        {
            if (mLstTimeInfo[i].id == mountId && mLstTimeInfo[i].timeStamp > 0)
            {
                return false;
            }
        }
        return true;
    }

    public bool BeInTimeLimitActiveList(int mountId)
    {
        for (int i = 0; i < mLstTimeInfo.Count; i++)
        {
            if (mLstTimeInfo[i].id == mountId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A mount of the tables that the host unlocked can be called (ridden).
    /// </summary>
    public bool CanCurMountBeCalled(int mountId)
    {
        return UEDataUtil.GetMountConfig((uint)mountId) != null && GetUnlockMountInfo(mountId) != null;
    }

    /// <summary>
    /// A locked mount not yet time-activated whose activation task the host finished often enough.
    /// </summary>
    public bool CanMountBeTimeActive(int mountId)
    {
        if (GetUnlockMountInfo(mountId) != null || BeInTimeLimitActiveList(mountId))
        {
            return false;
        }
        MOUNT_CONFIG cfg = UEDataUtil.GetMountConfig((uint)mountId);
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        if (cfg == null || hostTask == null || cfg.time_limit_active_task_tid == 0)
        {
            return false;
        }
        return hostTask.GetTaskCompleteCount(cfg.time_limit_active_task_tid) >= cfg.time_limit_active_task_cnt;
    }

    /// <summary>
    /// An unlocked mount that is not full and whose next step the host can pay: a star (money and
    /// stones) or, with its stars full, the break to the next stage (level, money and stones).
    /// </summary>
    public bool CanMountBeUpgraded(int mountId)
    {
        MountInfo.UnLockMount mount = GetUnlockMountInfo(mountId);
        if (mount == null || IsFullMount(mount))
        {
            return false;
        }
        MOUNT_STAGE_CONFIG cfg = GetMountStageConfigByLevel(mountId, mount.MountLevel);
        UEHostTreasure treasure = UEGlobal.GetHostTreasure();
        UEHostPackSet pack = UEGlobal.GetHostPackSet();
        if (cfg == null || treasure == null || pack == null)
        {
            return false;
        }
        if (IsMountStarFull(mount))
        {
            return UEGlobal.GetHostPlayerLevel() >= cfg.break_next_req_level
                && treasure.CheckMoney(cfg.break_next_need_money, false)
                && pack.GetItemNum(cfg.break_next_need_item_id, true) >= cfg.break_next_need_item_num;
        }
        return CheckMountUpStarCondition(mountId, mount.MountLevel) == MountCheckResult.MCR_OK
            && treasure.CheckMoney(cfg.up_star_need_money, false)
            && pack.GetItemNum((uint)cfg.up_star_need_item_id, true) >= cfg.up_star_need_item_num;
    }

    public bool CanMountUnlock(int mountId)
    {
        UEMountMan mountMan = UEGlobal.GetMountMan();
        int cells;
        return mountMan != null && mountMan.CanUnlock(mountId, out cells);
    }

    /// <summary>
    /// Stars of a stage are raised only once the host reached the level its stage config asks.
    /// </summary>
    public UEHostMount.MountCheckResult CheckMountUpStarCondition(int mountId, int mountLevel)
    {
        MOUNT_STAGE_CONFIG cfg = GetMountStageConfigByLevel(mountId, mountLevel);
        if (cfg != null && UEGlobal.GetHostPlayerLevel() < cfg.break_next_req_level)
        {
            return MountCheckResult.MCR_HOST_LEVEL_LOWER;
        }
        return MountCheckResult.MCR_OK;
    }

    /// <summary>
    /// The bonus percent of each equipment slot of a mount (its cultivation); empty when locked.
    /// </summary>
    public System.Collections.Generic.List<int> GetActiveMountSlotAddonPercent(int mountId)
    {
        List<int> result = new List<int>();
        MountInfo.UnLockMount mount = GetUnlockMountInfo(mountId);
        if (mount != null && mount.cultivate_num != null)
        {
            result.AddRange(mount.cultivate_num);
        }
        return result;
    }

    public uint GetActiveTimeStamp(uint mountId)
    {
        for (int i = 0; i < mLstTimeInfo.Count; i++)
        {
            if (mLstTimeInfo[i].id == mountId)
            {
                return mLstTimeInfo[i].timeStamp;
            }
        }
        return 0;
    }

    /// <summary>
    /// The ids of every mount of the mount table, in its order.
    /// </summary>
    public List<int> GetAllMountIDs()
    {
        List<int> ids = new List<int>();
        List<UIDataMount> mounts = UIDataUtil.GetLstMount();
        for (int i = 0; mounts != null && i < mounts.Count; i++)
        {
            if (mounts[i] != null && !ids.Contains((int)mounts[i].tid))
            {
                ids.Add((int)mounts[i].tid);
            }
        }
        return ids;
    }

    /// <summary>
    /// The fight power the stages of a mount add (its break attributes).
    /// </summary>
    public int GetBattleNum(int mountId)
    {
        UEMountMan mountMan = UEGlobal.GetMountMan();
        return mountMan != null ? mountMan.GetBreakAttributesFightPower(mountId) : 0;
    }

    public int GetCanMountNum()
    {
        return mInfo.lstUnlockMount.Count;
    }

    public string GetCellName(int mountId)
    {
        List<UIDataMount> mounts = UIDataUtil.GetLstMount();
        for (int i = 0; mounts != null && i < mounts.Count; i++)
        {
            if (mounts[i] != null && mounts[i].tid == mountId)
            {
                return mounts[i].name;
            }
        }
        return string.Empty;
    }

    public UEHostMount.MountInfo.UnLockMount GetCurMountInfo()
    {
        return GetUnlockMountInfo((int)ActiveMount);
    }

    public UEHostMount.MountInfo GetInfo()
    {
        return mInfo;
    }

    /// <summary>
    /// The stage from which the mount's effect is active (its config); 0 without a config.
    /// </summary>
    public int GetMountActiveStage(int mountId)
    {
        MOUNT_CONFIG cfg = UEDataUtil.GetMountConfig((uint)mountId);
        return cfg != null ? (int)cfg.activate_effect_stage : 0;
    }

    public int GetMountEquipIdBySlotPos(int mountId, int slotPos)
    {
        MountInfo.UnLockMount mount = GetUnlockMountInfo(mountId);
        if (mount == null || mount.MountEquipId == null || slotPos < 0 || slotPos >= mount.MountEquipId.Length)
        {
            return 0;
        }
        return mount.MountEquipId[slotPos];
    }

    /// <summary>
    /// The quality of each equipment slot of a mount. For a mount the host has not unlocked:
    /// null, or with fromConfig its config's slots at quality 0.
    /// </summary>
    public System.Collections.Generic.List<uint> GetMountEquipSlotQuilty(int mountId, bool fromConfig = false)
    {
        MountInfo.UnLockMount mount = GetUnlockMountInfo(mountId);
        if (mount != null)
        {
            List<uint> result = new List<uint>();
            for (int i = 0; mount.quality != null && i < mount.quality.Length; i++)
            {
                result.Add((uint)Math.Max(0, mount.quality[i]));
            }
            return result;
        }
        MOUNT_CONFIG cfg = fromConfig ? UEDataUtil.GetMountConfig((uint)mountId) : null;
        if (cfg == null || cfg.mount_slot == null)
        {
            return null;
        }
        return new List<uint>(new uint[cfg.mount_slot.Length]);
    }

    /// <summary>
    /// The number of stages of a mount (its stage configs); 0 without a config.
    /// </summary>
    public int GetMountMaxStage(int mountId)
    {
        MOUNT_CONFIG cfg = UEDataUtil.GetMountConfig((uint)mountId);
        return cfg != null && cfg.stage_config_ids != null ? cfg.stage_config_ids.Length : 0;
    }

    /// <summary>
    /// The stage config of a mount at a stage (1 the first); null out of range.
    /// </summary>
    public MOUNT_STAGE_CONFIG GetMountStageConfigByLevel(int mountId, long level)
    {
        MOUNT_CONFIG cfg = UEDataUtil.GetMountConfig((uint)mountId);
        if (cfg == null || cfg.stage_config_ids == null || level < 1 || level > cfg.stage_config_ids.Length)
        {
            return null;
        }
        return UEDataUtil.GetMountStageConfig(cfg.stage_config_ids[level - 1]);
    }

    /// <summary>
    /// The first stage at which an attribute of a mount opens; 0 when none opens it.
    /// </summary>
    public int GetOpenLevel(int mountId, int attrIndex)
    {
        int max = GetMountMaxStage(mountId);
        for (int stage = 1; stage <= max; stage++)
        {
            MOUNT_STAGE_CONFIG cfg = GetMountStageConfigByLevel(mountId, stage);
            if (cfg != null && cfg.attrs != null && attrIndex >= 0 && attrIndex < cfg.attrs.Length && cfg.attrs[attrIndex].is_open_attr > 0)
            {
                return stage;
            }
        }
        return 0;
    }

    public int GetTimeActiveNum()
    {
        int num = 0;
        for (int i = 0; i < mLstTimeInfo.Count; i++)
        {
            if (mLstTimeInfo[i].timeStamp > 0)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// The attributes a mount's current stage has not opened that a later stage opens, with that
    /// stage.
    /// </summary>
    public System.Collections.Generic.List<Mount_UnActiveInfo> GetUnActiveList(int mountId)
    {
        MountInfo.UnLockMount mount = GetUnlockMountInfo(mountId);
        MOUNT_STAGE_CONFIG cur = mount != null ? GetMountStageConfigByLevel(mountId, mount.MountLevel) : null;
        if (cur == null || cur.attrs == null)
        {
            return null;
        }
        List<Mount_UnActiveInfo> result = new List<Mount_UnActiveInfo>();
        for (int i = 0; i < cur.attrs.Length; i++)
        {
            int open = GetOpenLevel(mountId, i);
            if (cur.attrs[i].is_open_attr <= 0 && open > mount.MountLevel)
            {
                Mount_UnActiveInfo info = new Mount_UnActiveInfo();
                info.index = i;
                info.activeStage = open;
                result.Add(info);
            }
        }
        return result;
    }

    public UEHostMount.MountInfo.UnLockMount GetUnlockMountInfo(int mountId)
    {
        for (int i = 0; i < mInfo.lstUnlockMount.Count; i++)
        {
            if (mInfo.lstUnlockMount[i].MountID == mountId)
            {
                return mInfo.lstUnlockMount[i];
            }
        }
        return null;
    }

    public List<UEHostMount.MountInfo.UnLockMount> GetUnlockMountLst()
    {
        return mInfo.lstUnlockMount;
    }

    /// <summary>
    /// Equipment slots are open on the mount, one is empty and the normal pack holds a whole piece
    /// of mount equipment whose quality that slot takes.
    /// </summary>
    public bool HaveEmptySlotAndCanEquip(int mountId)
    {
        UEMountMan mountMan = UEGlobal.GetMountMan();
        MountInfo.UnLockMount mount = GetUnlockMountInfo(mountId);
        if (mountMan == null || mount == null || !mountMan.CanEquipInMountAboutSlot(mountId, false))
        {
            return false;
        }
        List<uint> quality = GetMountEquipSlotQuilty(mountId);
        UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
        for (int slot = 0; quality != null && pack != null && slot < quality.Count; slot++)
        {
            if (GetMountEquipIdBySlotPos(mountId, slot) != 0)
            {
                continue;
            }
            for (int i = 0; i < pack.GetSize(); i++)
            {
                UEIvtrMountEquip equip = pack.GetItem(i, false) as UEIvtrMountEquip;
                if (equip != null && !equip.is_piece && equip.slot_max_quality <= quality[slot])
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool HaveMountEquipCanUpgrade(int mountId)
    {
        UEMountSealMan sealMan = UEGlobal.GetMountSealMan();
        MountInfo.UnLockMount mount = GetUnlockMountInfo(mountId);
        if (sealMan == null || mount == null || mount.MountEquipId == null)
        {
            return false;
        }
        for (int i = 0; i < mount.MountEquipId.Length; i++)
        {
            int needPower;
            if (mount.MountEquipId[i] > 0 && sealMan.CanUpgradeMountEquip((uint)mount.MountEquipId[i], out needPower, false))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// At its last stage with every star full.
    /// </summary>
    public bool IsFullMount(UEHostMount.MountInfo.UnLockMount mount)
    {
        return mount != null && mount.MountLevel >= GetMountMaxStage(mount.MountID) && IsMountStarFull(mount);
    }

    /// <summary>
    /// Every attribute its current stage opens has MOUNT_STAR_MAX stars; false without the config.
    /// </summary>
    public bool IsMountStarFull(UEHostMount.MountInfo.UnLockMount mount)
    {
        MOUNT_STAGE_CONFIG cfg = mount != null ? GetMountStageConfigByLevel(mount.MountID, mount.MountLevel) : null;
        if (cfg == null || cfg.attrs == null)
        {
            return false;
        }
        for (int i = 0; i < cfg.attrs.Length; i++)
        {
            if (cfg.attrs[i].is_open_attr <= 0)
            {
                continue;
            }
            int star = mount.MountStarLevels != null && i < mount.MountStarLevels.Length ? mount.MountStarLevels[i] : 0;
            if (star < UEConfig.MOUNT_STAR_MAX)
            {
                return false;
            }
        }
        return true;
    }

    public int MountequipPower;

    // puts a mount's state from the server into the list (replacing the one of the same id)
    private UnLockMountResult SetMount(UEGSS2CMountInfo.MountData data)
    {
        UnLockMountResult result = new UnLockMountResult();
        MountInfo.UnLockMount mount = GetUnlockMountInfo(data.tid);
        if (mount == null)
        {
            mount = new MountInfo.UnLockMount();
            mount.MountID = data.tid;
            mInfo.lstUnlockMount.Add(mount);
            result.added = true;
        }
        result.oldLevel = mount.MountLevel;
        mount.MountLevel = data.level;
        mount.Bless = data.bless;
        mount.MountStarLevels = (int[])data.stars.Clone();
        mount.MountEquipId = (int[])data.equips.Clone();
        mount.cultivate_num = (int[])data.cultivate_num.Clone();
        mount.quality = (int[])data.quality.Clone();
        result.mount = mount;
        return result;
    }

    private class UnLockMountResult
    {
        public MountInfo.UnLockMount mount;
        public bool added;
        public int oldLevel;
    }

    // the mount dialog shows the mount again after a change, the shown seal page the slot given
    private static void RefreshDialog(int mountId, bool listChanged, int slot = -1)
    {
        UEMountMan mountMan = UEGlobal.GetMountMan();
        if (mountMan != null && mountMan.mMount != null)
        {
            mountMan.DataRefresh();
        }
        DlgMount dlg = UEGlobal.GetUIMan().GetDialog<DlgMount>();
        if (dlg != null && dlg.IsShow())
        {
            if (listChanged)
            {
                dlg.UpdateLeftScroll();
            }
            dlg.UpdateView();
        }
        DlgMountSeal seal = UEGlobal.GetUIMan().GetDialog<DlgMountSeal>();
        if (slot >= 0 && seal != null && seal.IsShow())
        {
            seal.OnRefreshSelectedMountEquip(mountId, slot);
        }
    }

    public void OnMsgMountBreak(UEGSS2CMountBreak cmd)
    {
        SetMount(cmd.mount);
        DlgMount dlg = UEGlobal.GetUIMan().GetDialog<DlgMount>();
        if (dlg != null && dlg.IsShow())
        {
            dlg.FireBreakEffect();
            dlg.StopLoopEffect();
        }
        RefreshDialog(cmd.mount.tid, false);
    }

    public void OnMsgMountEquip(UEGSS2CMountEquipResult cmd)
    {
        SetSlotEquip(cmd.mount_id, cmd.slot, cmd.equip_id);
        RefreshDialog(cmd.mount_id, false, cmd.slot);
    }

    // puts an equipment id in a slot of an unlocked mount (the array grows to the slot)
    private void SetSlotEquip(int mountId, int slot, int equipId)
    {
        MountInfo.UnLockMount mount = GetUnlockMountInfo(mountId);
        if (mount == null || slot < 0)
        {
            return;
        }
        if (mount.MountEquipId == null || mount.MountEquipId.Length <= slot)
        {
            int[] equips = new int[slot + 1];
            if (mount.MountEquipId != null)
            {
                Array.Copy(mount.MountEquipId, equips, mount.MountEquipId.Length);
            }
            mount.MountEquipId = equips;
        }
        mount.MountEquipId[slot] = equipId;
    }

    public void OnMsgMountEquipAllInfo(UEGSS2CMountEquipAllInfo cmd)
    {
        MountequipPower = cmd.power;
        for (int i = 0; i < cmd.mounts.Length; i++)
        {
            MountInfo.UnLockMount mount = GetUnlockMountInfo(cmd.mounts[i].mount_id);
            if (mount != null)
            {
                mount.MountEquipId = (int[])cmd.mounts[i].equips.Clone();
            }
        }
        RefreshDialog(0, false);
    }

    public void OnMsgMountEquipEmpower(UEGSS2CMountEquipEmpowerResult cmd)
    {
        MountequipPower = cmd.power;
        UEMountSealMan sealMan = UEGlobal.GetMountSealMan();
        if (sealMan != null)
        {
            sealMan.NeedPlayEmpowerEffect = true;
        }
        UEGlobal.GetUIMan().CloseDialog<DlgMountSealCompose>();
    }

    public void OnMsgMountEquipUpgrade(UEGSS2CMountEquipUpgradeResult cmd)
    {
        SetSlotEquip(cmd.mount_id, cmd.slot, cmd.equip_id);
        MountequipPower = cmd.power;
        UEMountSealMan sealMan = UEGlobal.GetMountSealMan();
        if (sealMan != null)
        {
            sealMan.AddUpgradeEffectInfo(cmd.mount_id, cmd.slot);
        }
        RefreshDialog(cmd.mount_id, false);
    }

    /// <summary>
    /// The mount list and the active mount, as the server holds them.
    /// </summary>
    public void OnMsgMountInfo(UEGSS2CMountInfo cmd)
    {
        mInfo.lstUnlockMount.Clear();
        for (int i = 0; i < cmd.mounts.Length; i++)
        {
            SetMount(cmd.mounts[i]);
        }
        RefreshDialog(0, true);
    }

    /// <summary>
    /// A slot's cultivation changed: QualityUp when its quality rose, LevelUp when only the
    /// cultivation did, NoChange else (or for a mount the host lacks).
    /// </summary>
    public DlgMountSealUpgrade.SlotUpgradeResult OnMsgMountSlotUpgrade(UEGSS2CMountEquipSlotCultivateRe cmd)
    {
        MountInfo.UnLockMount mount = GetUnlockMountInfo(cmd.mountId);
        if (mount == null || cmd.slot < 0)
        {
            return DlgMountSealUpgrade.SlotUpgradeResult.NoChange;
        }
        int size = Math.Max(cmd.slot + 1, mount.quality != null ? mount.quality.Length : 0);
        if (mount.quality == null || mount.quality.Length < size)
        {
            int[] quality = new int[size];
            if (mount.quality != null) Array.Copy(mount.quality, quality, mount.quality.Length);
            mount.quality = quality;
        }
        if (mount.cultivate_num == null || mount.cultivate_num.Length < size)
        {
            int[] num = new int[size];
            if (mount.cultivate_num != null) Array.Copy(mount.cultivate_num, num, mount.cultivate_num.Length);
            mount.cultivate_num = num;
        }
        int oldQuality = mount.quality[cmd.slot];
        int oldNum = mount.cultivate_num[cmd.slot];
        mount.quality[cmd.slot] = cmd.quality;
        mount.cultivate_num[cmd.slot] = cmd.cultivate_num;
        if (cmd.quality != oldQuality)
        {
            return DlgMountSealUpgrade.SlotUpgradeResult.QualityUp;
        }
        return cmd.cultivate_num != oldNum ? DlgMountSealUpgrade.SlotUpgradeResult.LevelUp : DlgMountSealUpgrade.SlotUpgradeResult.NoChange;
    }

    /// <summary>
    /// The time-limited activations, as the wing ones: each entry replaces the one of its mount.
    /// </summary>
    public void OnMsgMountTimeLimitActiveInfo(UEGSS2CMount_Time_Limit_Active cmd)
    {
        for (int i = 0; i < cmd.num && i < cmd.info.Length; i++)
        {
            TimeInfo info = new TimeInfo();
            info.id = cmd.info[i].ID;
            info.timeStamp = (uint)cmd.info[i].timeStamp;
            int index = mLstTimeInfo.FindIndex(t => t.id == info.id);
            if (index >= 0)
            {
                mLstTimeInfo[index] = info;
            }
            else
            {
                mLstTimeInfo.Add(info);
            }
        }
        DlgMount dlg = UEGlobal.GetUIMan().GetDialog<DlgMount>();
        if (dlg != null && dlg.IsShow() && cmd.num == 1)
        {
            dlg.UpdateTimeLimitBtn(cmd.info[0].ID);
        }
    }

    public void OnMsgMountUnloadEquip(UEGSS2CMountUnloadEquipResult cmd)
    {
        SetSlotEquip(cmd.mount_id, cmd.slot, 0);
        RefreshDialog(cmd.mount_id, false, cmd.slot);
    }

    /// <summary>
    /// A new mount: stage 1 with no stars (the handler set the active mount before).
    /// </summary>
    public void OnMsgMountUnlock(UEGSS2CMountUnlock cmd)
    {
        if (GetUnlockMountInfo(cmd.tid) == null)
        {
            MountInfo.UnLockMount mount = new MountInfo.UnLockMount();
            mount.MountID = cmd.tid;
            mount.MountLevel = 1;
            MOUNT_STAGE_CONFIG cfg = GetMountStageConfigByLevel(cmd.tid, 1);
            mount.MountStarLevels = new int[cfg != null && cfg.attrs != null ? cfg.attrs.Length : 0];
            MOUNT_CONFIG mountCfg = UEDataUtil.GetMountConfig((uint)cmd.tid);
            int slots = mountCfg != null && mountCfg.mount_slot != null ? mountCfg.mount_slot.Length : 0;
            mount.MountEquipId = new int[slots];
            mount.cultivate_num = new int[slots];
            mount.quality = new int[slots];
            mInfo.lstUnlockMount.Add(mount);
        }
        DlgMount dlg = UEGlobal.GetUIMan().GetDialog<DlgMount>();
        if (dlg != null && dlg.IsShow())
        {
            dlg.ShowMsgTip(5);
        }
        RefreshDialog(cmd.tid, true);
    }

    /// <summary>
    /// A star was raised: the mount's new state; the star that rose plays its effect.
    /// </summary>
    public void OnMsgMountUpgrade(UEGSS2CMountUpgrade cmd)
    {
        MountInfo.UnLockMount old = GetUnlockMountInfo(cmd.mount.tid);
        int[] oldStars = old != null && old.MountStarLevels != null ? (int[])old.MountStarLevels.Clone() : new int[0];
        SetMount(cmd.mount);
        DlgMount dlg = UEGlobal.GetUIMan().GetDialog<DlgMount>();
        if (dlg != null && dlg.IsShow())
        {
            for (int i = 0; i < cmd.mount.stars.Length; i++)
            {
                if (i >= oldStars.Length || cmd.mount.stars[i] > oldStars[i])
                {
                    dlg.FireUpgradeEffect(i);
                    break;
                }
            }
            dlg.ShowMsgTip(4);
        }
        RefreshDialog(cmd.mount.tid, false);
    }

    /// <summary>
    /// Another player left a multi-seat mount: off the host's one, or the host off theirs.
    /// </summary>
    public void OnMsgMultiMountCancle(long leaderId, long memberId, int seatIndex)
    {
        mMultiMountMembers.Remove(memberId);
        UEPlayer member = UEGlobal.GetObject(memberId) as UEPlayer;
        if (member != null)
        {
            member.MultiMountLeader = 0;
            member.MultiMountPos = 0;
        }
    }

    /// <summary>
    /// A player took seat seatIndex on the multi-seat mount of leader leaderId.
    /// </summary>
    public void OnMsgMultiMountJoinRecieve(long leaderId, long memberId, int seatIndex)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null && leaderId == host.CID && memberId != host.CID)
        {
            mMultiMountMembers[memberId] = seatIndex;
        }
        UEPlayer member = UEGlobal.GetObject(memberId) as UEPlayer;
        if (member != null)
        {
            member.MultiMountLeader = leaderId;
            member.MultiMountPos = seatIndex;
        }
    }

    /// <summary>
    /// Players sitting on the host's multi-seat mount.
    /// </summary>
    public int GetMultiMountMemberNum()
    {
        return mMultiMountMembers.Count;
    }

    /// <summary>
    /// Asks the server to ride (MOUNT_REQUEST_TYPE.MOUNT), get off (DISMOUNT) or call a mount as the
    /// active one (MountOp.Call). Riding needs a mount the host can call.
    /// </summary>
    public void RequestMount(int requestType, int mountId)
    {
        if (UEGlobal.GetHostPlayer() == null)
        {
            return;
        }
        if (requestType != (int)UEPlayerDef.MOUNT_REQUEST_TYPE.DISMOUNT && !CanCurMountBeCalled(mountId) && GetActiveTimeStamp((uint)mountId) == 0)
        {
            return;
        }
        UEC2SCmd.CmdMountRide(requestType, mountId);
    }

    // an unlocked mount of a display type (UIDataMount.disPlayType; All takes every one)
    private bool IsOfDisplayType(int mountId, MountDisPlayType type)
    {
        if (type == MountDisPlayType.All)
        {
            return true;
        }
        UEMountMan mountMan = UEGlobal.GetMountMan();
        UIDataMount data = mountMan != null ? mountMan.GetMountUIData(mountId) : null;
        return data != null && data.disPlayType == (int)type;
    }

    public bool isAnyMountEquipCanUpgrade(MountDisPlayType displayType)
    {
        for (int i = 0; i < mInfo.lstUnlockMount.Count; i++)
        {
            int id = mInfo.lstUnlockMount[i].MountID;
            if (IsOfDisplayType(id, displayType) && HaveMountEquipCanUpgrade(id))
            {
                return true;
            }
        }
        return false;
    }

    public bool isAnyMountHaveEmptySlot(MountDisPlayType displayType)
    {
        for (int i = 0; i < mInfo.lstUnlockMount.Count; i++)
        {
            int id = mInfo.lstUnlockMount[i].MountID;
            if (IsOfDisplayType(id, displayType) && HaveEmptySlotAndCanEquip(id))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Why a mount cannot be raised a star.
    /// </summary>
    public enum MountCheckResult
    {
        MCR_OK = 0,
        MCR_HOST_LEVEL_LOWER,
    }

    public class MountInfo
    {
        public List<UnLockMount> lstUnlockMount = new List<UnLockMount>();

        /// <summary>
        /// A mount the host has unlocked.
        /// </summary>
        public class UnLockMount
        {
            public float Bless;
            public int[] MountEquipId;
            public int MountID;
            public int MountLevel;
            public int[] MountStarLevels;
            public int[] cultivate_num;
            public int[] quality;
        }
    }

    /// <summary>
    /// Mount requests beside riding and getting off (UEPlayerDef.MOUNT_REQUEST_TYPE 0 and 1).
    /// </summary>
    public enum MountOp
    {
        Call = 2,
    }
}
