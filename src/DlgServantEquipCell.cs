/*
 * Displays one servant equipment slot in a grid in one of three states: locked, empty, or holding
 * an item with an unequip button. Clicking that button reports the slot number to whatever handler
 * the owner registered through SetUnlayHandler.
 */
using UnityEngine;

public class DlgServantEquipCell : DlgGridCell
{
    public DlgInventoryItem InventoryItem;
    public DlgButton UnlayBtn;
    public DlgContainer NoItemNode;
    public DlgContainer LockNode;
    private UEIvtrItem mItem = null;
    private bool mIsLock = false;
    private System.Action<int> UnlayHandler =null;
    private int mSlot = 0;
    public override void OnInit()
    {
        base.OnInit();
        
        if (null != UnlayBtn)
        {
            UnlayBtn.SetOnClickCallback(OnClickUnlayBtn);
        }
    }

    /// <summary>
    /// In the locked state the item display is cleared and both the empty marker and the unlay
    /// button are hidden, so only the lock node shows. mItem and mSlot keep their previous values.
    /// </summary>
    public void SetLock()
    {
        mIsLock = true;
        if (null != LockNode)
        {
            LockNode.Show();
        }
        if(null != InventoryItem)
        {
            InventoryItem.SetItem(null, -1);
        }
        if (null != NoItemNode)
        {
            NoItemNode.Show(false);
        }
        if (null != UnlayBtn)
        {
            UnlayBtn.Show(false);
        }
    }

    /// <summary>
    /// 是否被锁住
    /// </summary>
    public bool GetLock()
    {
        return mIsLock;
    }

    /// <summary>
    /// Any call here clears the lock. A null item shows the empty marker and hides the unlay
    /// button; a non-null item does the reverse.
    /// </summary>
    public void SetItem(UEIvtrItem item, int slot)
    {
        mIsLock = false;
        mItem = item;
        mSlot = slot;
        if(null != InventoryItem)
        {
            InventoryItem.SetItem(item, -1);
        }

        if (null != NoItemNode)
        {
            NoItemNode.Show(item == null);
        }

        if (null != UnlayBtn)
        {
            UnlayBtn.Show(item != null);
        }

        if (null != LockNode)
        {
            LockNode.Show(false);
        }
    }

    public void SetUnlayHandler(System.Action<int> handler)
    {
        UnlayHandler = handler;
    }
    /// <summary>
    /// Passes the slot stored by the last SetItem call, so the handler receives 0 if SetItem was
    /// never called.
    /// </summary>
    private void OnClickUnlayBtn()
    {
        if (null != UnlayHandler)
        {
            UnlayHandler(mSlot);
        }
    }
}
