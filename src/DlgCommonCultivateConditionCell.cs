/*
 * Fills one unlock-condition row, where the condition type decides whether an item icon with a
 * hover button or a text description is shown. The progress count is written for every type.
 * SetInfo stores the condition so that the item button's click callback can later look up the same
 * item.
 */
using UnityEngine;

/// <summary>
/// 养成解锁条件的格子
/// </summary>
public class DlgCommonCultivateConditionCell : DlgGridCell
{

    public DlgInventoryItem NeedItem;
    public DlgButton ItemBtn;
    public UILabel DescLabel;
    public UILabel NumLabel;

    private UECultivateUnlockCondition mUnlockCondition;

    public void SetInfo(UECultivateUnlockCondition unlockCondition)
    {
        mUnlockCondition = unlockCondition;
        int cur = 0; int need = 0;
        // Progress comes back through the two ref locals, which both start at 0.
        unlockCondition.GetProgress(ref cur, ref need);
        switch (mUnlockCondition.UType) 
        {
            // Item conditions show the item icon and a button that opens its hover. The
            // description is cleared so that text from an earlier use of this cell does not
            // remain.
            case UECultivateUnlockCondition.UnlockConditionType.Item:
                {
                    
                    if (NeedItem != null)
                    {
                        NeedItem.gameObject.SetActive(true);
                        NeedItem.SetItem(unlockCondition.ItemId);
                    }

                    if (ItemBtn != null)
                    {
                        ItemBtn.Show();
                        ItemBtn.SetOnClickCallback(ItemBtnOnClick);
                    }

                    if (DescLabel != null)
                    {
                        DescLabel.text = string.Empty;
                    }
                }
                break;
            case UECultivateUnlockCondition.UnlockConditionType.Task:
                {
                    if (NeedItem != null)
                    {
                        NeedItem.gameObject.SetActive(false);
                    }
                    
                    if(ItemBtn != null)
                    {
                        ItemBtn.Hide();
                    }

                    if (DescLabel != null)
                    {
                        DescLabel.text = UEGlobal.GetDataMan().GetTextByID(unlockCondition.TaskDesc);
                    }

                    // When the debug setting for showing IDs is on, the raw task id is appended
                    // straight after the description text with no separator.
                    if (UEGlobal.GetConfig().DebugSet.showID)
                    {
                        DescLabel.text += unlockCondition.TaskId;
                    }
                }
                break;
            case UECultivateUnlockCondition.UnlockConditionType.System:
                {
                    if (NeedItem != null)
                    {
                        NeedItem.gameObject.SetActive(false);
                    }
                    
                    if (ItemBtn != null)
                    {
                        ItemBtn.Hide();
                    }
                   
                    if (DescLabel != null)
                    {
                        DescLabel.text = mUnlockCondition.GetUnlockDesc();
                    }
                }
                // A type outside these three cases changes neither the item nor the description,
                // leaving whatever the cell showed before.
                break;
        }



        if (NumLabel != null)
        {
            // Writes current over needed as plain text, e.g. cur 3 and need 5 gives 3/5, for every
            // condition type.
            NumLabel.text = cur + "/" + need;
        }
    }

    private void ItemBtnOnClick()
    {
        if (mUnlockCondition != null)
        {
            // Uses the condition stored by SetInfo, so the hover matches the last condition shown
            // in this cell.
            UIUtility.ShowIvtrItemHover(mUnlockCondition.ItemId, DlgEquipHover.From.Other);
        }
    }
}
