/*
 * Renders one mount entry in the seal panel's left list: name and level or a locked name, an
 * active marker, and a read-only three-slot preview of its equipment. Init binds the MountCell and
 * rebuilds the preview. A 500 ms counter started in the constructor drives Tick to refresh the red
 * point, which shows when the mount has an empty slot that can be filled or equipment that can be
 * upgraded.
 */
using UnityEngine;
using System;

public class DlgMountSealCell : DlgGridCell
{
    public UILabel UnlockItem;
    public UILabel LockItem;
    public UILabel Level;
    public GameObject Active;
    public DlgGridView MountEquipSlotGridView;

    /// <summary>
    /// Throttles CheckRedPoint to about every 500 ms of Tick time. It runs from construction, so it
    /// can fire before Init binds data, in which case CheckRedPoint returns early.
    /// </summary>
    UECounter mCounterForRedPoint;

    private MountCell mData;
    private UEHostMount mMount;
    private UEMountMan mountMan;
    private UEMountSealMan sealMan;

    public DlgMountSealCell()
    {
        mCounterForRedPoint = new UECounter();
        mCounterForRedPoint.period = 500;
        mCounterForRedPoint.pause = false;
    }

    public void Init(int index, MountCell data)
    {
        // Data and index are stored before the manager check, so CheckRedPoint still works when a
        // manager is missing, though the labels and preview are then left unchanged.
        mData = data;
        Index = index;

        mMount = UEGlobal.GetHostMount();
        mountMan = UEGlobal.GetMountMan();
        sealMan = UEGlobal.GetMountSealMan();
        if (mMount == null || sealMan == null || mountMan == null)
        {
            return;
        }

        RefeshMountEquipSlot(data.mountID);
        if (data.isActive)
        {
            Active.gameObject.SetActive(true);
        }
        else
        {
            Active.gameObject.SetActive(false);
        }
        // Unlocked or time-active mounts use the unlocked label. Level 0 shows no level text, a
        // maxed stage shows the full text, and any other level uses the formatted level.
        if (!data.islock || data.isTimeActive)
        {
            if (LockItem != null)
            {
                LockItem.gameObject.SetActive(false);
            }
            if (UnlockItem != null)
            {
                UnlockItem.gameObject.SetActive(true);
                UnlockItem.text = data.name;
            }
            if (Level != null)
            {
                if (data.level == 0)
                {
                    Level.text = string.Empty;
                }
                else if (data.isMaxStage == false)
                {
                    Level.text = string.Format(UEGlobal.GetString("MOUNT_LEVEL"), data.level);
                }
                else
                {
                    Level.text = UEGlobal.GetString("MOUNT_LEVELFULL");
                }
            }
        }
        else if (data.islock)
        {
            if (UnlockItem != null)
            {
                UnlockItem.gameObject.SetActive(false);
            }
            if (LockItem != null)
            {
                LockItem.gameObject.SetActive(true);
            }
            if (LockItem != null)
            {
                LockItem.text = data.name;
            }

            // Reached only for locked mounts that are not time-active, so the active marker is
            // always hidden here, overriding what isActive set above.
            if (Active != null)
            {
                if (!data.isTimeActive)
                {
                    Active.SetActive(false);
                }
            }
        }
    }

    public void RefeshMountEquipSlot(int id)
    {
        if (mountMan != null && MountEquipSlotGridView != null)
        {
            MountEquipSlotGridView.Clear();
            // The preview grid has a fixed three cells and no selection callback, and its cells
            // are filled from mData.
            MountEquipSlotGridView.Init(3, OnCreateMountEquipSlotCell, null);
            MountEquipSlotGridView.UpdateView(-1);
        }
    }

    /// <summary>
    /// Uses the same slot quality and equipment lookup as the panel's slot grid, without red points
    /// or an unload handler.
    /// </summary>
    public void OnCreateMountEquipSlotCell(DlgGridCell item, int index)
    {
        if (mMount == null || sealMan == null || mountMan == null || mData == null)
        {
            return;
        }

        DlgMountEquipSlotItem slotItem = item.GetComponent<DlgMountEquipSlotItem>();
        if (slotItem != null && mMount.GetMountEquipSlotQuilty(mData.mountID) != null && mMount.GetMountEquipSlotQuilty(mData.mountID).Count > index)
        {
            slotItem.Init(index, (int)(mMount.GetMountEquipSlotQuilty(mData.mountID)[index]));

            UEHostMount.MountInfo.UnLockMount unlockMountData = mMount.GetUnlockMountInfo(mData.mountID);
            if (unlockMountData != null)
            {
                slotItem.SetGemId((uint)unlockMountData.MountEquipId[index]);
            }
            else
            {
                slotItem.SetGemId(0);
            }
            slotItem.SetInlayFlag(mountMan.CanEquipInMountAboutSlot(mData.mountID));
        }
    }

    void CheckRedPoint()
    {
        UEHostMount mountMan = UEGlobal.GetHostMount();
        if (mountMan == null || mData == null)
        {
            return;
        }
        // Both conditions set the same red point, so this order only decides which query can
        // short-circuit the other.
        if (mountMan.HaveEmptySlotAndCanEquip(mData.mountID))
        {
            ShowRedPoint(true, DlgButton.RedPointType.Red);
        }
        else if (mountMan.HaveMountEquipCanUpgrade(mData.mountID))
        {
           ShowRedPoint(true, DlgButton.RedPointType.Red);
        }
        else
        {
            ShowRedPoint(false, DlgButton.RedPointType.Red);
        }
    }

    protected override void Tick()
    {
        base.Tick();

        if (mCounterForRedPoint != null && mCounterForRedPoint.IncCounter((uint)(Time.deltaTime * 1000)))
        {
            CheckRedPoint();
            mCounterForRedPoint.Reset();
        }
    }
}
