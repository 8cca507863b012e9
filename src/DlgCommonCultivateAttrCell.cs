/*
 * Shows one cultivation attribute in a grid cell: its name, base value, current bonus and a slider
 * of star progress. InitAttr stores the attribute and its open flag, then calls RefreshStarView,
 * which can later be called alone to redraw the bonus and slider. PlayEffect places two effects at
 * the slider's filled end.
 */
using UnityEngine;

public class DlgCommonCultivateAttrCell : DlgGridCell
{
    public UILabel AttrBaseLabel;
    public UILabel AttrNameLabel;
    public UILabel AttrNumLabel;
    public UISlider AttrSlider;
    public GameObject EffectNode;
    /// <summary>
    /// False whenever no attribute is set. It decides whether values or the locked-stage message
    /// are shown.
    /// </summary>
    public bool IsOpen = false;
    public string EffectPath1 = "Effect&UI&Prefabs&UI_JinDuTiao_Kuang";
    public string EffectPath2 = "Effect&UI&Prefabs&UI_JinDuTiao_Kuang_Tou";
    private UECultivateInfo.CultivateAttr mAttrItem;

    public void InitAttr(UECultivateInfo.CultivateAttr attr)
    {
        IsOpen = attr != null && attr.IsOpen;
        mAttrItem = attr;
        if (attr == null)
        {
            // A null attribute leaves the labels as they were, and RefreshStarView then does
            // nothing.
            return;
        }
        if (AttrNameLabel != null)
        {
            AttrNameLabel.text = attr.GetPropTypeDesc();
            UEUITools.SetGameObjectGray(AttrNameLabel.gameObject, false);
        }
        if (attr.BaseAddonProp != null)
        {
            if (AttrBaseLabel != null)
            {
                if (IsOpen)
                {
                    AttrBaseLabel.text = attr.BaseAddonProp.GetValueToString();
                }
                else
                {
                    AttrBaseLabel.text = string.Empty;
                }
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
        this.RefreshStarView();

    }

    public void RefreshStarView()
    {
        if (mAttrItem == null)
        {
            return;
        }
        if (AttrNumLabel != null)
        {
            if (IsOpen)
            {
                if (AttrNumLabel.IsGray())
                {
                    AttrNumLabel.SetGray(false);
                }
                if (mAttrItem.NowAddonProp != null)
                {
                    AttrNumLabel.text = "+" + mAttrItem.NowAddonProp.GetValueToString();
                }
                else
                {
                    AttrNumLabel.text = string.Empty;
                }
            }
            else
            {
                // An unopened attribute shows the stage at which it opens, grayed. The IsGray
                // checks avoid setting a gray state that already matches.
                AttrNumLabel.text = string.Format(UEGlobal.GetString("COMMON_CULTIVATE_OPEN_STAGE"), mAttrItem.OpenStage);
                if (!AttrNumLabel.IsGray())
                {
                    AttrNumLabel.SetGray(true);
                }
            }
        }
        if (AttrSlider != null)
        {
            // The float cast avoids integer division: 3 stars of 10 gives 0.3 rather than 0. A
            // CultivateMaxTimes of 0 gives Infinity, or NaN when StarNum is also 0.
            float Progress = (float)mAttrItem.StarNum / mAttrItem.CultivateMaxTimes;
            AttrSlider.value = Progress;
        }
    }

    public void PlayEffect()
    {
        if (AttrSlider != null && EffectNode != null && AttrSlider.foregroundWidget != null)
        {
            Vector3 SliderForePos = AttrSlider.foregroundWidget.transform.localPosition;
            // Moves the effect node to the fill's edge. With the foreground at x 0, width 200 and
            // value 0.3, the node goes to x 60.
            this.EffectNode.transform.localPosition = new Vector3(SliderForePos.x + AttrSlider.foregroundWidget.width * AttrSlider.value, SliderForePos.y, SliderForePos.z);
            UEGlobal.GetUIMan().AddEffect(this.EffectPath1, this.EffectNode.transform);
            UEGlobal.GetUIMan().AddEffect(this.EffectPath2, this.EffectNode.transform);
        }
    }

    public int GetTypeIndex()
    {
        if (mAttrItem != null)
        {
            return mAttrItem.GetPropType();
        }
        // 0 is returned when no attribute is set.
        return 0;
    }
}
