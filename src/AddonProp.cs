/*
 * Holds one attribute bonus, either as an integer or as a fraction, along with the configuration
 * records it came from and its power contribution. Callers combine bonuses with Add, scale them
 * with the Multiply overloads and copy them with Clone. GetDesc builds display text: configured
 * description text wins, and otherwise the type name is formatted with the value.
 */
using UnityEngine;
using System;
using System.Text;
using UEngine;

public class AddonProp
{
    /// <summary>
    /// Optional configuration sources. When either one has a positive desc_text, its text replaces
    /// the generated description.
    /// </summary>
    public REFINE_ADDON_CONFIG refineAddonConf;
    public ADDON_PACKAGE_CONFIG addonPackageConf;
    public UEIvtrEquip equip;

    public uint type;
    /// <summary>
    /// Chooses whether intValue or floatValue is the meaningful value. Add refuses to merge props
    /// whose flags differ.
    /// </summary>
    public bool isInt;
    public int intValue;
    /// <summary>
    /// A fraction, not a percentage: 0.125 is shown as 12.5 by GetDesc and as "12.5%" by
    /// GetValueToString.
    /// </summary>
    public float floatValue;
    public string desc;
    public float ratio;
    public int basePower = 0;

    public AddonProp()
    {
        
    }

    /// <summary>
    /// Merges another prop of the same representation into this one. For types 57 and 64 only
    /// basePower accumulates and this prop keeps its own values. For every other type both value
    /// fields are summed, so intValue 30 plus 12 gives 42.
    /// </summary>
    public void Add(AddonProp other)
    {
        // Mixing an integer prop with a fractional one is ignored entirely, basePower included.
        if (isInt != other.isInt)
        {
            return;
        }

        if (type != 57u && type != 64u)
        {
            intValue += other.intValue;
            floatValue += other.floatValue;
        }
        basePower += other.basePower;
    }

    /// <summary>
    /// Scales by a fractional ratio, and the integer parts go through FloatToInt: intValue 10 with
    /// ratio 1.5 becomes FloatToInt(15.0, 0). Types 57 and 64 keep their values; only their
    /// basePower scales.
    /// </summary>
    public void Multiply(float ratio)
    {
        if (type != 57u && type != 64u)
        {
            intValue = BelraVex.UEMathUtil.FloatToInt(intValue * ratio, 0);
            floatValue = floatValue * ratio;
        }
        basePower = BelraVex.UEMathUtil.FloatToInt(basePower * ratio, 0);
    }

    /// <summary>
    /// Integer counterpart of the float overload, with the same type exclusions. The products are
    /// plain int multiplications with no conversion.
    /// </summary>
    public void Multiply(int ratio)
    {
        if (type != 57u && type != 64u)
        {
            intValue = (intValue * ratio);
            floatValue = (floatValue * ratio);
        }
        basePower = (basePower * ratio);
    }

    /// <summary>
    /// Picks description text in priority order: refine config text, then package config text, then
    /// the stored desc, and null when none applies. The config lookups are skipped while the data
    /// manager is unavailable.
    /// </summary>
    private string GetSpecialDesc()
    {
        if (refineAddonConf != null && refineAddonConf.desc_text > 0 && UEGlobal.GetDataMan() != null)
        {
            return UEGlobal.GetDataMan().GetTextByID(refineAddonConf.desc_text);
        }
        if (addonPackageConf != null && addonPackageConf.desc_text > 0 && UEGlobal.GetDataMan() != null)
        {
            return UEGlobal.GetDataMan().GetTextByID(addonPackageConf.desc_text);
        }
        if(!String.IsNullOrEmpty(desc))
        {
            return desc;
        }
        return null;
    }

    public string GetDesc()
    {
        string specialDesc = GetSpecialDesc();
        if (!String.IsNullOrEmpty(specialDesc))
        {
            return specialDesc;
        }

        // Master and resist types keep their value in intValue and convert it with
        // GetMasterOrResistFloat; isInt is not consulted for them.
        if (UEGlobal.IsMasterOrResist((int)type))
        {
            return String.Format(UEGlobal.GetString("EQUIP_PROP_ADDON_FLOAT"), GetPropTypeDesc(), UEGlobal.GetMasterOrResistFloat(intValue));
        }

        if (isInt)
        {
            return String.Format(UEGlobal.GetString("EQUIP_PROP_ADDON_INT"), GetPropTypeDesc(), intValue);
        }

        // Fractional values print as percentages with up to two decimals, so 0.125 gives "12.5".
        return String.Format(UEGlobal.GetString("EQUIP_PROP_ADDON_FLOAT"), GetPropTypeDesc(), (floatValue*100).ToString("0.##"));
    }

    /// <summary>
    /// Uses the same branch order as GetDesc but returns only the value, adding a percent sign for
    /// master/resist and fractional props.
    /// </summary>
    public string GetValueToString()
    {
        if (UEGlobal.IsMasterOrResist((int)type))
        {
            return UEGlobal.GetMasterOrResistFloat(intValue).ToString() + "%";
        }

        if (isInt)
        {
            return intValue.ToString();
        }
        return (floatValue * 100).ToString("0.##") + "%";
    }

    public string GetPropTypeDesc()
    {
        return UEPropUtil.GetPropTypeDesc(type);
    }

    public int GetPower()
    {
        return UEPropUtil.GetAddonPropFightPower(this);
    }

    /// <summary>
    /// Builds a separate AddonProp, so changing the values of the copy leaves this instance as it
    /// was.
    /// </summary>
    public AddonProp Clone()
    {
        AddonProp prop = new AddonProp();
        prop.refineAddonConf = this.refineAddonConf;
        prop.addonPackageConf = this.addonPackageConf;
        prop.equip = this.equip;

        prop.type = this.type;
        prop.isInt = this.isInt;
        prop.intValue = this.intValue;
        prop.floatValue = this.floatValue;
        prop.ratio = this.ratio;
        prop.basePower = this.basePower;
        return prop;
    }
}
