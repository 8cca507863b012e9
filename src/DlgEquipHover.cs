/*
 * Drives the equipment tooltip and its sub-dialogs: message, compare, link, operation buttons,
 * suit info and pack list. Init checks that an item shown from a pack slot is still there, records
 * where the hover was opened from, and calls UpdateEquip. UpdateEquip shows, hides and fills each
 * sub-dialog according to that source and to whether the update came from the equipment list. It
 * also records whether the compare and suit dialogs were visible before and after, and on later
 * updates plays a tween only when one of them appears or disappears. The first display instead
 * plays PlayInitTween.
 */
using System.Collections.Generic;

public class DlgEquipHover : DlgPanel
{
    /// <summary>
    /// Where the hover was opened from; it decides which buttons and side panels appear.
    /// </summary>
    public enum From
    {
        Equipment,
        EquipPack,
        DlgEquip,
        OtherOwnEquip,
        Other,
    }

    /// <summary>
    /// The numeric value of each member is the group id given to UEUITools.PlayTween, so member
    /// order is significant.
    /// </summary>
    public enum TweenGroupID
    {
        None,
        InitAll,
        InitAllWithoutSuit,
        InitAllWithoutPack,
        InitAllWithoutBoth,
        ShowSuitWithPack,
        ShowSuitWithoutPack,
        HideSuitWithPack,
        HideSuitWithoutPack,
        ShowCompare,
    }

    /// <summary>
    /// Equip being shown; DestEquip is the counterpart found by UIUtility.GetDestEquip for
    /// comparison.
    /// </summary>
    public UEIvtrEquip CurEquip;

    public UEIvtrEquip DestEquip;

    private EQUIPMENT_SLOT mEquipmentSlot;

    private From mFrom;

    private UIDataIvtrItem mItemData;

    /// <summary>
    /// Pack slot passed to the operation and pack sub-dialogs; Init defaults it to -1, UpdateEquip
    /// to 0.
    /// </summary>
    private int mEquipPackSlot;

    /// <summary>
    /// For DlgEquip with a slot, it returns without showing anything if the pack item at that slot
    /// is no longer the same object. Otherwise the suit panel is hidden first and UpdateEquip runs
    /// with isInit set, so only PlayInitTween animates.
    /// </summary>
    public void Init(UEIvtrEquip curEquip, From from, EQUIPMENT_SLOT equipmentSlot = EQUIPMENT_SLOT.INVALID, int equipPackSlot = -1)
    {
        //装备背包显示的，或者DlgEquip显示的，要做额外检查
        if (equipPackSlot >= 0)
        {
            if(from == From.DlgEquip)
            {
                //如果背包该位置上的装备被拿走了，就不显示了
                UEInventory equipPack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK);
                if(equipPack != null)
                {
                    UEIvtrItem item = equipPack.GetItem(equipPackSlot, false);
                    if(item!=curEquip)
                    {
                        return;
                    }
                }
            }
        }

        mEquipmentSlot = equipmentSlot;
        mEquipPackSlot = equipPackSlot;
        mFrom = from;
        List<UIDataIvtrItem> lstIvtrEquip = UIDataUtil.GetLstIvtrItem();

        UIDataIvtrItem equipData = null;
        for (int i = 0; i < lstIvtrEquip.Count; i++)
        {
            if (lstIvtrEquip[i].tid == curEquip.Tid)
            {
                equipData = lstIvtrEquip[i];
            }
        }

