/*
 * Fills one property row of the equipment-soul view: the current property's description and icon,
 * an optional preview of the next value, and a marker for a new property.
 */
using UnityEngine;
using ProtoTable;

public class DlgEquipSoulPropCell : MonoBehaviour
{
    public UISprite PropIcon;
    public UILabel DescLabel;
    public GameObject NewSign;
    public GameObject NextNode;
    public UILabel NextLabel;
    public void SetPropInfo(AddonProp curProp, AddonProp nextProp = null, bool isNew = false)
    {
        // A null property shows a default description and a placeholder icon; DescLabel is written
        // without a null check, so it has to be assigned.
        if (curProp == null)
        {
            DescLabel.text = UEGlobal.GetString("EQUIP_SOUL_PROP__DEFAULT_DESC");
            UEUITools.SetSpriteName(PropIcon, "Equip_Soul_wenhhao");
        }
        else
        {
            DescLabel.text = curProp.GetDesc();
            if (PropIcon != null && curProp.refineAddonConf != null)
            {
                UEUITools.SetSpriteName(PropIcon, UIUtility.GetIconName(curProp.refineAddonConf.icon_path));
            }
        }

        // The next-value row is visible only when a next property is passed.
        if (NextNode != null)
            NextNode.SetActive(nextProp != null);
        if (NextLabel != null && nextProp != null)
            NextLabel.text = nextProp == null ? string.Empty : nextProp.GetValueToString();
        if (NewSign != null)
            NewSign.SetActive(isNew);
    }
}
