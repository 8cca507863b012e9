using System.Collections.Generic;

/// <summary>
/// The hover of an ordinary item: its description (DlgItemHoverMsg) and, for an item in a pack,
/// the operations on it (DlgItemHoverOperation).
/// </summary>
public class DlgItemHover : DlgPanel
{
    public DlgItemHoverMsg _msg;
    public DlgItemHoverOperation _operation;

    private UEIvtrItem mItem;

    public UEIvtrItem GetItem()
    {
        return mItem;
    }

    /// <summary>
    /// The UI data row of an item template (null when the table has none).
    /// </summary>
    public static UIDataIvtrItem FindItemData(uint tid)
    {
        List<UIDataIvtrItem> lst = UIDataUtil.GetLstIvtrItem();
        if (lst != null)
        {
            for (int i = 0; i < lst.Count; i++)
            {
                if (lst[i] != null && lst[i].tid == tid)
                {
                    return lst[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Shows the item; packIndex is its slot in the current pack (-1: not from a pack).
    /// </summary>
    public void UpdateItem(UEIvtrItem item, int packIndex)
    {
        mItem = item;
        if (item == null)
        {
            return;
        }
        DlgItemHoverMsg msg = _msg != null ? _msg : GetDialog<DlgItemHoverMsg>();
        if (msg != null)
        {
            msg.Show();
            msg.Init(item, FindItemData(item.Tid));
        }
        // the operations only for an item in a pack
        DlgItemHoverOperation operation = _operation != null ? _operation : GetDialog<DlgItemHoverOperation>();
        if (operation != null)
        {
            if (packIndex >= 0)
            {
                operation.Show();
                operation.Init(item, packIndex);
            }
            else
            {
                operation.Hide();
            }
        }
    }
}
