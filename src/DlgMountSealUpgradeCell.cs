/*
 * Fills one grid cell for a mount with its name, level text, active marker and a row of three
 * equipment slots. Init stores the cell data and index, caches the host mount and the two managers
 * from UEGlobal, and then rebuilds the slot grid. The grid calls OnCreateMountEquipSlotCell for
 * each slot, and that callback reads the cached mount and data, so Init must run before any
 * refresh.
 */
using System;
using UnityEngine;
using ProtoTable;

public class DlgMountSealUpgradeCell : DlgGridCell {
    public UILabel UnlockItem;
    public UILabel LockItem;
    public UILabel Level;
    public GameObject Active;

    public DlgGridView MountEquipSlotGridView;

    MountCell mData;
    UEHostMount mMount;
    UEMountMan mountMan;
    UEMountSealMan sealMan;

    public void Init(int index, MountCell data) {
        mData = data;
        Index = index;

        mMount = UEGlobal.GetHostMount();
        mountMan = UEGlobal.GetMountMan();
        sealMan = UEGlobal.GetMountSealMan();
        // Returning here skips the slot grid and every label, so the cell keeps whatever it showed
        // before.
        if (mMount == null || sealMan == null || mountMan == null) {
            return;
        }

        #region equip slot init
        RefeshMountEquipSlot();
        #endregion

        if (data.isActive) {
            Active.gameObject.SetActive(true);
        } else {
            Active.gameObject.SetActive(false);
        }

        // A time-limited activation shows the unlocked look even while the mount is still flagged
        // as locked.
        if (!data.islock || data.isTimeActive) {
            if (LockItem != null) {
                LockItem.gameObject.SetActive(false);
            }
            if (UnlockItem != null) {
                UnlockItem.gameObject.SetActive(true);
                UnlockItem.text = data.name;
            }
            if (Level != null) {
                // Level 0 leaves the label empty. Otherwise the formatted level is shown until
                // isMaxStage, when the full-level string replaces it.
                if (data.level == 0) {
                    Level.text = string.Empty;
                } else if (!data.isMaxStage) {
                    Level.text = string.Format(UEGlobal.GetString("MOUNT_LEVEL"), data.level);
                } else {
                    Level.text = UEGlobal.GetString("MOUNT_LEVELFULL");
                }
            }
        }
        else if (data.islock) {
            if (UnlockItem != null) {
                UnlockItem.gameObject.SetActive(false);
            }
            if (LockItem != null) {
                LockItem.gameObject.SetActive(true);
            }
            if (LockItem != null) {
                LockItem.text = data.name;
            }
            if (Active != null && !data.isTimeActive) {
                Active.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 刷新坐骑装备栏
    /// </summary>
    public void RefeshMountEquipSlot() {
        if (mountMan != null && MountEquipSlotGridView != null) {
            MountEquipSlotGridView.Clear();
            MountEquipSlotGridView.Init(3, OnCreateMountEquipSlotCell, null);
            MountEquipSlotGridView.UpdateView(-1);
        }
    }

    public void OnCreateMountEquipSlotCell(DlgGridCell item, int index) {
        if (mMount == null || sealMan == null || mountMan == null || mData == null)
        {
            return;
        }

        DlgMountEquipSlotItem equipSlot = item.GetComponent<DlgMountEquipSlotItem>();
        // A slot is filled only if the slot quality list has an entry at its index. For example,
        // with two qualities, slots 0 and 1 are filled and slot 2 keeps its prefab state.
        if (equipSlot != null && mMount.GetMountEquipSlotQuilty(mData.mountID, false) != null && mMount.GetMountEquipSlotQuilty(mData.mountID, false).Count > index) {
            equipSlot.Init(index, (int)mMount.GetMountEquipSlotQuilty(mData.mountID, false)[index]);
            UEHostMount.MountInfo.UnLockMount mountInfo = mMount.GetUnlockMountInfo(mData.mountID);
            if (mountInfo != null) {
                equipSlot.SetGemId((uint)mountInfo.MountEquipId[index]);
            } else {
                equipSlot.SetGemId(0);
            }

            // The inlay flag is worked out per mount, not per slot, so all three slots get the
            // same value.
            equipSlot.SetInlayFlag(mountMan.CanEquipInMountAboutSlot(mData.mountID, false, true));
        }
    }
}
