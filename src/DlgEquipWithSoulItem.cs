using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A worn piece in the equipment soul page's list: its icon and the icon of the soul inlaid in it.
/// </summary>
public class DlgEquipWithSoulItem : DlgGridCell
{
    public UISprite _icon;
    public UISprite _soulIcon;

    public UEIvtrItem IvtrItem;

    public void SetItem(UEIvtrItem item)
    {
        IvtrItem = item;
        UEIvtrEquip equip = item as UEIvtrEquip;
        UEIvtrEquipSoul soul = equip != null ? equip.GetInlayEquipSoul() : null;
        if (_icon != null)
        {
            _icon.gameObject.SetActive(item != null);
            if (item != null)
            {
                UEUITools.SetSpriteName(_icon, item.GetIconName());
            }
        }
        if (_soulIcon != null)
        {
            _soulIcon.gameObject.SetActive(soul != null);
            if (soul != null)
            {
                UEUITools.SetSpriteName(_soulIcon, soul.GetIconName());
            }
        }
    }
}
