using System;
using System.Collections.Generic;
using UnityEngine;

public class UEHostMount
{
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
    public bool BeAcitveTimeLimit(int a0)
    {
        throw new NotImplementedException();
    }

    public bool BeInTimeLimitActiveList(int a0)
    {
        throw new NotImplementedException();
    }

    public bool CanCurMountBeCalled(int a0)
    {
        throw new NotImplementedException();
    }

    public bool CanMountBeTimeActive(int a0)
    {
        throw new NotImplementedException();
    }

    public bool CanMountBeUpgraded(int a0)
    {
        throw new NotImplementedException();
    }

    public bool CanMountUnlock(int a0)
    {
        throw new NotImplementedException();
    }

    public UEHostMount.MountCheckResult CheckMountUpStarCondition(int a0, int a1)
    {
        throw new NotImplementedException();
    }

    public System.Collections.Generic.List<int> GetActiveMountSlotAddonPercent(int a0)
    {
        throw new NotImplementedException();
    }

    public uint GetActiveTimeStamp(uint a0)
    {
        throw new NotImplementedException();
    }

    public List<int> GetAllMountIDs()
    {
        throw new NotImplementedException();
    }

    public int GetBattleNum(int a0)
    {
        throw new NotImplementedException();
    }

    public int GetCanMountNum()
    {
        throw new NotImplementedException();
    }

    public string GetCellName(int a0)
    {
        throw new NotImplementedException();
    }

    public UEHostMount.MountInfo.UnLockMount GetCurMountInfo()
    {
        throw new NotImplementedException();
    }

    public UEHostMount.MountInfo GetInfo()
    {
        throw new NotImplementedException();
    }

    public int GetMountActiveStage(int a0)
    {
        throw new NotImplementedException();
    }

    public int GetMountEquipIdBySlotPos(int a0, int a1)
    {
        throw new NotImplementedException();
    }

    public System.Collections.Generic.List<uint> GetMountEquipSlotQuilty(int a0, bool a1 = false)
    {
        throw new NotImplementedException();
    }

    public int GetMountMaxStage(int a0)
    {
        throw new NotImplementedException();
    }

    public MOUNT_STAGE_CONFIG GetMountStageConfigByLevel(int a0, long a1)
    {
        throw new NotImplementedException();
    }

    public int GetOpenLevel(int a0, int a1)
    {
        throw new NotImplementedException();
    }

    public int GetTimeActiveNum()
    {
        throw new NotImplementedException();
    }

    public System.Collections.Generic.List<Mount_UnActiveInfo> GetUnActiveList(int a0)
    {
        throw new NotImplementedException();
    }

    public UEHostMount.MountInfo.UnLockMount GetUnlockMountInfo(int a0)
    {
        throw new NotImplementedException();
    }

    public List<UEHostMount.MountInfo.UnLockMount> GetUnlockMountLst()
    {
        throw new NotImplementedException();
    }

    public bool HaveEmptySlotAndCanEquip(int a0)
    {
        throw new NotImplementedException();
    }

    public bool HaveMountEquipCanUpgrade(int a0)
    {
        throw new NotImplementedException();
    }

    public bool IsFullMount(UEHostMount.MountInfo.UnLockMount a0)
    {
        throw new NotImplementedException();
    }

    public bool IsMountStarFull(UEHostMount.MountInfo.UnLockMount a0)
    {
        throw new NotImplementedException();
    }

    public int MountequipPower;
    public void OnMsgMountBreak(UEGSS2CMountBreak a0)
    {
        throw new NotImplementedException();
    }

    public void OnMsgMountEquip(UEGSS2CMountEquipResult a0)
    {
        throw new NotImplementedException();
    }

    public void OnMsgMountEquipAllInfo(UEGSS2CMountEquipAllInfo a0)
    {
        throw new NotImplementedException();
    }

    public void OnMsgMountEquipEmpower(UEGSS2CMountEquipEmpowerResult a0)
    {
        throw new NotImplementedException();
    }

    public void OnMsgMountEquipUpgrade(UEGSS2CMountEquipUpgradeResult a0)
    {
        throw new NotImplementedException();
    }

    public void OnMsgMountInfo(UEGSS2CMountInfo a0)
    {
        throw new NotImplementedException();
    }

    public DlgMountSealUpgrade.SlotUpgradeResult OnMsgMountSlotUpgrade(UEGSS2CMountEquipSlotCultivateRe a0)
    {
        throw new NotImplementedException();
    }

    public void OnMsgMountTimeLimitActiveInfo(UEGSS2CMount_Time_Limit_Active a0)
    {
        throw new NotImplementedException();
    }

    public void OnMsgMountUnloadEquip(UEGSS2CMountUnloadEquipResult a0)
    {
        throw new NotImplementedException();
    }

    public void OnMsgMountUnlock(UEGSS2CMountUnlock a0)
    {
        throw new NotImplementedException();
    }

    public void OnMsgMountUpgrade(UEGSS2CMountUpgrade a0)
    {
        throw new NotImplementedException();
    }

    public void OnMsgMultiMountCancle(long a0, long a1, int a2)
    {
        throw new NotImplementedException();
    }

    public void OnMsgMultiMountJoinRecieve(long a0, long a1, int a2)
    {
        throw new NotImplementedException();
    }

    public void RequestMount(int a0, int a1)
    {
        throw new NotImplementedException();
    }

    public bool isAnyMountEquipCanUpgrade(MountDisPlayType a0)
    {
        throw new NotImplementedException();
    }

    public bool isAnyMountHaveEmptySlot(MountDisPlayType a0)
    {
        throw new NotImplementedException();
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

    public enum MountOp
    {
        Call,
    }
}
