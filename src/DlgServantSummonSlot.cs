/*
 * Child view of five summon slots, shared by several servant panels; the parent's type changes
 * what a tap does. OnCreateServantCell fills slots below SummonLocationNum from the summoned list
 * and builds the rest as locked. OnSelectServantCell branches on lock state, emptiness and
 * ParentPanel type. It can unlock a slot after a confirmation box, open the collection, recall a
 * servant, show its info or switch the equipment view.
 */
using UnityEngine;
using System;

using DataElement = DataMan.DataElement;
using DataTable = DataMan.DataTable;

public class DlgServantSummonSlot : DlgChild
{
    public DlgGridView ServantFightView;

	public override void OnInit()
    {
    	base.OnInit ();

        // The cell count is fixed at five whatever SummonLocationNum is; slots beyond it are built
        // as locked.
        ServantFightView.Init(5, OnCreateServantCell, OnSelectServantCell);
    }

    public void UpdateView()
    {
        if(UEGlobal.GetHostServant() != null)
        {
            ServantFightView.UpdateView(-1);
        }
    }

    private void OnCreateServantCell(DlgGridCell cell, int index)
    {
        DlgServantCell servantCell = cell as DlgServantCell;

        if (servantCell != null && UEGlobal.GetHostServant() != null)
        {
            // Example: with SummonLocationNum 3, indices 0 to 2 take the summoned servant at that
            // position, and indices 3 and 4 are initialised with no item as locked.
            if (index < UEGlobal.GetHostServant().SummonLocationNum)
            {
                UEHostServant.ServantItem item = UEGlobal.GetHostServant().GetSummonServant(index);

                servantCell.Init(item, false);
            }
            else
            {
                servantCell.Init(null, true);
            }

            // The summon sign is shown only inside the collection panel and only for a cell
            // holding a summoned servant.
            if (ParentPanel is DlgServantCollection)
            {
                Transform trans = servantCell.GetCellComponent<Transform>((int)DlgServantCell.ControlIndex.SUMMON_SIGN);

                if (trans != null)
                {
                    trans.gameObject.SetActive(servantCell.IsSummoned());
                }
            }
        }
    }

    private void OnSelectServantCell(DlgGridCell cell, int index)
    {
        DlgServantCell servantCell = cell as DlgServantCell;

        // Slots must unlock in order. With 3 unlocked, index 3 goes on to the unlock flow, while
        // index 4 is refused with a notice naming slot 3 + 1 = 4.
        if (UEGlobal.GetHostServant() != null && index > UEGlobal.GetHostServant().SummonLocationNum)
        {
            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("SERVANT_UMLOCK_IN_ORDER"), UEGlobal.GetHostServant().SummonLocationNum + 1), DlgTipMan.MessageType.ERROR);
            return;
        }

        if (servantCell != null)
        {
            if (servantCell.IsLocked && UEGlobal.GetHostServant() != null)
            {
                // The slot's level requirement must be met before the cost confirmation box
                // appears.
                if (UIUtility.CheckPlayerLevel(UEGlobal.GetHostServant().GetUnlockSummonLocationRequireLevel(index), true))
                {

                    string msg = string.Format(UEGlobal.GetString("SERVANT_SUMMON_SLOT_UMLOCK"), UEGlobal.GetHostServant().GetUnlockSummonLocationCost());

                    // Only the OK button in the box sends the unlock command, which carries no
                    // slot index.
                    UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, msg, string.Empty, UnlockSlotCallback);
                }
            }
           else if (servantCell.IsEmptySlot())
            {
                DlgServantPropertyMain dlg = UEGlobal.GetUIMan().GetDialog<DlgServantPropertyMain>();

                if (dlg != null)
                {
                    dlg.ShowCollect();
                }
            }
            else if (ParentPanel is DlgServantCollection)
            {
                if (servantCell.Item != null && servantCell.Item.BaseConf != null)
                {
                    // Recall is refused while any equip slot of the servant is occupied.
                    for (int i = 0; i < servantCell.Item.Equips.Length; i++)
                    {
                        if (servantCell.Item.Equips[i] != null)
                        {
                            UEGlobal.ShowNotify(UEGlobal.GetString("SERVANT_COLLECTION_UNLAY_EQUIP"), DlgTipMan.MessageType.ERROR);

                            return;
                        }
                    }

                    UEHostCoolTime coolTime = UEGlobal.GetCoolTimeMan();

                    if (coolTime == null)
                    {
                        return;
                    }

                    UEHostCoolTime.CoolTime time = coolTime.GetCoolTime(UEHostCoolTime.CoolTimeType.CT_SERVANT);

                    // The same servant cool-time gate as summoning; a tap during it does nothing.
                    if (time == null || time.CurTime > 0)
                    {
                        return;
                    }

                    if (UEGlobal.GetHostServant() != null)
                    {
                        UEGlobal.GetHostServant().RequestRecallServant(servantCell.Item.BaseConf.id);
                    }

                    DlgServantCollection collection = ParentPanel as DlgServantCollection;

                    if (collection != null && UEGlobal.GetHostServant() != null)
                    {
                        // Animates from this slot to the servant's position in the activated list,
                        // looked up by item ID.
                        collection.PlayTweenCell(index, UEGlobal.GetHostServant().GetActivedServantIndex(servantCell.Item.GetID()), false);
                    }
                }
            }
            else if (ParentPanel is DlgServantMain)
            {
                DlgServantInfo dlg = UEGlobal.GetUIMan().OpenDialog<DlgServantInfo>(false);

                if (dlg != null)
                {
                    dlg.UpdateView(servantCell.Item, false);
                }
            }
            else if (ParentPanel is DlgServantEquip)
            {
                DlgServantEquip equip = ParentPanel as DlgServantEquip;

                if (equip != null)
                {
                    equip.UpdateView(servantCell.Item);
                }
            }
        }
    }

    /// <summary>
    /// Box callback; any button other than OK leaves the slot locked.
    /// </summary>
    private void UnlockSlotCallback(DlgMsgBox.MB_BUTTON whickBtn, System.Object info1 = null, System.Object info2 = null, System.Object info3 = null)
    {
        if (whickBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            UEC2SCmd.CmdSummonLocationUnlock();
        }
    }

    /// <summary>
    /// Selects the first of slots 0 to 4 holding a summoned servant. Does nothing when none does or
    /// there is no host servant.
    /// </summary>
    public void SelectFirstServant()
    {
        UEHostServant.ServantItem summoningServant = null;

        int index = -1;

        for (int i = 0; i < 5; i++)
        {
            summoningServant = UEGlobal.GetHostServant() != null ? UEGlobal.GetHostServant().GetSummonServant(i) : null;

            if (summoningServant != null)
            {
                index = i;
                break;
            }
        }

        if (index >= 0 && ServantFightView != null)
        {
            ServantFightView.SelectCell(index, true);
        }
    }
}
