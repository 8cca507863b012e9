/*
 * Fills an item tooltip's name, icon, count, level and description widgets from an inventory item
 * and an optional UI data record. Init is the only entry point. When itemData is present it shows
 * the level, the parsed description and the extra text; when it is absent it hides those widgets.
 * The name, icon and count come from the item in both cases, and each widget is skipped when it is
 * not assigned.
 */
using UnityEngine;

/// <summary>
/// 物品详情消息对话框
/// </summary>
public class DlgItemHoverMsg : DlgChild
{
    // icon
    public DlgInventoryItem InventoryItem;
    
    // 名字
    public UILabel Name;                     

    // 锁定图标
    public UISprite LockIcon;

    // 数量
    public UILabel Num;

    // 等级
    public UILabel Lv;

    // 等级和描述的根节点
    public DlgContainer LvRoot;

    // 描述
    public UILabel Desc;                     

    // 附加描述
    public UILabel ExtraDesc;                

    /// <summary>
    /// A null item returns at once, so every widget keeps whatever the previous call left in it.
    /// </summary>
    public void Init(UEIvtrItem item, UIDataIvtrItem itemData)
    {
        if (item == null)
        {
            return;
        }

        if (itemData != null)
        {
            // 等级
            if (LvRoot != null)
            {
                // LvRoot is shown only for a positive level. For example, level 0 hides LvRoot,
                // yet the Lv label below is still activated and set to "0".
                LvRoot.Show(itemData.level > 0);   
            }

            if (Lv != null)
            {
                Lv.gameObject.SetActive(true);
                Lv.text = itemData.level.ToString();   
            }

            // 描述
            if (Desc != null)
            {
                Desc.gameObject.SetActive(true);
                // The raw description goes through UIUtility.ParseText before it is displayed.
                string str = UIUtility.ParseText(itemData.desc);
                Desc.text = str;
            }

            if (ExtraDesc != null)
            {
                ExtraDesc.gameObject.SetActive(true);
                // Gems build their extra text from the item's own addon properties instead of
                // itemData.extraDesc. The cast relies on ClassID matching the UEIvtrGem type.
                if (item.ClassID == IVTR_ITEMCLASS.ICID_GEM)
                {
                    ExtraDesc.text = ((UEIvtrGem)item).GetAddonPropDesc();
                }
                else
                {
                    ExtraDesc.text = itemData.extraDesc;
                }
            }
        }
        else
        {
            // With no UI data, the level, description and extra-text widgets are hidden, so text
            // from an earlier item does not stay visible.
            if (LvRoot != null)
            {
                LvRoot.Show(false);
            }

            if (Lv != null)
            {
                Lv.gameObject.SetActive(false);
            }

            if (Desc != null)
            {
                Desc.gameObject.SetActive(false);
            }

            if (ExtraDesc != null)
            {
                ExtraDesc.gameObject.SetActive(false);
            }
        }

        // 名字
        if (Name != null)
        {
            // Name, icon and count are set whether or not itemData was given.
            Name.text = item.Name;
            UIUtility.AppendDebugID(Name, item.Tid);
        }

        // 图标
        if (InventoryItem != null)
        {
            InventoryItem.SetItem(item);
        }

        // 数量
        if (Num != null)
        {
            Num.text = item.Count.ToString();
        }
    }
}
