/*
 * Confirmation dialog for a pending recast: it shows the equipment's current attribute text beside
 * the recast result and sends the player's choice. SetRecastItem must be called first; it loads
 * the item from the given pack slot and fills both grids, each list being base properties followed
 * by addons. Both buttons send the same command for the stored slot and template id and differ
 * only in the accept flag.
 */
using System;
using System.Collections.Generic;

public class DlgEquipRecastConfirm : DlgPanel
{
    // cancel button 
    public DlgButton CancelBtn;

    // confirm button
    public DlgButton ConfirmBtn;

    // attributes before changed
    public DlgGridView OldAttriView;

    // attribute after changed
    public DlgGridView NewAttriView;

    /// <summary>
    /// Set by SetRecastItem; while it is null, both buttons do nothing.
    /// </summary>
    private UEIvtrEquip mItem;

    private IVTR_TYPE mType;

    private int mSlot;

    private List<string> mOldAttriDesc;

    private List<string> mNewAttriDesc;

    public override void OnPostInit()
    {
        base.OnPostInit();
        if (CancelBtn != null)
        {
            CancelBtn.SetOnClickCallback(new DlgButton.ButtonDelegate(CancelBtnOnClick));
        }
        if (ConfirmBtn != null)
        {
            ConfirmBtn.SetOnClickCallback(new DlgButton.ButtonDelegate(ConfirmBtnOnClick));
        }
    }

    public void SetRecastItem(IVTR_TYPE type, int slot)
    {
        mType = type;
        mSlot = slot;
        UEInventory pack = UEGlobal.GetHostPack(type);
        if (pack != null)
        {
            mItem = pack.GetItem(slot) as UEIvtrEquip;
        }
        if (mItem != null)
        {
            // The base list is extended in place with the addon lines, so grid indexes run through
            // base properties first, then addons.
            mOldAttriDesc = mItem.GetBasePropDesc();
            List<string> addTemp = mItem.GetAddonDesc();
            mOldAttriDesc.AddRange(addTemp);
            if (OldAttriView != null)
            {
                OldAttriView.Init(mOldAttriDesc.Count, new DlgGridViewBase.DelegateCellEvent(OldCellCrate));
                OldAttriView.UpdateView();
            }

            // Built the same way, but with the getters called with true arguments; these lines
            // fill NewAttriView.
            mNewAttriDesc = mItem.GetBasePropDesc(true);
            addTemp = mItem.GetAddonDesc(true, true);
            mNewAttriDesc.AddRange(addTemp);
            if (NewAttriView != null)
            {
                NewAttriView.Init(mNewAttriDesc.Count, new DlgGridViewBase.DelegateCellEvent(NewCellCrate));
                NewAttriView.UpdateView();
            }
        }
    }

    private void OldCellCrate(DlgGridCell cell, int index)
    {
        UILabel attriDesc = cell.GetCellComponent<UILabel>(0);
        if (attriDesc != null)
        {
            attriDesc.text = mOldAttriDesc[index];
        }
    }

    private void NewCellCrate(DlgGridCell cell, int index)
    {
        UILabel attriDesc = cell.GetCellComponent<UILabel>(0);
        if (attriDesc != null)
        {
            attriDesc.text = mNewAttriDesc[index];
        }
    }

    /// <summary>
    /// Sends false to reject the recast, while ConfirmBtnOnClick sends true.
    /// </summary>
    private void CancelBtnOnClick()
    {
        if (mItem != null)
        {
            UEC2SCmd.ConfirmRecastEquip(mType, mSlot, mItem.Tid, false);
        }
    }

    private void ConfirmBtnOnClick()
    {
        if (mItem != null)
        {
            UEC2SCmd.ConfirmRecastEquip(mType, mSlot, mItem.Tid, true);
        }
    }
}