        DlgEquipHoverSuit suitHover = GetDialog<DlgEquipHoverSuit>();
        if (suitHover != null)
        {
            suitHover.Hide();
        }
        UpdateEquip(curEquip, mFrom == From.Equipment, true, equipPackSlot);
        PlayInitTween();
    }

    /// <summary>
    /// updateFromEquipment is true when the source is Equipment; isInit suppresses the transition
    /// tweens at the end.
    /// </summary>
    public void UpdateEquip(UEIvtrEquip curEquip, bool updateFromEquipment = false,bool isInit=false, int packSlot = 0)
    {
        CurEquip = curEquip;

        //根据装备tid，找到目前装备的，将军印的装备（如果有）。武器、首饰和将军印只显示一个。
        DestEquip = UIUtility.GetDestEquip(CurEquip);

        mEquipPackSlot = packSlot;
        List<UIDataIvtrItem> lstIvtrEquip = UIDataUtil.GetLstIvtrItem();

        // Uses the first entry whose tid matches; it stays null if none match.
        UIDataIvtrItem equipData = null;
        for (int i = 0; i < lstIvtrEquip.Count; i++)
        {
            if (lstIvtrEquip[i].tid == curEquip.Tid)
            {
                equipData = lstIvtrEquip[i];
                break;
            }
        }

        DlgEquipHoverMsg equipHoverMessage = GetDialog<DlgEquipHoverMsg>();
        if (equipHoverMessage != null)
        {
            equipHoverMessage.Init(CurEquip, equipData);
        }

        DlgEquipHoverCompare equipHoverCompare = GetDialog<DlgEquipHoverCompare>();
        bool isShowCompareFirst = false;
        bool isShowCompareSecond = false;

        // The compare panel is only touched when the message panel exists. It is hidden for
        // updates from equipment, otherwise filled with CurEquip against DestEquip; its visibility
        // is captured before and after.
        if (equipHoverCompare != null)
        {
            isShowCompareFirst = equipHoverCompare.IsShow();
            if (equipHoverMessage != null)
            {
                if (updateFromEquipment)
                {
                    equipHoverCompare.Hide();
                }
                else
                {
                    equipHoverCompare.Show();
                    equipHoverCompare.Init(CurEquip, DestEquip);
                }
            }
            isShowCompareSecond = equipHoverCompare.IsShow();
        }

        DlgItemHoverLink equipHoverLink = GetDialog<DlgItemHoverLink>();
        // Show is passed true only for updates from equipment whose source is Other or Equipment,
        // and false in every other case.
        if (equipHoverLink != null)
        {
            equipHoverLink.Init(curEquip, equipData);
            if (updateFromEquipment)
            {
                if (mFrom == From.Other || mFrom == From.Equipment)
                {
                    equipHoverLink.Show(true);
                }
                else
                {
                    equipHoverLink.Show(false);
                }
            }
            else
            {
                equipHoverLink.Show(false);
            }
        }

        // Equipment shows only put-on, or hides the buttons for updates from equipment. EquipPack
        // and DlgEquip show all buttons, dropping auction unless CanBeAuctioned is true and
        // UEGlobal.IsLimited(30) is false. Other hides them, and OtherOwnEquip shows put-on and
        // decompose.
        DlgEquipHoverOperation equipHoverOperaiton = GetDialog<DlgEquipHoverOperation>();
        if (equipHoverOperaiton != null)
        {
            equipHoverOperaiton.SetEquipPackSlot(mEquipPackSlot, (int)mEquipmentSlot);
            if (mFrom==From.Equipment)
            {
                if (updateFromEquipment)
                {
                    equipHoverOperaiton.Hide();
                }
                else
                {
                    equipHoverOperaiton.Show();
                    equipHoverOperaiton.ShowPutOn();
                }
            }
            else if (mFrom==From.EquipPack || mFrom==From.DlgEquip)
            {
                equipHoverOperaiton.Show();

                if (curEquip.CanBeAuctioned() && !UEGlobal.IsLimited(30))
                {
                    equipHoverOperaiton.ShowAll();
                }
                else
                {
                    equipHoverOperaiton.ShowAllButAuction();
                }
            }
            else if(mFrom==From.Other)
            {
                equipHoverOperaiton.Hide();
            }
            else if(mFrom==From.OtherOwnEquip)
            {
                equipHoverOperaiton.ShowPutOnAndDecompse();
            }

            equipHoverOperaiton.UpdateBtn();
        }

        // Runs after the link, compare and operation settings above, so for From.Other its choices
        // replace theirs.
        HandleShowFromOther();

        bool isShowSuitHoverFirst = false;
        bool isShowSuitHoverSecond = false;

        // The suit panel is needed when the equip has a suite config or its inlaid soul has at
        // least one suit entry.
        bool isInlayed = false;
        if (CurEquip != null && CurEquip.SuiteConfID > 0)
        {
            isInlayed = true;
        }
        if(CurEquip!=null)
        {
            UEIvtrEquipSoul soul = curEquip.GetInlayEquipSoul();
            if (soul != null)
            {
                List<SuiteInfo> suiteInfoList = soul.GetSuitProp();
                if (suiteInfoList != null && suiteInfoList.Count > 0)
                {
                    isInlayed = true;
                }
            }
        }
        DlgEquipHoverSuit suitHover = GetDialog<DlgEquipHoverSuit>();
        if (suitHover != null)
        {
            isShowSuitHoverFirst = suitHover.IsShow();
            if (isInlayed)
            {
                // Suite descriptions are set only for a suite config, while soul suite info is set
                // in both cases.
                if (CurEquip.SuiteConfID > 0)
                {
                    string suiteDescription;
                    string[] addonActive, addonInactive;
                    CurEquip.GetSuiteEquipDesc(out suiteDescription, out addonActive, out addonInactive);
                    suitHover.SetAddonEquipDescs(suiteDescription, addonActive, addonInactive);
                }
                suitHover.SetSoulSuiteInfo(CurEquip);
                suitHover.Show();
            }
            else
            {
                suitHover.Hide();
            }
            isShowSuitHoverSecond = suitHover.IsShow();
        }

        // The pack list is shown for Equipment and for EquipPack or DlgEquip, which also select
        // the hovered pack slot; any other source hides it.
        DlgEquipHoverPack equipHoverPack = GetDialog<DlgEquipHoverPack>();
        if (equipHoverPack != null)
        {
            if(mFrom==From.Equipment)
            {
                equipHoverPack.Show();
                equipHoverPack.Init(mEquipmentSlot);
            }
            else if(mFrom==From.EquipPack || mFrom==From.DlgEquip)
            {
                equipHoverPack.Show();
                equipHoverPack.Init(mEquipmentSlot);
                equipHoverPack.SelectEquip(mEquipPackSlot);
            }
            else
            {
                equipHoverPack.Hide();
            }
        }

        // Compare animates only when it appears. The suit tween plays on appearance or
        // disappearance, picking the variant by pack visibility: suit hidden before, shown after,
        // with the pack visible plays ShowSuitWithPack.
        if (!isInit)
        {
            if (!isShowCompareFirst && isShowCompareSecond)
            {
                PlayTween(TweenGroupID.ShowCompare);
            }
            bool packIsShow = false;
            equipHoverPack = GetDialog<DlgEquipHoverPack>();
            if (equipHoverPack != null)
            {
                packIsShow = equipHoverPack.IsShow();
            }
            if (packIsShow)
            {
                if (!isShowSuitHoverFirst && isShowSuitHoverSecond)
                {
                    PlayTween(TweenGroupID.ShowSuitWithPack);
                }
                else if (isShowSuitHoverFirst && !isShowSuitHoverSecond)
                {
                    PlayTween(TweenGroupID.HideSuitWithPack);
                }

            }
            else
            {
                if (!isShowSuitHoverFirst && isShowSuitHoverSecond)
                {
                    PlayTween(TweenGroupID.ShowSuitWithoutPack);
                }
                else if (isShowSuitHoverFirst && !isShowSuitHoverSecond)
                {
                    PlayTween(TweenGroupID.HideSuitWithoutPack);
                }
            }
        }
    }


    /// <summary>
    /// Picks one of four opening tween groups from the current visibility of the suit and pack
    /// panels.
    /// </summary>
    private void PlayInitTween()
    {
        bool isSuitShow = false;
        bool isPackShow = false;
        DlgEquipHoverPack equipHoverPack = GetDialog<DlgEquipHoverPack>();
        if (equipHoverPack != null)
        {
            isPackShow = equipHoverPack.IsShow();
        }

        DlgEquipHoverSuit suitHover = GetDialog<DlgEquipHoverSuit>();
        if (suitHover != null)
        {
            isSuitShow = suitHover.IsShow();
        }

        if (isSuitShow && isPackShow)
        {
            PlayTween(TweenGroupID.InitAll);
        }
        else if (!isSuitShow && isPackShow)
        {
            PlayTween(TweenGroupID.InitAllWithoutSuit);
        }
        else if (isSuitShow && !isPackShow)
        {
            PlayTween(TweenGroupID.InitAllWithoutPack);
        }
        else
        {
            PlayTween(TweenGroupID.InitAllWithoutBoth);
        }

    }

    /// <summary>
    /// Applies only to From.Other and only when compare, operation and link panels all exist. With
    /// detail data ready it shows compare and the switch button and turns the link off; otherwise
    /// it shows only the link.
    /// </summary>
    private void HandleShowFromOther()
    {
        if(mFrom!=From.Other)
        {
            return;
        }

        DlgEquipHoverCompare compare = GetDialog<DlgEquipHoverCompare>();
        if (compare==null)
        {
            return;
        }

        DlgEquipHoverOperation op = GetDialog<DlgEquipHoverOperation>();
        if (op == null)
        {
            return;
        }

        DlgItemHoverLink link = GetDialog<DlgItemHoverLink>();
        if (link == null)
        {
            return;
        }

        //装备详细的数据的本质是  物品信息查询 
        if(CurEquip.DetailDataReady)
        {
            link.Show(false);
            compare.Show(true);
            op.Show(true);
            op.ShowSwitch();
        }
        else
        {
            link.Show(true);
            compare.Show(false);
            op.Hide();
        }
    }

    /// <summary>
    /// Plays the tween group on this dialog's GameObject using the enum's numeric value.
    /// </summary>
    public void PlayTween(TweenGroupID groupId)
    {
        UEUITools.PlayTween(gameObject, (int)groupId);
    }
}
