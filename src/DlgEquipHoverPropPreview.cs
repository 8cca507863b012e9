/*
 * Fills an equipment hover preview with either refine-addon value ranges, a plain property list or
 * a skill list, each shown in one of two scroll views. ShowEquipProp collects the equipment's base
 * refine addons and keeps the one with the highest upper bound for each property type. It formats
 * each kept addon as a localized min-max line. When a matching sample addon shows a
 * merge-strengthened value, the ranges shrink to a window around the sample's ratio. ShowProps and
 * ShowSkills just store given strings. Each view's cell callback reads from the list filled last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

public class DlgEquipHoverPropPreview: DlgPanel
{
    public DlgScrollView PropView;
	public DlgScrollView SkillView;

	/// <summary>
	/// mProps and mSkills hold the lists passed to ShowProps and ShowSkills; their cell callbacks
	/// read them by index when cells are created.
	/// </summary>
	List<string> mProps;
	List<string> mSkills;
    /// <summary>
    /// Formatted range lines produced by ShowEquipProp; it is cleared and refilled on each call
    /// that reaches the formatting stage.
    /// </summary>
    List<string> advancePropStr = new List<string>();
    bool isUseAdvancedPropInfo = false;
    /// <summary>
    /// curRatio is the sample addon's server ratio, and ratioRange is the half-width of the window
    /// around it; the narrowed ranges are used only when both are above zero.
    /// </summary>
    float curRatio = 0;
    float ratioRange = 0;
    private const float PROP_ORIGNAL_RANGE = 0.1f;
    List<REFINE_ADDON_CONFIG> addOnToDisplay = new List<REFINE_ADDON_CONFIG>();
        
    /// <summary>
    /// With isBaseProp true, or without a matching sample pair, every line shows the addon's
    /// configured low-to-high range. Otherwise lines may show a narrowed range around the sample
    /// ratio.
    /// </summary>
    public void ShowEquipProp(UEIvtrEquip ivtrEquip, bool isBaseProp, AddonProp sampleProp = null, UEIvtrEquipDynaData.RefineAddOn samplePropServer = null)
    {
        if(SkillView != null)
            SkillView.Show(false);
        if(PropView != null)
            PropView.Show(true);

        if(PropView == null)
            return;

        // A null equipment, or one with no base addons, leaves the property view empty instead of
        // keeping stale cells.
        if (ivtrEquip == null)
        {
            PropView.Init(0, null, null);
            PropView.UpdateView();
            return;
        }

        List<REFINE_ADDON_CONFIG> equipOriginalAddons = ivtrEquip.GetEquipAllBaseRefineAddonConfigs();

        if (equipOriginalAddons == null || equipOriginalAddons.Count <= 0)
        {
            PropView.Init(0, null, null);
            PropView.UpdateView();
            return;
        }

        Dictionary<uint, List<REFINE_ADDON_CONFIG>> sortedAddonConfigList = new Dictionary<uint, List<REFINE_ADDON_CONFIG>>();
        REFINE_ADDON_CONFIG config = null;

        for (int i = 0; i < equipOriginalAddons.Count; ++i)
        {
            config = equipOriginalAddons[i];
            // Null configs and property types 0, 57 and 64 are left out of the preview.
            if (config == null || config.prop_type == 64u || config.prop_type == 57u || config.prop_type == 0)
                continue;

            List<REFINE_ADDON_CONFIG> configList = null;

            if (sortedAddonConfigList.TryGetValue(config.prop_type, out configList))
            {

                configList.Add(config);
            }
            else
            {
                configList = new List<REFINE_ADDON_CONFIG>();
                configList.Add(config);
                sortedAddonConfigList.Add(config.prop_type, configList);
            }    
        }

        advancePropStr.Clear();
        addOnToDisplay.Clear();
        ratioRange = 0f;
        curRatio = 0f;
        isUseAdvancedPropInfo = false;

        REFINE_ADDON_CONFIG addOnConfig = null;
        // Within each property type, the config with the largest high wins; on ties the first one
        // in the list is kept.
        foreach (KeyValuePair<uint ,List<REFINE_ADDON_CONFIG>> keyAddonPair in sortedAddonConfigList)
        {
            addOnConfig = null;
            List<REFINE_ADDON_CONFIG> configs = keyAddonPair.Value;

            if (configs != null && configs.Count > 0)
            {
                for (int indes = 0; indes < configs.Count; ++indes)
                {
                    if (configs[indes] != null)
                    {
                        if (addOnConfig == null)
                        {
                            addOnConfig = configs[indes];
                        }
                        else if (configs[indes].high > addOnConfig.high)
                        {
                            addOnConfig = configs[indes];
                        }
                    }
                }
            }

            if (addOnConfig != null)
            {
                addOnToDisplay.Add(addOnConfig);
            }
        }

        if (!isBaseProp)
        {
            // The advanced window is used only when the sample config and the server addon refer
            // to the same id.
            if (sampleProp != null && sampleProp.refineAddonConf != null && samplePropServer != null && samplePropServer.id == sampleProp.refineAddonConf.id)
            {
                isUseAdvancedPropInfo = true;
                float maxOriVal = sampleProp.refineAddonConf.high;
                float sampVal = 0f;
                
                ratioRange = 0f;

                if (sampleProp.refineAddonConf.diff == 0)
                {
                    sampVal = sampleProp.intValue;

                    // Narrowing needs the sample value to exceed the configured high, a positive
                    // high and a positive merge-strengthen factor; the int or float sample value
                    // is chosen by the config's diff.
                    if (sampVal > maxOriVal && maxOriVal > 0 && ivtrEquip.GetEquipMergeStrengthenFactor() > 0)
                    {
                        curRatio = samplePropServer.ratio;
                        // This simplifies to 0.1 / (1 + factor); for example, a factor of 1 gives
                        // a ratioRange of 0.05.
                        ratioRange = maxOriVal / (maxOriVal * (1f + ivtrEquip.GetEquipMergeStrengthenFactor())) * PROP_ORIGNAL_RANGE;
                    }
                    else
                    {
                        isUseAdvancedPropInfo = false;
                    }
                }
                else
                {
                    sampVal = sampleProp.floatValue;

                    if (sampVal > maxOriVal && maxOriVal > 0 && ivtrEquip.GetEquipMergeStrengthenFactor() > 0)
                    {
                        curRatio = samplePropServer.ratio;
                        ratioRange = maxOriVal / (maxOriVal * (1f + ivtrEquip.GetEquipMergeStrengthenFactor())) * PROP_ORIGNAL_RANGE;
                    }
                    else
                    {
                        isUseAdvancedPropInfo = false;
                    }
                }

            }
            else
            {
                isUseAdvancedPropInfo = false;
            }
        }
        else
        {
            isUseAdvancedPropInfo = false;
        }

        if (curRatio <= 0 || ratioRange <= 0)
            isUseAdvancedPropInfo = false;

        string formatedPropStr = null;
        float tempMin = 0f;
        float tempMax = 0f;
        int tempMinInt = 0;
        int tempMaxInt = 0;
        float upperPercent = 1f;
        float lowerPercent = 0f;

        if (isUseAdvancedPropInfo)
        {
            // For example, curRatio 0.5 and ratioRange 0.05 give a window of 0.45 to 0.55; the
            // bounds are clamped to the range 0 to 1.
            upperPercent = curRatio + ratioRange;
            upperPercent = upperPercent > 1f ? 1f : upperPercent;
            lowerPercent = curRatio - ratioRange;
            lowerPercent = lowerPercent <0f ? 0 : lowerPercent;
        }
        
        if (addOnToDisplay != null)
        {
            for (int i = 0; i < addOnToDisplay.Count; ++i)
            {
                formatedPropStr = null;
                tempMin = 0f;
                tempMax = 0f;
                tempMinInt = 0;
                tempMaxInt = 0;

                if (addOnToDisplay[i] != null)
                {
                    // Master and resist types go through UEGlobal.GetMasterOrResistFloat and are
                    // shown with up to two decimals.
                    if (UEGlobal.IsMasterOrResist((int)addOnToDisplay[i].prop_type))
                    {
                        if (isUseAdvancedPropInfo)
                        {
                            // The strengthened maximum is high * (1 + factor); for example, high
                            // 100 and factor 1 with the window 0.45 to 0.55 give 90 to 110.
                            tempMinInt = UEMathUtil.FloatToInt(addOnToDisplay[i].high * ( 1f + ivtrEquip.GetEquipMergeStrengthenFactor()) * lowerPercent);
                            tempMaxInt = UEMathUtil.FloatToInt(addOnToDisplay[i].high * ( 1f + ivtrEquip.GetEquipMergeStrengthenFactor()) * upperPercent);
                            tempMin = UEGlobal.GetMasterOrResistFloat(tempMinInt);
                            tempMax = UEGlobal.GetMasterOrResistFloat(tempMaxInt);
                        }
                        else
                        {
                            tempMin = UEGlobal.GetMasterOrResistFloat(UEMathUtil.FloatToInt(addOnToDisplay[i].low));
                            tempMax = UEGlobal.GetMasterOrResistFloat(UEMathUtil.FloatToInt(addOnToDisplay[i].high));
                        }

                        formatedPropStr = string.Format(UEGlobal.GetString("PROPPREVIEW_TEXT_FLOAT"),
                                UEGlobal.GetString("ADDON_TYPE_" + addOnToDisplay[i].prop_type),
                                tempMin.ToString("0.##"),
                                tempMax.ToString("0.##"));
                    }
                    else if (addOnToDisplay[i].diff == 0)
                    {
                        if (isUseAdvancedPropInfo)
                        {
                            tempMinInt = UEMathUtil.FloatToInt(addOnToDisplay[i].high * ( 1f + ivtrEquip.GetEquipMergeStrengthenFactor()) * lowerPercent);
                            tempMaxInt = UEMathUtil.FloatToInt(addOnToDisplay[i].high * ( 1f + ivtrEquip.GetEquipMergeStrengthenFactor()) * upperPercent);
                        }
                        else
                        {
                            tempMinInt = UEMathUtil.FloatToInt(addOnToDisplay[i].low);
                            tempMaxInt = UEMathUtil.FloatToInt(addOnToDisplay[i].high);
                        }

                        formatedPropStr = string.Format(UEGlobal.GetString("PROPPREVIEW_TEXT_INT"),
                                UEGlobal.GetString("ADDON_TYPE_" + addOnToDisplay[i].prop_type),
                                tempMinInt,
                                tempMaxInt);
                    }
                    else
                    {
                        if (isUseAdvancedPropInfo)
                        {
                            tempMin = addOnToDisplay[i].high * ( 1f + ivtrEquip.GetEquipMergeStrengthenFactor()) * lowerPercent;
                            tempMax = addOnToDisplay[i].high * ( 1f + ivtrEquip.GetEquipMergeStrengthenFactor()) * upperPercent;
                        }
                        else
                        {
                            tempMin = addOnToDisplay[i].low;
                            tempMax = addOnToDisplay[i].high;
                        }

                        // Other float properties are shown as percentages; for example, low 0.05
                        // and high 0.1 display as 5 and 10.
                        formatedPropStr = string.Format(UEGlobal.GetString("PROPPREVIEW_TEXT_FLOAT"),
                                UEGlobal.GetString("ADDON_TYPE_" + addOnToDisplay[i].prop_type),
                                (tempMin*100).ToString("0.##"),
                                (tempMax*100).ToString("0.##"));
                    }

                    if (!string.IsNullOrEmpty(formatedPropStr))
                    {
                        advancePropStr.Add(formatedPropStr);
                    }
                }      
            }
        }

        if (PropView != null && advancePropStr != null)
        {
            // No select callback is set, so preview rows are display-only.
            PropView.Init(advancePropStr.Count, OnCreateAdvancePropCell, null);
            PropView.UpdateView();
        }
    }

    void OnCreateAdvancePropCell(DlgGridCell cell, int index)
    {
        UILabel label = cell.GetCellComponent<UILabel>(0);
        if (label != null && advancePropStr != null && index >= 0 && index < advancePropStr.Count)
        {
            label.text = advancePropStr[index];
        }
    }

	/// <summary>
	/// Switches to the property view and stores the list. A null list hides the skill view but
	/// leaves the old property cells in place.
	/// </summary>
	public void ShowProps(List<string> props)
	{
        if(SkillView != null)
            SkillView.Show(false);
        if(PropView != null)
            PropView.Show(true);
        
		mProps = props;

		if(PropView != null && props != null)
		{
			PropView.Init(props.Count, OnCreatePropCell, null);
			PropView.UpdateView();
		}
	}

	void OnCreatePropCell(DlgGridCell cell, int index)
	{
		UILabel label = cell.GetCellComponent<UILabel>(0);
		if(label != null && mProps != null && index >= 0 && index < mProps.Count)
		{
			label.text = mProps[index];
		}
	}

	/// <summary>
	/// Switches to the skill view and stores the list; a null list leaves the old skill cells in
	/// place.
	/// </summary>
	public void ShowSkills(List<string> skills)
	{
        if(SkillView != null)
            SkillView.Show(true);
        if(PropView != null)
            PropView.Show(false);
        
		mSkills = skills;

		if(SkillView != null && skills != null)
		{
			SkillView.Init(skills.Count, OnCreateSkillCell, null);
			SkillView.UpdateView();
		}
	}

	void OnCreateSkillCell(DlgGridCell cell, int index)
	{
		UILabel label = cell.GetCellComponent<UILabel>(0);
		if(label != null && mSkills != null && index >= 0 && index < mSkills.Count)
		{
			label.text = mSkills[index];
		}
	}
}
