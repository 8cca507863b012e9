/*
 * Runs a panel that raises the cultivation level of a mount's equipment slots. It has a left
 * scroll list of mounts, a three-cell slot grid for the chosen mount, and a detail area. The
 * detail area shows the slot's current and next bonus percentages, the materials the next step
 * costs, and two progress bars. InitDisPlayDataAndPanel filters mounts into typeMountData and
 * positions the list. OnSelectCell stores mCurSelMountID and rebuilds the grid, and
 * OnSelectMountEquipSlotCell stores mSlot and fills the details through
 * RefreshSelectSlotUpgradeInfo. That refresh sets upGradeBtnstate, and the upgrade button reads it
 * to decide whether to send the request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DlgMountSealUpgrade : DlgPanel
{
    /// <summary>
    /// Outcome handed to OnSlotUpgradeMsg. LevelUp redraws the detail area only. QualityUp also
    /// redraws the list row and the slot cell and plays an effect. NoChange and Count fall through
    /// without doing anything.
    /// </summary>
    public enum SlotUpgradeResult
    {
        NoChange = 0,
        LevelUp,			//进度条的升级
        QualityUp,			//品质的升级
        Count,
    }

    /// <summary>
    /// State of the upgrade button. It is written by RefreshSelectSlotUpgradeInfo (Full) and by
    /// SetUpgradeItem (CanUpdate or NotEnough). RefreshUpgradeBtn and OnUpgradeBtnCallBack read it.
    /// </summary>
    private enum UpGradeState
    {
        Unknown = 0,
        CanUpdate,
        NotEnough,		// 不足
        Full,
    };

    /// <summary>
    /// Starts as Unknown, which hides the button. RefreshSelectSlotToEmpty does not reset it, so
    /// only the detail refresh and SetUpgradeItem ever change it.
    /// </summary>
    private UpGradeState upGradeBtnstate = UpGradeState.Unknown;
    /// <summary>
    /// Path handed to UEGlobal.AddUIEffect by PlayMountEquipEffect. As a public Unity field it can
    /// be set per instance in the inspector.
    /// </summary>
    public string UpgradeEffectPath = "Effect&UI&Prefabs&UI_DianJin_Jin_BaoGuang";
    public DlgScrollView LeftScrollView;
    public DlgGridView MountEquipSlotGridView;
    public UILabel TitleLabel;
    public GameObject Attribute_Node;                //属性值 整个Node
    /// <summary>
    /// Large slot item above the details. It is always drawn as index 0, using the selected slot's
    /// quality and equip id.
    /// </summary>
    public DlgMountEquipSlotItem SelectSlotItem;    //上面的显示坐骑饰品Slot的Item
    public UILabel MountSealAddOn1_Label;           //已经在使用的坐骑及其附加属性
    public UILabel MountSealAddOn2_Label;			//将要取消附带的坐骑属性及属性值
    public UILabel MountSealAddOn3_Label;			//将要洗取的饰品属性及属性值
    public UILabel MountSealAddon4_Label;			////升级饰品需要消耗的物品描述
    public GameObject FullLevel_Node;               //满了的Node
    public DlgButton MountSealUpgrade_Btn;			//坐骑饰品的洗取缘分按钮
    public DlgButton MountSealSelect_Btn;           //跳转到坐骑缘分界面
    public DlgButton MountSealUpgradeItem_Btn;      //升级饰品消耗物品的图标
    public UISprite MountSealUpgradeItem_Sprite;    //升级饰品消耗物品的sprite
    public UILabel MountSealUpgradeItemNum_Label;   //升级饰品消耗物品的持有数量 和 需要数量
    public DlgButton MountSealUpgradeItem2_Btn;     //升级饰品消耗物品的图标
    public UISprite MountSealUpgradeItem2_Sprite;   //升级饰品消耗物品的sprite
    public UILabel MountSealUpgradeItemNum2_Label;  //升级饰品消耗物品的持有数量 和 需要数量
    public DlgButton MountSealUpgradeItem1Ico_Btn;	//显示进阶item
    public DlgButton MountSealUpgradeItem2Ico_Btn;	//显示进阶item
    public GameObject UpgradeEffect_Node;
    /// <summary>
    /// Fill follows the slot's clamped cultivation level out of cultivate_size.
    /// </summary>
    public UISprite UpgradeSlider;
    /// <summary>
    /// Fill follows the level the equipped seal actually activates. That level is never above the
    /// cultivation level, so this bar is never ahead of UpgradeSlider.
    /// </summary>
    public UISprite ActiveSlider;           //升级坐骑饰品缘分图标升级的 条
    public UILabel CurrentLevel;
    public UILabel MaxLevel;				//坐骑饰品升级条旁边的数字
    /// <summary>
    /// Shown while a slot's details are drawn and hidden when the detail area is blanked.
    /// </summary>
    public GameObject MountSealUpgradeSlotHalo; //当洗取为空是，则把光环变暗
    public Transform EffectNode;

    /// <summary>
    /// Mount id of the selected list row. It is reset to 0 by InitDisPlayDataAndPanel and replaced
    /// only in OnSelectCell.
    /// </summary>
    int mCurSelMountID = 0;					//当前选择的坐骑id
    /// <summary>
    /// Index of the selected cell in the three-cell slot grid. It is reset to 0 on panel init and
    /// set by OnSelectMountEquipSlotCell.
    /// </summary>
    int mSlot = 0;							//当前选择坐骑的坐骑饰品
    UEHostMount mMount = null;
    UEMountMan mountMan = null;
    UEMountSealMan sealMan = null;

    /// <summary>
    /// Mounts shown in the left list, in the order of mountMan.cellData after its seal sort. An
    /// index here is the scroll cell index.
    /// </summary>
    List<MountCell> typeMountData = new List<MountCell>();
    /// <summary>
    /// Filter last applied by RefreshCacheData. GetFirstCanDo reuses it so the first equippable
    /// mount is searched for under the same filter.
    /// </summary>
    MountDisPlayType cachedDisPlayType = MountDisPlayType.All;

    /// <summary>
    /// Wires button callbacks and then blanks the detail area, so nothing shows before a slot is
    /// picked.
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();

        InitUIConfig();
        RefreshSelectSlotToEmpty();

        if (TitleLabel != null)
        {
            // Stays empty until a mount is selected; RefreshMountEquipSlot then writes the mount's
            // name here.
            TitleLabel.text = null;
        }
    }

    /// <summary>
    /// Caches the three global managers. Only when all three are present does it register the six
    /// button handlers; if any is missing, no button gets a callback.
    /// </summary>
    void InitUIConfig()
    {
        mMount = UEGlobal.GetHostMount();
        mountMan = UEGlobal.GetMountMan();
        sealMan = UEGlobal.GetMountSealMan();
        if (mMount == null || sealMan == null || mountMan == null)
        {
            return;
        }

        if (MountSealUpgrade_Btn != null)
        {
            MountSealUpgrade_Btn.SetOnClickCallback(OnUpgradeBtnCallBack);
        }
        if (MountSealSelect_Btn != null)
        {
            MountSealSelect_Btn.SetOnClickCallback(OnSelectBtnCallBack);
        }
        if (MountSealUpgradeItem_Btn != null)
        {
            MountSealUpgradeItem_Btn.SetOnClickCallback(OnUpgradeItemBtnCallBack);
        }
        if (MountSealUpgradeItem2_Btn != null)
        {
            MountSealUpgradeItem2_Btn.SetOnClickCallback(OnUpgradeItem2BtnCallBack);
        }
        if (MountSealUpgradeItem1Ico_Btn != null)
        {
            MountSealUpgradeItem1Ico_Btn.SetOnClickCallback(OnUpgradeItem1IcoBtnCallBack);
        }
        if (MountSealUpgradeItem2Ico_Btn != null)
        {
            MountSealUpgradeItem2Ico_Btn.SetOnClickCallback(OnUpgradeItem2IcoBtnCallBack);
        }
    }

    // 主界面的入口初始化函数
    public void InitDisPlayDataAndPanel(MountDisPlayType disPlayType = MountDisPlayType.All)
    {
        // Clears the selection; mCurSelMountID is set again only when a row goes through
        // OnSelectCell.
        mCurSelMountID = 0;
        mSlot = 0;
        RefreshCacheData(disPlayType);
        if (typeMountData == null)
        {
            return;
        }

        int actCount = typeMountData.Count;
        // Index of the first mount that can equip a seal under the cached filter, or -1.
        int actOffsetIndex = GetFirstCanDo();

        if (LeftScrollView != null)
        {
            // An empty filtered list initialises the scroll view with no cells and no callbacks,
            // and passes -1 as the view position.
            if (actCount <= 0)
            {
                LeftScrollView.Init(0, null, null);
                LeftScrollView.UpdateView(-1);
            }
            else
            {
                LeftScrollView.Init(actCount, OnCreateScrollCell, OnSelectCell);

                // Falls back to the first row when GetFirstCanDo found nothing, so the non-empty
                // list opens on an index in range.
                if (actOffsetIndex < 0 || actOffsetIndex >= actCount)
                {
                    actOffsetIndex = 0;
                }

                LeftScrollView.UpdateView(actOffsetIndex);
            }
        }
    }

    /// <summary>
    /// Refreshes and sorts the manager's cells, then rebuilds typeMountData. With All it copies
    /// every cell. Otherwise it keeps a cell when some UIDataMount entry has a tid equal to its
    /// mountID and the same display type. A null manager, cell list or UI mount list returns early
    /// and leaves typeMountData and cachedDisPlayType untouched.
    /// </summary>
    void RefreshCacheData(MountDisPlayType disPlayType = MountDisPlayType.All)
    {
        if (mountMan == null || mountMan.cellData == null)
        {
            return;
        }

        mountMan.DataRefresh();
        mountMan.SortCellDataForSeal();

        // Fetched even for All, so a null UI mount list stops the rebuild under every filter.
        List<UIDataMount> actMountInfo = UIDataUtil.GetLstMount();
        if (actMountInfo == null)
        {
            return; 
        }

        cachedDisPlayType = disPlayType;
        List<MountCell> mountCells = mountMan.cellData;

        typeMountData.Clear();
        MountCell actCell = null;
        UIDataMount actSellCell = null;
        if (disPlayType == MountDisPlayType.All)
        {
            for (int i = 0, iMax = mountCells.Count; i < iMax; i++)
            {
                typeMountData.Add(mountCells[i]);
            }
        }
        else
        {
            for (int i = 0, iMax = mountCells.Count; i < iMax; i++)
            {
                actCell = mountCells[i];
                // The inner loop does not stop at a match, so a mount listed twice in actMountInfo
                // with the same tid and type is added twice.
                for (int j = 0, jMax = actMountInfo.Count; j < jMax; j++)
                {
                    actSellCell = actMountInfo[j];

                    // tid is widened to long before comparing with mountID, and both display-type
                    // enums are compared as int.
                    if ((long)actSellCell.tid == actCell.mountID && (int)disPlayType == (int)actSellCell.disPlayType)
                    {
                        typeMountData.Add(mountCells[i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Asks the seal manager for the first mount id that can equip under cachedDisPlayType and maps
    /// it to its index in typeMountData. It returns -1 when a manager is missing, the id is not
    /// positive, or the mount is not in the filtered list. Example: an id equal to
    /// typeMountData[2].mountID returns 2.
    /// </summary>
    public int GetFirstCanDo()
    {
        // Fetched fresh rather than taken from the cached mountMan, and only checked for null.
        UEMountMan actMountMan = UEGlobal.GetMountMan();
        if (actMountMan == null)
        {
            return -1;
        }

        if (sealMan == null)
        {
            return -1;
        }

        int firstCanDoId = sealMan.GetFirstCanEquipMountId(cachedDisPlayType);
        if (firstCanDoId > 0 && typeMountData != null)
        {
            for (int i = 0; i < typeMountData.Count; i++)
            {
                if (typeMountData[i] != null
                    && typeMountData[i].mountID == firstCanDoId)
                {
                    return i;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Linear search of typeMountData by mount id. Unlike GetFirstCanDo, it returns 0 rather than
    /// -1 when nothing matches, so callers land on the first row.
    /// </summary>
    int GetCellIndexByMountId(int mountID)
    {
        if (typeMountData != null)
        {
            for (int i = 0; i < typeMountData.Count; i++)
            {
                if (typeMountData[i] != null
                    && mountID == typeMountData[i].mountID)
                {
                    return i;
                }
            }
        }

        return 0;
    }

    // 消息，强化饰品的回复结果
    public void OnSlotUpgradeMsg(SlotUpgradeResult result, UEGSS2CMountEquipSlotCultivateRe cmd, bool showNotify = true)
    {
        // Acts only on replies for the currently selected mount and slot, so a reply for a mount
        // or slot no longer selected does not redraw the current one. A null cmd is ignored.
        if (cmd != null && cmd.mountId == mCurSelMountID && cmd.slot == mSlot)
        {
            switch (result)
            {
                case SlotUpgradeResult.LevelUp:
                    {
                        // Both success notices are raised with the ERROR message type as shown.
                        // LevelUp needs only the detail area redrawn.
                        UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_UPGRADE_SUCCESS"), DlgTipMan.MessageType.ERROR, false);

                        RefreshSelectSlotUpgradeInfo();
                    }
                    break;
                case SlotUpgradeResult.QualityUp:
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_UPGRADE_SUCCESS2"), DlgTipMan.MessageType.ERROR, false);

                        // The list row and slot cell are redrawn before the effect plays on that
                        // slot's cell.
                        RefreshWhenQualityUp();
                        PlayMountEquipEffect();
                    }
                    break;
                case SlotUpgradeResult.NoChange:
                    break;
                default:
                    break;
            }
        }
    }

    public override void OnShow()
    {
        base.OnShow();

        // Redraws on every show, so the held material counts are read again from the pack set.
        RefreshSelectSlotUpgradeInfo();
    }

    // 左列Slot列表的每一个Cell的创建处理函数
    public void OnCreateScrollCell(DlgGridCell item, int index)
    {
        // Cells of another type, or an index outside typeMountData, are left uninitialised.
        DlgMountSealUpgradeCell cell = item as DlgMountSealUpgradeCell;

        if (cell != null && mountMan != null && typeMountData != null && typeMountData.Count > index && index >= 0 && typeMountData[index] != null)
        {
            cell.Init(index, typeMountData[index]);
        }
    }

    // 左列Slot列表中，Cell的被选中处理函数
    public void OnSelectCell(DlgGridCell cell, int index)
    {
        if (mMount == null || sealMan == null || mountMan == null)
        {
            return;
        }

        // Only a valid row updates mCurSelMountID. mSlot keeps its old value, but
        // RefreshMountEquipSlot blanks the detail area afterwards.
        if (index >= 0 && typeMountData != null && index < typeMountData.Count && typeMountData[index] != null)
        {
            mCurSelMountID = typeMountData[index].mountID;

            RefreshMountEquipSlot();
        }
    }

    // 坐骑饰品Slot的Grid中Cell的创建处理函数
    public void OnCreateMountEquipSlotCell(DlgGridCell item, int index)
    {
        // Fills one slot cell from the selected mount's slot quality list. It shows the equip id
        // at that index when the unlock info has one, and gem id 0 otherwise. An index past the
        // quality list leaves the cell as it was.
        if (mMount == null || sealMan == null || mountMan == null)
        {
            return;
        }

        DlgMountEquipSlotItem mountEquipSlotItem = item.GetComponent<DlgMountEquipSlotItem>();

        if (mountEquipSlotItem != null
            && mMount.GetMountEquipSlotQuilty(mCurSelMountID, false) != null
            && mMount.GetMountEquipSlotQuilty(mCurSelMountID, false).Count > index)
        {
            // Quality is cast to int for the cell, and the equip id is cast to uint for SetGemId.
            mountEquipSlotItem.Init(index, (int)(mMount.GetMountEquipSlotQuilty(mCurSelMountID, false)[index]));

            UEHostMount.MountInfo.UnLockMount actUnLockMountInfo = mMount.GetUnlockMountInfo(mCurSelMountID);
            if (actUnLockMountInfo != null
                && actUnLockMountInfo.MountEquipId != null
                && actUnLockMountInfo.MountEquipId.Length > index)
            {
                mountEquipSlotItem.SetGemId((uint)actUnLockMountInfo.MountEquipId[index]);
            }
            else
            {
                mountEquipSlotItem.SetGemId(0);
            }
        }
    }

    // 选择坐骑饰品Slot的Grid中某个Cell的处理函数
    public void OnSelectMountEquipSlotCell(DlgGridCell item, int index)
    {
        // Stores the slot index first. The detail area is then filled only if
        // CanEquipInMountAboutSlot allows equipping for the mount; the chosen index is not passed
        // to that check.
        if (mMount == null || sealMan == null || mountMan == null)
        {
            return;
        }

        mSlot = index;

        if (mountMan.CanEquipInMountAboutSlot(mCurSelMountID, true, false))
        {
            RefreshSelectSlotUpgradeInfo();
        }
        else
        {
            RefreshSelectSlotToEmpty();
        }
    }

    public void OnLongSelectMountEquipSlotCell(DlgGridCell item, int index)
    {
        if (mMount == null || sealMan == null || mountMan == null)
        {
            return;
        }

        // Long press shows an item hover for the seal in that slot. An id of 0 or less is treated
        // as an empty slot and shows nothing.
        int actEssenceId = mMount.GetMountEquipIdBySlotPos(mCurSelMountID, index);

        if (actEssenceId > 0)
        {
            UIUtility.ShowIvtrItemHover((uint)actEssenceId, DlgEquipHover.From.Other);
        }
    }

    //获取选择坐骑饰品Slot的信息
    public void RefreshMountEquipSlot()
    {
        // Sets the title to the mount's name and rebuilds the slot grid with create, select and
        // long-press handlers. It blanks the detail area after the grid update.
        if (TitleLabel != null && mMount != null)
        {
            TitleLabel.text = mMount.GetCellName(mCurSelMountID);
        }
        if (MountEquipSlotGridView != null)
        {
            MountEquipSlotGridView.Clear();
            // The grid always gets three cells; OnCreateMountEquipSlotCell leaves a cell unset
            // when the mount has fewer slot qualities.
            MountEquipSlotGridView.Init(3, OnCreateMountEquipSlotCell, OnSelectMountEquipSlotCell);
            MountEquipSlotGridView.SetOnLongPressCallback(OnLongSelectMountEquipSlotCell);
            MountEquipSlotGridView.UpdateView();
            RefreshSelectSlotToEmpty();
        }
    }

    //刷新UI界面信息
    public void RefreshSelectSlotUpgradeInfo()
    {
        // Builds the detail area for mCurSelMountID and mSlot. It reads the slot's quality,
        // equipped seal and cultivation level from the unlock info, then looks up the mount config
        // and that slot's upgrade config. From these it fills four labels, the material rows, both
        // bars and the button. Missing unlock info, an out-of-range slot, or a missing config
        // falls back to RefreshSelectSlotToEmpty.
        bool slotHaveEssence = false;
        DATA_TYPE dt;
        UEHostMount.MountInfo.UnLockMount mountInfo = mMount.GetUnlockMountInfo(mCurSelMountID);
        MOUNT_EQUIP_ESSENCE mountEquipEssence = null;
        if (mountInfo != null && mountInfo.MountEquipId != null)
        {
            if (mSlot >= 0 && mSlot < mountInfo.MountEquipId.Length)
            {
                // Only MountEquipId's length is checked, so quality and cultivate_num must hold at
                // least mSlot+1 entries too.
                SelectSlotItem.Init(0, (int)mountInfo.quality[mSlot]);
                SelectSlotItem.SetGemId((uint)(mountInfo.MountEquipId[mSlot]));
                // The slot counts as holding a seal only when its equip id resolves to a
                // MOUNT_EQUIP_ESSENCE. Any other result leaves slotHaveEssence false.
                mountEquipEssence = UEGlobal.GetDataMan().GetData((uint)mountInfo.MountEquipId[mSlot], ID_SPACE.ID_SPACE_ESSENCE, out dt) as MOUNT_EQUIP_ESSENCE;
                if (mountEquipEssence != null)
                {
                    slotHaveEssence = true;
                }
            }
            else
            {
                RefreshSelectSlotToEmpty();
                return;
            }
        }
        else
        {
            //出错了
            RefreshSelectSlotToEmpty();
            return;
        }

        // If any of these widgets is unbound, the method stops after drawing SelectSlotItem and
        // leaves labels, bars and button as they were.
        if (MountSealAddOn1_Label == null
            || MountSealAddOn2_Label == null
            || MountSealAddOn3_Label == null
            || MountSealAddon4_Label == null
            || MountSealUpgradeItem_Sprite == null
            || MountSealUpgradeItemNum_Label == null
            || MountSealUpgrade_Btn == null
            || MountSealUpgradeItem_Btn == null
            || MountSealUpgradeItem2_Btn == null
            || MountSealUpgradeItem2_Sprite == null
            || MountSealUpgradeItemNum2_Label == null)
        {
            return;
        }

        if (MountSealUpgradeSlotHalo != null)
        {
            MountSealUpgradeSlotHalo.SetActive(true);
        }
        // The mount config is found through the unlock info's MountID.
        MOUNT_CONFIG actMountConfigInfo = UEGlobal.GetDataMan().GetData((uint)mountInfo.MountID, ID_SPACE.ID_SPACE_CONFIG, out dt) as MOUNT_CONFIG;
        if (actMountConfigInfo == null)
        {
            BelraVex.UELogMan.LogError("cannot find the Mount Template with Tid:" + mountInfo.MountID, BelraVex.LoggerFile.LF_DEFAULT);
            RefreshSelectSlotToEmpty();
            return;
        }

        MOUNT_EQUIP_SLOT_UPGRADE_CONFIG slotUpgrade = null;
        // The upgrade config id comes from mount_slot[mSlot]. A config with too few slot entries
        // leaves slotUpgrade null and ends in the error branch.
        if (actMountConfigInfo != null
            && actMountConfigInfo.mount_slot != null
            && actMountConfigInfo.mount_slot.Length > mSlot)
        {
            slotUpgrade = UEGlobal.GetDataMan().GetData((uint)actMountConfigInfo.mount_slot[mSlot].upgrade_cfg_id, ID_SPACE.ID_SPACE_CONFIG, out dt) as MOUNT_EQUIP_SLOT_UPGRADE_CONFIG;
        }

        if (slotUpgrade != null)
        {
            if (Attribute_Node != null)
            {
                Attribute_Node.SetActive(true);
            }
            // Clamped to the range 0 to cultivate_size. Example: with cultivate_size 5, a stored 7
            // becomes 5 and -1 becomes 0.
            int actLevel = mountInfo.cultivate_num[mSlot];

            if (actLevel < 0)
            {
                actLevel = 0;
            }
            if (actLevel >= slotUpgrade.cultivate_size)
            {
                actLevel = slotUpgrade.cultivate_size;
            }

			/*
			 * 编辑器上点击第一级Slot的时候配置等级为0，此时显示的其当前等级为1，但是实际其属性值为0
			 * 编辑器上点击第二级Slot的时候配置等级为1, 此时显示的其当前等级为2，但是实际其属性值为slotUpgrade.info[0]
			 * 以此类推。。
			 */
			
            int activeLevel = 0;

            // 在获得等级为1的Slot前
            if (actLevel <= 0)
            {
                // Level 0 has no bonus yet, so the labels show prompts and activeLevel stays 0.
                // The next bonus and the cost row both come from info[0].
                activeLevel = 0;
                MountSealAddOn1_Label.text = UEGlobal.GetString("MOUNT_SEAL_PLEASE_LEVELUP2");
                MountSealAddOn2_Label.text = UEGlobal.GetString("MOUNT_SEAL_PLEASE_LEVELUP");
                MountSealAddOn3_Label.text = string.Format(UEGlobal.GetString("MOUNT_SLOT_ADDON"), slotUpgrade.info[0].percent);
                MountSealAddon4_Label.text = UEGlobal.GetString("MOUNT_SEAL_PLEASE_LEVELUP3");
                SetUpgradeItem(slotUpgrade, 0);
            }
            else
            {
                // info is indexed by level minus one, so level 1 uses info[0]. Example: actLevel 3
                // reads info[2] for the current bonus and info[3] for the next one.
                int actSlotIndex = actLevel - 1;

                // 已达到的最高等级
                int actMaxHaveLevelNum = slotUpgrade.info[actSlotIndex].level - 1;

                // Stays -1 when the seal meets no reached level's requirement.
                int last = -1;

                // 下一级的
                int actNextLevel = actLevel + 1;

                // 已经装备了饰品
                if (slotHaveEssence)
                {

                    // Walks down from the current level to the highest reached level whose
                    // required level the seal meets. Example: info levels 10, 20, 30 at actLevel 3
                    // with a level-25 seal stop at i=1, so activeLevel is 2 and the bonus shown is
                    // info[1].percent.
                    int itemlevel = mountEquipEssence.level;
                    for (int i = actSlotIndex; i >= 0; i--)
                    {
                        int lv = slotUpgrade.info[i].level;
                        if (itemlevel >= lv)
                        {
                            last = i;
                            break;
                        }
                    }
                    activeLevel = last + 1;
                    // When no level qualifies, the equipped bonus is shown as 0.
                    MountSealAddOn1_Label.text = last >= 0 ? string.Format(UEGlobal.GetString("MOUNT_SLOT_ADDON"), slotUpgrade.info[last].percent) : string.Format(UEGlobal.GetString("MOUNT_SLOT_ADDON"), 0);
                }
                else
                {
                    //没有装备饰品
                    activeLevel = 0;
                    // Without a seal nothing is active, so the active bar stays empty.
                    MountSealAddOn1_Label.text = UEGlobal.GetString("MOUNT_SEAL_PLEASE_EQUIP");
                }

                //当前等级的饰品提供的属性值
                MountSealAddOn2_Label.text = string.Format(UEGlobal.GetString("MOUNT_SLOT_ADDON"), slotUpgrade.info[actSlotIndex].percent);

                // At the cap (actLevel equal to cultivate_size after clamping), the next-bonus
                // label shows the full-level text and the state becomes Full. Both material rows
                // are cleared, and SetUpgradeItem is not called.
                if (actNextLevel > slotUpgrade.cultivate_size)
                {
                    // 已达到最高等级
                    MountSealAddOn3_Label.text = UEGlobal.GetString("MOUNT_SEAL_FULLLEVEL");
                    upGradeBtnstate = UpGradeState.Full;
                    MountSealUpgradeItem_Btn.Hide();
                    MountSealUpgradeItemNum_Label.text = null;
                    MountSealUpgradeItem_Sprite.spriteName = null;
                    MountSealUpgradeItem2_Btn.Hide();
                    MountSealUpgradeItemNum2_Label.text = null;
                    MountSealUpgradeItem2_Sprite.spriteName = null;
                }
                else
                {
                    //下一级的饰品提供的属性值
                    MountSealAddOn3_Label.text = string.Format(UEGlobal.GetString("MOUNT_SLOT_ADDON"), slotUpgrade.info[actSlotIndex + 1].percent);
                    SetUpgradeItem(slotUpgrade, actSlotIndex + 1);
                }

                //显示各个等级消耗的便捷
                if (actSlotIndex < slotUpgrade.info.Length)
                {
                    // Shows the seal level required at the current cultivation level, formatted
                    // with MOUNT_SEAL_LEVEL.
                    int quality = slotUpgrade.info[actSlotIndex].level;
                    MountSealAddon4_Label.text = string.Format(UEGlobal.GetString("MOUNT_SEAL_LEVEL"), quality);
                }
                else
                {
                    MountSealAddon4_Label.text = null;
                }
            }

            // Drawn with the clamped level, so the upgrade bar never exceeds full.
            RefreshSlotLevel(actLevel, activeLevel, slotUpgrade.cultivate_size);

            // Must come after SetUpgradeItem or the Full branch, because it reads the state they
            // set.
            RefreshUpgradeBtn();
        }
        else
        {
            // No upgrade config for this slot, so the detail area is blanked and the slot's config
            // id is logged.
            RefreshSelectSlotToEmpty();
            BelraVex.UELogMan.LogError("Cannot Find the MountSlot Template from the Mount Template. The Mount Template has a Name: "
                                        + actMountConfigInfo.name + ". Slot index:" + mSlot + ". mount slot ID: " + actMountConfigInfo.mount_slot[mSlot].upgrade_cfg_id,
                                        BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }
    }

    /// <summary>
    /// Fills the two material rows for step Index of config.info and sets upGradeBtnstate. The
    /// state is CanUpdate when every id that resolves to a material is held in the needed amount,
    /// or when none resolves; otherwise it is NotEnough. Example: needing 5 of the first material
    /// and holding 3 shows 3/5 and gives NotEnough.
    /// </summary>
    void SetUpgradeItem(MOUNT_EQUIP_SLOT_UPGRADE_CONFIG config, int Index)
    {
        // An out-of-range step hides every row and the upgrade button but leaves upGradeBtnstate
        // as it was. RefreshUpgradeBtn, which runs next, sets the button's final visibility from
        // that state.
        if (config == null
            || (config != null && config.info == null)
            || (config != null && config.info != null && config.cultivate_size <= Index))
        {
            MountSealUpgradeItem_Sprite.spriteName = null;
            MountSealUpgradeItemNum_Label.text = null;
            MountSealUpgradeItem_Btn.Hide();
            MountSealUpgradeItem2_Sprite.spriteName = null;
            MountSealUpgradeItemNum2_Label.text = null;
            MountSealUpgradeItem2_Btn.Hide();
            MountSealUpgrade_Btn.Hide();
            return;
        }

        int itemId = config.info[Index].id;
        int itemId2 = config.info[Index].id2;

        DATA_TYPE dt;
        // An id counts as a cost only when it resolves to a MINION_MATERIAL_ESSENCE. Otherwise its
        // row is cleared and its num is ignored.
        MINION_MATERIAL_ESSENCE material = UEGlobal.GetDataMan().GetData((uint)config.info[Index].id, ID_SPACE.ID_SPACE_ESSENCE, out dt) as MINION_MATERIAL_ESSENCE;
        MINION_MATERIAL_ESSENCE material2 = UEGlobal.GetDataMan().GetData((uint)config.info[Index].id2, ID_SPACE.ID_SPACE_ESSENCE, out dt) as MINION_MATERIAL_ESSENCE;

        bool materialExit = material == null ? false : true;
        bool material2Exit = material2 == null ? false : true;

        int MaterialNum = 0;
        int Material2Num = 0;

        int UseItemNum = config.info[Index].num;
        int UseItem2Num = config.info[Index].num2;

        // Neither id is a material, so the step costs nothing and upgrading is allowed.
        if (!materialExit && !material2Exit)
        {
            upGradeBtnstate = UpGradeState.CanUpdate;
            MountSealUpgradeItem_Sprite.spriteName = null;
            MountSealUpgradeItemNum_Label.text = null;
            MountSealUpgradeItem_Btn.Hide();
            MountSealUpgradeItem2_Sprite.spriteName = null;
            MountSealUpgradeItemNum2_Label.text = null;
            MountSealUpgradeItem2_Btn.Hide();
            return;
        }
        else if (materialExit && material2Exit)
        {
            // Held counts come from the host pack set, and each label reads held/needed, for
            // example 3/5.
            MaterialNum = UEGlobal.GetHostPackSet().GetItemNum((uint)config.info[Index].id, true);
            Material2Num = UEGlobal.GetHostPackSet().GetItemNum((uint)config.info[Index].id2, true);

            UEUITools.SetSpriteName(MountSealUpgradeItem_Sprite, UIUtility.GetIconName(material.item_prop.icon_path));
            UEUITools.SetSpriteName(MountSealUpgradeItem2_Sprite, UIUtility.GetIconName(material2.item_prop.icon_path));

            MountSealUpgradeItemNum_Label.text = MaterialNum.ToString() + "/" + UseItemNum.ToString();
            MountSealUpgradeItemNum2_Label.text = Material2Num.ToString() + "/" + UseItem2Num.ToString();
            // Both materials must be sufficient. Once they are, both plus buttons are hidden.
            if (MaterialNum >= UseItemNum && Material2Num >= UseItem2Num)
            {
                upGradeBtnstate = UpGradeState.CanUpdate;
                MountSealUpgradeItem_Btn.Hide();
                MountSealUpgradeItem2_Btn.Hide();
            }
            else
            {
                upGradeBtnstate = UpGradeState.NotEnough;
                // A plus button shows only for a material that is short and has a positive price
                // per IsCanFastBuy. A sufficient material hides its button even while the other is
                // short.
                if (MaterialNum < UseItemNum && IsCanFastBuy(itemId))
                {
                    MountSealUpgradeItem_Btn.Show();
                }
                else
                {
                    MountSealUpgradeItem_Btn.Hide();
                }
                if (Material2Num < UseItem2Num && IsCanFastBuy(itemId2))
                {
                    MountSealUpgradeItem2_Btn.Show();
                }
                else
                {
                    MountSealUpgradeItem2_Btn.Hide();
                }
            }
        }

        else if (materialExit && !material2Exit)
        {
            // Only the first id is a material; the same held/needed test applies, and the second
            // row is cleared.
            MaterialNum = UEGlobal.GetHostPackSet().GetItemNum((uint)config.info[Index].id, true);
            UEUITools.SetSpriteName(MountSealUpgradeItem_Sprite, UIUtility.GetIconName(material.item_prop.icon_path));
            MountSealUpgradeItemNum_Label.text = MaterialNum.ToString() + "/" + UseItemNum.ToString();
            if (MaterialNum >= UseItemNum)
            {
                upGradeBtnstate = UpGradeState.CanUpdate;
                MountSealUpgradeItem_Btn.Hide();
            }
            else
            {
                upGradeBtnstate = UpGradeState.NotEnough;
                if (IsCanFastBuy(itemId))
                {
                    MountSealUpgradeItem_Btn.Show();
                }
                else
                {
                    MountSealUpgradeItem_Btn.Hide();
                }
            }
            MountSealUpgradeItem2_Sprite.spriteName = null;
            MountSealUpgradeItemNum2_Label.text = null;
            MountSealUpgradeItem2_Btn.Hide();
        }
        else if (!materialExit && material2Exit)
        {

            // Only the second id is a material; the same held/needed test applies, and the first
            // row is cleared.
            Material2Num = UEGlobal.GetHostPackSet().GetItemNum((uint)config.info[Index].id2, true);
            UEUITools.SetSpriteName(MountSealUpgradeItem2_Sprite, UIUtility.GetIconName(material2.item_prop.icon_path));
            MountSealUpgradeItemNum2_Label.text = Material2Num.ToString() + "/" + UseItem2Num.ToString();
            if (Material2Num >= UseItem2Num)
            {
                MountSealUpgradeItem2_Btn.Hide();
                upGradeBtnstate = UpGradeState.CanUpdate;
            }
            else
            {
                upGradeBtnstate = UpGradeState.NotEnough;
                if (IsCanFastBuy(itemId2))
                {
                    MountSealUpgradeItem2_Btn.Show();
                }
                else
                {
                    MountSealUpgradeItem2_Btn.Hide();
                }
            }
            MountSealUpgradeItem_Sprite.spriteName = null;
            MountSealUpgradeItemNum_Label.text = null;
            MountSealUpgradeItem_Btn.Hide();
        }
    }

    //显示升级按钮
    void RefreshUpgradeBtn()
    {
        // Full hides the button and shows the full-level node. CanUpdate and NotEnough both show
        // the button, since NotEnough is reported on click. Unknown hides both.
        if (MountSealUpgrade_Btn == null || FullLevel_Node == null)
        {
            return;
        }
        switch (upGradeBtnstate)
        {
            case UpGradeState.Full:
                MountSealUpgrade_Btn.Hide();
                FullLevel_Node.SetActive(true);
                break;
            case UpGradeState.CanUpdate:
            case UpGradeState.NotEnough:
                FullLevel_Node.SetActive(false);
                MountSealUpgrade_Btn.Show();
                break;
            case UpGradeState.Unknown:
                FullLevel_Node.SetActive(false);
                MountSealUpgrade_Btn.Hide();
                break;
        }
    }
    //没有选择坐骑饰品Slot
    void RefreshSelectSlotToEmpty()
    {

        // Blanks the detail area. It hides the attribute node and halo, clears the labels and
        // material rows, hides the upgrade button, resets SelectSlotItem to quality 0 with no gem,
        // and empties both bars. It changes neither upGradeBtnstate nor mSlot.
        if (Attribute_Node != null)
        {
            Attribute_Node.SetActive(false);
        }
        if (MountSealUpgradeSlotHalo != null)
        {
            MountSealUpgradeSlotHalo.SetActive(false);
        }
        // Beyond this guard, the second material widgets and SelectSlotItem must also be bound, as
        // they are used below without checks.
        if (MountSealAddOn1_Label == null
            || MountSealAddOn2_Label == null
            || MountSealAddOn3_Label == null
            || MountSealAddon4_Label == null
            || MountSealUpgradeItem_Sprite == null
            || MountSealUpgradeItemNum_Label == null
            || MountSealUpgrade_Btn == null
            || MountSealUpgradeItem_Btn == null)
        {
            return;
        }

        MountSealAddOn1_Label.text = null;
        MountSealAddOn2_Label.text = null;
        MountSealAddOn3_Label.text = null;
        MountSealAddon4_Label.text = null;
        MountSealUpgradeItem_Sprite.spriteName = null;
        MountSealUpgradeItemNum_Label.text = null;
        MountSealUpgradeItem_Btn.Hide();
        MountSealUpgradeItem2_Sprite.spriteName = null;
        MountSealUpgradeItemNum2_Label.text = null;
        MountSealUpgradeItem2_Btn.Hide();
        MountSealUpgrade_Btn.Hide();
        SelectSlotItem.Init(0, 0);
        SelectSlotItem.SetGemId(0);
        // A size of 0 leaves both bars empty, and both level labels show 0.
        RefreshSlotLevel(0, 0, 0);
    }

    //刷新左下进度条 一个进度条，一个图标进度
    void RefreshSlotLevel(int level, int activeLevel, int cultivateSize)
    {
        // The upgrade bar shows level/cultivateSize and the active bar shows
        // activeLevel/cultivateSize. Example: level 3, active 2 and size 5 give fills of 0.6 and
        // 0.4. A size of 0 gives 0 instead of dividing by zero.
        if (UpgradeSlider != null)
        {
            float percent = 0.0f;
            if (cultivateSize != 0)
            {
                percent = (float)level / (float)cultivateSize;
            }
            UpgradeSlider.fillAmount = percent;
        }

        if (ActiveSlider != null)
        {
            float percent = 0.0f;
            if (cultivateSize != 0)
            {
                percent = (float)activeLevel / (float)cultivateSize;
            }
            ActiveSlider.fillAmount = percent;
        }
        if (CurrentLevel != null)
        {
            // Current and max numbers share the MOUNT_SEAL_LEVEL format.
            CurrentLevel.text = string.Format(UEGlobal.GetString("MOUNT_SEAL_LEVEL"), level);
        }
        if (MaxLevel != null)
        {
            MaxLevel.text = string.Format(UEGlobal.GetString("MOUNT_SEAL_LEVEL"), cultivateSize);
        }
    }

    // 当饰品品质提升的时候，需要刷新左侧已经洗取了饰品的坐骑的face icon和对应的右侧坐骑饰品Slot
    void RefreshWhenQualityUp()
    {
        // After a quality rise, rebuilds the selected mount's list row and the slot cell at mSlot
        // from current data, then redraws the detail area. If the row or cell is not found,
        // nothing is redrawn, including the detail area.
        UEHostMount.MountInfo.UnLockMount mountInfo = mMount.GetUnlockMountInfo(mCurSelMountID);

        if (LeftScrollView != null)
        {
            int actIndex = -1;
            if (mountMan != null)
            {
                // Returns 0 when the mount is not in the list, in which case the first row is
                // rebuilt with its own data.
                actIndex = GetCellIndexByMountId(mCurSelMountID);
                if (actIndex >= 0 && actIndex < LeftScrollView.GetCellCount())
                {
                    DlgGridCell actCell = LeftScrollView.GetCell(actIndex);
                    DlgMountSealUpgradeCell actSealCell = actCell as DlgMountSealUpgradeCell;
                    if (actSealCell != null
                        && typeMountData != null
                        && typeMountData.Count > 0
                        && actIndex >= 0 && actIndex < typeMountData.Count)
                    {
                        actSealCell.Init(actIndex, typeMountData[actIndex]);

                        if (MountEquipSlotGridView != null && mSlot >= 0 && mSlot < MountEquipSlotGridView.GetCellCount())
                        {
                            DlgGridCell mountEquipSlotGridViewCell = MountEquipSlotGridView.GetCell(mSlot);
                            if (mountEquipSlotGridViewCell != null)
                            {
                                // Reuses the grid's create handler to refresh that one cell in
                                // place rather than rebuilding the grid.
                                OnCreateMountEquipSlotCell(mountEquipSlotGridViewCell, mSlot);
                                RefreshSelectSlotUpgradeInfo();
                            }
                        }
                    }
                }
            }
        }
    }

    //检查快速购买开关是否打开
    bool IsCanFastBuy(int itemId)
    {
        // An item counts as buyable only when the price config exists and gives it a positive
        // price. A missing config, or a price of 0 or less, returns false.
        UEItemPriceConf actItemPrice = UEGlobal.GetItemPriceConf();
        int actPrice = -1;
        if (actItemPrice != null)
        {
            actPrice = actItemPrice.GetPrice(itemId);
        }

        if (actPrice <= 0)
        {
            return false;
        }
        return true;
    }

    //every button callback

    //点击进度条，升级按钮
    void OnUpgradeBtnCallBack()
    {
        // Sends the upgrade request only in CanUpdate. Full and NotEnough show a notice, and
        // Unknown does nothing. The state comes from the last refresh, and material counts are not
        // read again before sending.
        switch (upGradeBtnstate)
        {
            case UpGradeState.Full:
                UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_SEAL_FULL_LEVEL"), DlgTipMan.MessageType.ERROR, false);
                break;
            case UpGradeState.CanUpdate:
                UEC2SCmd.MountEquipSlotUpgrade(mCurSelMountID, mSlot);
                break;
            case UpGradeState.NotEnough:
                UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_SEAL_NOT_ENOUGH"), DlgTipMan.MessageType.ERROR, false);
                break;
            case UpGradeState.Unknown:
                break;
        }
    }

    //点击洗取，跳转到坐骑饰品的界面
    void OnSelectBtnCallBack()
    {
        // Switches the second page to its panel 1, then asks the seal dialog to select the same
        // mount and slot. Each step is skipped when its dialog is not found.
        DlgMountSecondPage actDlgMountSecondPage = UIManager.Instance.GetDialog<DlgMountSecondPage>();
        if (actDlgMountSecondPage != null)
        {
            actDlgMountSecondPage.SelectPanelOnlySecondLevel(1);
        }

        DlgMountSeal actMountSealDlg = UIManager.Instance.GetDialog<DlgMountSeal>();
        if (actMountSealDlg != null)
        {
            actMountSealDlg.SelectSlot(mCurSelMountID, mSlot);
        }
    }

    //点击洗取的第一个材料的加号
    void OnUpgradeItemBtnCallBack()
    {
        // Opens the buy dialog for the first material of the next step. cultivate_num equals the
        // clamped level, so info[cultivate_num] is the entry SetUpgradeItem showed. Nothing opens
        // at full level, where cultivate_num equals cultivate_size, or for an out-of-range slot.
        UEHostMount.MountInfo.UnLockMount mountInfo = mMount.GetUnlockMountInfo(mCurSelMountID);
        if (mountInfo == null || mountInfo.MountEquipId == null || mountInfo.MountEquipId.Length <= mSlot)
        {
            return;
        }

        DATA_TYPE dt;
        MOUNT_CONFIG actMountConfigInfo = UEGlobal.GetDataMan().GetData((uint)mCurSelMountID, ID_SPACE.ID_SPACE_CONFIG, out dt) as MOUNT_CONFIG;
        MOUNT_EQUIP_SLOT_UPGRADE_CONFIG slotUpgrade = null;
        if (actMountConfigInfo == null)
        {
            return;
        }

        if (actMountConfigInfo != null
            && actMountConfigInfo.mount_slot != null
            && actMountConfigInfo.mount_slot.Length > mSlot)
        {
            slotUpgrade = UEGlobal.GetDataMan().GetData((uint)actMountConfigInfo.mount_slot[mSlot].upgrade_cfg_id, ID_SPACE.ID_SPACE_CONFIG, out dt) as MOUNT_EQUIP_SLOT_UPGRADE_CONFIG;
        }

        if (slotUpgrade == null)
        {
            return;
        }

        int cultivateLevelIndex = mountInfo.cultivate_num[mSlot];
        if (cultivateLevelIndex >= 0 && cultivateLevelIndex < slotUpgrade.cultivate_size)
        {
            DlgGeneralItemBuy actGeneralItemBuy = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>(false);
            if (actGeneralItemBuy != null)
            {
                actGeneralItemBuy.InitData((uint)slotUpgrade.info[cultivateLevelIndex].id, -1);
            }
        }
    }

    //跳转到购买界面
    void OnUpgradeItem2BtnCallBack()
    {
        // Same lookup as the first material's handler, but opens the buy dialog for id2 of the
        // same step.
        UEHostMount.MountInfo.UnLockMount mountInfo = mMount.GetUnlockMountInfo(mCurSelMountID);
        if (mountInfo == null || mountInfo.MountEquipId == null || mountInfo.MountEquipId.Length <= mSlot)
        {
            return;
        }

        DATA_TYPE dt;
        MOUNT_CONFIG actMountConfigInfo = UEGlobal.GetDataMan().GetData((uint)mCurSelMountID, ID_SPACE.ID_SPACE_CONFIG, out dt) as MOUNT_CONFIG;
        MOUNT_EQUIP_SLOT_UPGRADE_CONFIG slotUpgrade = null;
        if (actMountConfigInfo == null)
        {
            return;
        }

        if (actMountConfigInfo != null
            && actMountConfigInfo.mount_slot != null
            && actMountConfigInfo.mount_slot.Length > mSlot)
        {
            slotUpgrade = UEGlobal.GetDataMan().GetData((uint)actMountConfigInfo.mount_slot[mSlot].upgrade_cfg_id, ID_SPACE.ID_SPACE_CONFIG, out dt) as MOUNT_EQUIP_SLOT_UPGRADE_CONFIG;
        }

        if (slotUpgrade == null)
        {
            return;
        }

        int cultivateLevelIndex = mountInfo.cultivate_num[mSlot];
        if (cultivateLevelIndex >= 0 && cultivateLevelIndex < slotUpgrade.cultivate_size)
        {
            DlgGeneralItemBuy actGeneralItemBuy = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>(false);
            if (actGeneralItemBuy != null)
            {
                actGeneralItemBuy.InitData((uint)slotUpgrade.info[cultivateLevelIndex].id2, -1);
            }
        }
    }

    //点击进阶，第一个材料的详细信息
    void OnUpgradeItem1IcoBtnCallBack()
    {
        // Shows the hover for the first material of the next step. -100 marks a slot outside
        // MountEquipId, which then fails the negative check and only logs an error.
        int actCultivateLevelIndex = -100;
        DATA_TYPE dt;
        MOUNT_CONFIG actMountConfigInfo = null;
        MOUNT_EQUIP_SLOT_UPGRADE_CONFIG slotUpgrade = null;
        UEHostMount.MountInfo.UnLockMount mountInfo = mMount.GetUnlockMountInfo(mCurSelMountID);
        if (mountInfo != null)
        {
            if (mSlot >= 0 && mSlot < mountInfo.MountEquipId.Length)
            {
                actCultivateLevelIndex = mountInfo.cultivate_num[mSlot];
            }
            if (actCultivateLevelIndex < 0)
            {
                BelraVex.UELogMan.LogError("slot level small than 0. The mount ID is :" + mountInfo.MountID + ". The Slot index is: " + mSlot, BelraVex.LoggerFile.LF_DEFAULT);
                return;
            }
            actMountConfigInfo = UEGlobal.GetDataMan().GetData((uint)mountInfo.MountID, ID_SPACE.ID_SPACE_CONFIG, out dt) as MOUNT_CONFIG;
            if (actMountConfigInfo == null)
            {
                BelraVex.UELogMan.LogError("cannot find the Mount Template with Tid:" + mountInfo.MountID, BelraVex.LoggerFile.LF_DEFAULT);
                return;
            }
            if (actMountConfigInfo != null
                && actMountConfigInfo.mount_slot != null
                && actMountConfigInfo.mount_slot.Length > mSlot)
            {
                slotUpgrade = UEGlobal.GetDataMan().GetData((uint)actMountConfigInfo.mount_slot[mSlot].upgrade_cfg_id, ID_SPACE.ID_SPACE_CONFIG, out dt) as MOUNT_EQUIP_SLOT_UPGRADE_CONFIG;
            }
            // An index equal to or above cultivate_size means full level, so no hover is shown.
            if (actCultivateLevelIndex < slotUpgrade.cultivate_size)
            {
                int actItemId = slotUpgrade.info[actCultivateLevelIndex].id;
                UIUtility.ShowIvtrItemHover((uint)actItemId, DlgEquipHover.From.Other);
            }
        }
    }

    //点击进阶，第二个材料的详细信息
    void OnUpgradeItem2IcoBtnCallBack()
    {
        // Same lookup as the first icon handler, but shows the hover for id2 of the same step.
        int actCultivateLevelIndex = -100;
        DATA_TYPE dt;
        MOUNT_CONFIG actMountConfigInfo = null;
        MOUNT_EQUIP_SLOT_UPGRADE_CONFIG slotUpgrade = null;
        UEHostMount.MountInfo.UnLockMount mountInfo = mMount.GetUnlockMountInfo(mCurSelMountID);
        if (mountInfo != null)
        {
            if (mSlot >= 0 && mSlot < mountInfo.MountEquipId.Length)
            {
                actCultivateLevelIndex = mountInfo.cultivate_num[mSlot];
            }
            if (actCultivateLevelIndex < 0)
            {
                BelraVex.UELogMan.LogError("slot level small than 0. The mount ID is :" + mountInfo.MountID + ". The Slot index is: " + mSlot, BelraVex.LoggerFile.LF_DEFAULT);
                return;
            }
            actMountConfigInfo = UEGlobal.GetDataMan().GetData((uint)mountInfo.MountID, ID_SPACE.ID_SPACE_CONFIG, out dt) as MOUNT_CONFIG;
            if (actMountConfigInfo == null)
            {
                BelraVex.UELogMan.LogError("cannot find the Mount Template with Tid:" + mountInfo.MountID, BelraVex.LoggerFile.LF_DEFAULT);
                return;
            }
            if (actMountConfigInfo != null
                && actMountConfigInfo.mount_slot != null
                && actMountConfigInfo.mount_slot.Length > mSlot)
            {
                slotUpgrade = UEGlobal.GetDataMan().GetData((uint)actMountConfigInfo.mount_slot[mSlot].upgrade_cfg_id, ID_SPACE.ID_SPACE_CONFIG, out dt) as MOUNT_EQUIP_SLOT_UPGRADE_CONFIG;
            }
            if (actCultivateLevelIndex < slotUpgrade.cultivate_size)
            {
                int actItemId = slotUpgrade.info[actCultivateLevelIndex].id2;
                UIUtility.ShowIvtrItemHover((uint)actItemId, DlgEquipHover.From.Other);
            }
        }
    }

    /// <summary>
    /// Plays the upgrade effect under EffectNode and then the selected slot cell's own effect. It
    /// needs all three managers, and skips the cell effect when mSlot is outside the grid or the
    /// cell has no DlgMountEquipSlotItem.
    /// </summary>
    public void PlayMountEquipEffect()
    {
        if (mMount != null && sealMan != null && mountMan != null)
        {
            UEGlobal.AddUIEffect(UpgradeEffectPath, EffectNode, null);

            if (MountEquipSlotGridView != null && mSlot >= 0 && mSlot < MountEquipSlotGridView.GetCellCount())
            {
                DlgGridCell actCell = MountEquipSlotGridView.GetCell(mSlot);
                if (actCell != null)
                {
                    DlgMountEquipSlotItem actSlotCell = actCell.GetComponent<DlgMountEquipSlotItem>();

                    if (actSlotCell != null)
                    {
                        actSlotCell.PlayEffect();
                    }
                }
            }
        }
    }
}
