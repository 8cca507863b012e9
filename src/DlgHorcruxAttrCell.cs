/*
 * Shows one horcrux attribute row. InitAttr fills an unlocked row from a stage attribute item, and
 * InitLockAttr shows a grayed row with the stage at which the attribute opens. SetAttrStar then
 * turns a star count into a bonus value and a slider fill, and PlayEffect moves the effect node to
 * the end of the fill and spawns two effects there.
 */
using UnityEngine;
using System;

public class DlgHorcruxAttrCell : DlgGridCell
{
    public UILabel AttrBaseLabel;
    public UILabel AttrNameLabel;
    public UILabel AttrNumLabel;
    public UISlider AttrSlider;
    public GameObject EffectNode;
    /// <summary>
    /// true after InitAttr, false after InitLockAttr.
    /// </summary>
    public bool IsOpen = false;
    private HORCRUX_STAGE_CONFIG.HORCRUX_ATTR_ITEM mAttrItem;

    public string EffectPath1 = "Effect&UI&Prefabs&UI_JinDuTiao_Kuang";
    public string EffectPath2 = "Effect&UI&Prefabs&UI_JinDuTiao_Kuang_Tou";
    public void InitAttr(HORCRUX_STAGE_CONFIG.HORCRUX_ATTR_ITEM attr)
    {
        // Both fields are set before the null check, so a null item marks the row open while
        // SetAttrStar does nothing and GetTypeIndex returns 0.
        IsOpen = true;
        mAttrItem = attr;

        if (attr == null)
        {
            return;
        }

        if (AttrNameLabel != null)
        {
            // attrType is zero-based and the string keys are one-based: attrType 0 reads
            // MOUNT_ATTR1.
            AttrNameLabel.text = UEGlobal.GetString("MOUNT_ATTR" + (mAttrItem.attrType + 1).ToString());
            UEUITools.SetGameObjectGray(AttrNameLabel.gameObject, false);
        }

        // A base value of zero or less shows empty text instead of a number.
        if (attr.attr_base > 0)
        {
            if (AttrBaseLabel != null)
            {
                AttrBaseLabel.text = attr.attr_base.ToString();
            }
        }
        else
        {
            if (AttrBaseLabel != null)
            {
                AttrBaseLabel.text = string.Empty;
            }
        }

        if (AttrNumLabel != null)
        {
            UEUITools.SetGameObjectGray(AttrNumLabel.gameObject, false);
        }
    }

    public void InitLockAttr(UEHostHorcrux.ATTR_OPEN_INFO attrOpenInfo)
    {
        IsOpen = false;
        mAttrItem = null;
        if (AttrNameLabel != null)
        {
            // Uses the same one-based key as InitAttr; the number label shows the opening stage
            // through the HORCRUX_ATTR_OPEN format string.
            AttrNameLabel.text = UEGlobal.GetString("MOUNT_ATTR" + (attrOpenInfo.AttrType + 1).ToString());
            UEUITools.SetGameObjectGray(AttrNameLabel.gameObject, true);
        }

        if (AttrNumLabel != null)
        {
            AttrNumLabel.text = string.Format(UEGlobal.GetString("HORCRUX_ATTR_OPEN"), attrOpenInfo.OpenStage);
            UEUITools.SetGameObjectGray(AttrNumLabel.gameObject, true);
        }

        if (AttrBaseLabel != null)
        {
            AttrBaseLabel.text = string.Empty;
        }

        if (AttrSlider != null)
        {
            AttrSlider.value = 0;
        }
    }

    /// <summary>
    /// bonus = attr_each_up * star and fill = bonus / attr_max. For example, each_up 20, star 3 and
    /// max 120 give "+60" and a slider value of 0.5. A locked row has no item, so nothing changes.
    /// </summary>
    public void SetAttrStar(int star)
    {
        if (mAttrItem == null)
        {
            return;
        }

        int attr = mAttrItem.attr_each_up * star;

        if (AttrNumLabel != null )
        {
            AttrNumLabel.text = "+" + attr;
        }

        if(AttrSlider != null)
        {
            float value = Convert.ToSingle(attr) / mAttrItem.attr_max;
            AttrSlider.value = value;
        }
    }

    public void PlayEffect()
    {
        if (AttrSlider != null && EffectNode != null && AttrSlider.foregroundWidget != null)
        {
            Vector3 parentPos = AttrSlider.foregroundWidget.transform.localPosition;
            // x is offset by the fill width times the slider value: a width of 200 at value 0.5
            // puts the node 100 units right of the foreground's local position.
            EffectNode.transform.localPosition = new Vector3(parentPos.x + AttrSlider.foregroundWidget.width * AttrSlider.value, parentPos.y, parentPos.z);

            UEGlobal.GetUIMan().AddEffect(EffectPath1, this.EffectNode.transform);
            UEGlobal.GetUIMan().AddEffect(EffectPath2, this.EffectNode.transform);
        }
    }

    /// <summary>
    /// Returns 0 for locked rows, the same value an unlocked row of type 0 gives.
    /// </summary>
    public int GetTypeIndex()
    {
        if (mAttrItem != null)
        {
            return mAttrItem.attrType;
        }
        return 0;
    }
}
