/*
 * Links a chat message to an inventory item. The serialized content records only the inventory
 * type and slot, while the item object shown on click is held separately in mIvtrItem. The
 * pack-based overloads store a clone of the pack item rather than the item itself.
 */
using System;
using System.Collections.Generic;
public class UELinkIvtrItem : UEEditItemBase
{
    public int slot;
    public IVTR_TYPE type;
    /// <summary>
    /// The item shown by DoLink; UnserializeContent does not set it, so it exists only after
    /// SetItemInfo.
    /// </summary>
    private UEIvtrItem mIvtrItem;

    public UELinkIvtrItem()
        : base(UEEditItemType.IvtrItem)
    {
    }

    public void SetItemInfo(IVTR_TYPE ivrtType, int slot)
    {
        this.type = ivrtType;
        this.slot = slot;
        UEIvtrItem packItem = UEGlobal.GetPackItem(this.type, slot);
        if (packItem != null)
        {
            this.mIvtrItem = packItem.Clone();
        }
    }

    public void SetItemInfo(UEIvtrItem ivtrItem)
    {
        this.mIvtrItem = ivtrItem;
    }

    public override string Serialize()
    {
        return base.Serialize() + string.Format("<{0}|{1}>", (int)this.type, this.slot);
    }

    public override void UnserializeContent(string content)
    {
        base.UnserializeContent(content);
        List<string> list = UEEditItemBase.SplitContent(content);
        if (list.Count >= 4)
        {
            string[] array = list[3].Split(new char[]
            {
                '|'
            });
            if (array != null && array.Length == 2)
            {
                // Type is reset first, so a non-numeric value leaves IVTR_INVALID instead of the
                // old type.
                this.type = IVTR_TYPE.IVTR_INVALID;
                int typeValue;
                if (int.TryParse(array[0], out typeValue))
                {
                    this.type = (IVTR_TYPE)typeValue;
                }
                int.TryParse(array[1], out this.slot);
            }
        }
    }

    public override void DoLink()
    {
        if (this.mIvtrItem != null)
        {
            UIUtility.ShowIvtrItemHover(this.mIvtrItem, DlgEquipHover.From.Other, EQUIPMENT_SLOT.INVALID, -1);
        }
    }

    public static UELinkIvtrItem CreateLinkItem(UEIvtrItem ivtrItem)
    {
        UELinkIvtrItem linkItem = UEEditItemBase.CreateItem(UEEditItemType.IvtrItem) as UELinkIvtrItem;
        if (linkItem != null)
        {
            string name;
            string color;
            // The display name and color come from the chat manager's transform of the item;
            // GetText later wraps the color around the name.
            UEChatMan.TransformItemColorName(ivtrItem, out name, out color);
            linkItem.Name = name;
            linkItem.Color = color;
            linkItem.SetItemInfo(ivtrItem);
            linkItem.CreateContent();
        }
        return linkItem;
    }

    public static UELinkIvtrItem CreateLinkItem(IVTR_TYPE ivrtType, int slot)
    {
        // Returns null when the slot holds no item.
        UEIvtrItem packItem = UEGlobal.GetPackItem(ivrtType, slot);
        if (packItem != null)
        {
            return UELinkIvtrItem.CreateLinkItem(packItem.Clone());
        }
        return null;
    }
}
