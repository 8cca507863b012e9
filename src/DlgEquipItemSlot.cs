using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One gem hole of a piece of equipment: the gem's icon, or the empty hole for id 0.
/// </summary>
public class DlgEquipItemSlot : DlgGridCell
{
    public UISprite _gemIcon;
    public GameObject _emptyNode;

    public uint GemID;

    public void SetGem(uint gemId)
    {
        GemID = gemId;
        UEIvtrItem gem = gemId != 0 ? UEIvtrItem.CreateItem(gemId) : null;
        if (_gemIcon != null)
        {
            _gemIcon.gameObject.SetActive(gem != null);
            if (gem != null)
            {
                UEUITools.SetSpriteName(_gemIcon, gem.GetIconName());
            }
        }
        if (_emptyNode != null)
        {
            _emptyNode.SetActive(gem == null);
        }
    }
}
