/*
 * Builds addon property lists from config data and turns them into description strings and
 * fight-power numbers. Package and storage lookups go through the data manager and create one
 * AddonProp for each non-zero addon id in a package. The merged variants then sum entries of equal
 * type, and the desc and power helpers map over those lists. GetAddonPropFightPower and
 * GetRefineAddonFightPower feed into GetPropFightPower. That method turns a property value into a
 * base amount from the host player's stats, an equipment item or a skill, then scales it by a
 * per-type table and never returns less than the given base power.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UEPropUtil
{
    /// <summary>
    /// Concatenates the props of every package listed in the storage config, in package order.
    /// Types repeated across packages stay as separate entries and are not merged. An unknown
    /// storage id yields an empty list, not null.
    /// </summary>
    public static List<AddonProp> GetAddonPropsByStorageID(uint storageID)
    {
        List<AddonProp> addonProps = new List<AddonProp>();
        
        List<AddonProp> addonsByPack = null;
        ADDON_STORAGE_CONFIG storageCfg = UEDataUtil.GetAddonStorageConfig(storageID);
        if(storageCfg != null)
        {
            for(int i = 0; i < storageCfg.packages.Length; i++)
            {
                addonsByPack = new List<AddonProp>();
                addonsByPack = GetAddonPropsByAddonPackID((uint)storageCfg.packages[i].id_package);
                if (addonsByPack != null)
                {
                    addonProps.AddRange(addonsByPack);
                }
            }
        }
        
        return addonProps;
    }

    public static List<AddonProp> GetAddonPropsByAddonPackID(uint addonPackID)
    {
        List<AddonProp> addons = new List<AddonProp>();

        // Pack id 0, or an id that does not resolve to an addon package config, gives an empty
        // list. The dataType check rejects a different kind of record stored under the same id.
        if (addonPackID != 0)
        {
            DATA_TYPE dataType;
            ADDON_PACKAGE_CONFIG addonPackCfg = UEGlobal.GetDataMan().GetData(addonPackID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as ADDON_PACKAGE_CONFIG;
            if (addonPackCfg != null && dataType == DATA_TYPE.DT_ADDON_PACKAGE_CONFIG)
            {
                for (int i = 0; i < addonPackCfg.id_addon_prop.Length; ++i)
                {
                    // Zero slots in id_addon_prop are empty and skipped. The same index i also
                    // reads addon_fight_power, so the two arrays are read as parallel and
                    // addon_fight_power must be at least as long.
                    if (addonPackCfg.id_addon_prop[i] > 0)
                    {
                        PROPERTY_ADDON addonProp = (PROPERTY_ADDON)UEGlobal.GetDataMan().GetData((uint)addonPackCfg.id_addon_prop[i], ID_SPACE.ID_SPACE_ADDON, out dataType);
                        if (addonProp != null && dataType == DATA_TYPE.DT_PROPERTY_ADDON)
                        {
                            AddonProp prop = new AddonProp();
                            prop.addonPackageConf = addonPackCfg;
                            prop.type = (uint)addonProp.addon_type;
                            // param_type 0 means an integer value; any other value stores
                            // float_value instead, and the other field is left unset.
                            prop.isInt = addonProp.param_type == 0;
                            prop.basePower = addonPackCfg.addon_fight_power[i];

                            if (addonProp.param_type == 0)
                            {
                                prop.intValue = addonProp.int_value;
                            }
                            else
                            {
                                prop.floatValue = addonProp.float_value;
                            }
                            addons.Add(prop);
                        }
                    }
                }

            }
        }

        return addons;
    }

    /// <summary>
    /// merge props by same type
    /// </summary>
    /// <param name="addonPackIDs"></param>
    /// <returns></returns>
    public static List<AddonProp> GetAddonPropsMergedByAddonPackIDs(List<uint> addonPackIDs)
    {
        List<AddonProp> result = new List<AddonProp>();

        // A null id list gives an empty result.
        if (addonPackIDs == null)
        {
            return result;
        }

        //merge
        for (int i = 0; i < addonPackIDs.Count; i++)
        {
            List<AddonProp> addans = GetAddonPropsByAddonPackID(addonPackIDs[i]);
            for (int j = 0; j < addans.Count; j++)
            {
                //merge
                bool hasMerged = false;
                // result holds at most one entry per type, because an entry is added only when no
                // match was found, so at most one k can match. The matched entry's isInt decides
                // whether the int or the float value is summed; basePower is summed on every
                // match.
                for (int k = 0; k < result.Count; k++)
                {
                    if (addans[j].type == result[k].type)
                    {
                        hasMerged = true;
                        if (result[k].isInt)
                        {
                            result[k].intValue += addans[j].intValue;
                        }
                        else
                        {
                            result[k].floatValue += addans[j].floatValue;
                        }
                        result[k].basePower += addans[j].basePower;
                    }
                }
                if (!hasMerged)
                {
                    // The looked-up prop object itself is stored and later summed into. Each
                    // lookup builds new AddonProp objects, so the summing changes no config
                    // record.
                    result.Add(addans[j]);
                }
            }
        }  
        // SortPropList puts main types first, then orders by ascending type.
        result.Sort(SortPropList);
        return result;
    }

    /// <summary>
    /// merge props by same type
    /// </summary>
    /// <param name="addonPackIDs"></param>
    /// <returns>desc strings</returns>
    public static List<string> GetAddonPropsDescMergedByAddonPackIDs(List<uint> addonPackIDs)
    {
        List<string> descs = new List<string>();

        // The descriptions follow the sorted, merged order.
        List<AddonProp> lstAddon = GetAddonPropsMergedByAddonPackIDs(addonPackIDs);
        if (lstAddon != null)
        {
            for (int i = 0; i < lstAddon.Count; i++)
            {
                descs.Add(lstAddon[i].GetDesc());
            }
        }

        return descs;
    }

    public static List<string> GetAddonPropsDescByAddonPackID(uint addonPackID)
    {
        List<string> descs = new List<string>();

        // Gives one description per addon, in package order, with no merging.
        List<AddonProp> addons = GetAddonPropsByAddonPackID(addonPackID);
        if(addons != null && addons.Count > 0)
        {
            for (int i = 0; i < addons.Count; ++i)
            {
                descs.Add(addons[i].GetDesc());
            }
        }

        return descs;
    }

    /// <summary>
    /// Sums AddonProp.GetPower over a package's props without merging. Pack 0 or an unknown pack
    /// gives 0, because the lookup returns an empty list.
    /// </summary>
    public static int GetFightPowerByAddonPackID(uint addonPackID)
    {
        int power = 0;

        List<AddonProp> addons = GetAddonPropsByAddonPackID(addonPackID);
        for(int i = 0; i < addons.Count; ++i)
        {
            power += addons[i].GetPower();
        }

        return power;
    }

    /// <summary>
    /// Sums per-package power, so an id listed twice counts twice. The list itself must not be
    /// null.
    /// </summary>
    public static int GetFightPowerByAddonPackIDs(List<uint> addonPackIDs)
    {
        int power = 0;

        for(int i = 0; i < addonPackIDs.Count; ++i)
        {
            power += GetFightPowerByAddonPackID(addonPackIDs[i]);
        }

        return power;
    }

    public static string GetPropTypeDesc(uint type)
    {
        // Reads the string keyed by ADDON_TYPE_ followed by the decimal type; for example, type 12
        // reads ADDON_TYPE_12.
        return UEGlobal.GetString("ADDON_TYPE_" + type);
    }

    /// <summary>
    /// Types 1 to 56, 58 to 63 and 65 to 77 inherit. Type 0, 57, 64 and anything above 77 do not.
    /// </summary>
    public static bool CanPropInherit(uint type)
    {
        if (type >= 1 && type <= 56)
            return true;
        if (type >= 58 && type <= 63)
            return true;
        if (type >= 65 && type <= 77)
            return true;
        return false;
    }

    /// <summary>
    /// Returns null when the id is not found or when the record is not a DT_PROPERTY_ADDON.
    /// </summary>
    public static PROPERTY_ADDON GetPropertyAddon(uint tid)
    {
        DATA_TYPE dataType;

        PROPERTY_ADDON addonProp = (PROPERTY_ADDON)UEGlobal.GetDataMan().GetData(tid, ID_SPACE.ID_SPACE_ADDON, out dataType);
        if (addonProp != null && dataType == DATA_TYPE.DT_PROPERTY_ADDON)
        {
            return addonProp;
        }
        return null;
    }

    #region merge addons
    /// <summary>
    /// Combines entries of equal type in first-seen order, without sorting. Null items are skipped,
    /// and a null list gives an empty one. The first item of each type enters the result through
    /// Clone(), and later items of that type are folded into that entry with Add.
    /// </summary>
    public static List<AddonProp> MergeAddons(List<AddonProp> addons)
    {
        List<AddonProp> ret = new List<AddonProp>();
        bool merged = false;
        if (addons != null)
        {
            for (int i = 0; i < addons.Count; ++i)
            {
                if (addons[i] == null)
                    continue;
                merged = false;
                for (int j = 0; j < ret.Count; ++j)
                {
                    if (addons[i].type == ret[j].type)
                    {
                        ret[j].Add(addons[i]);
                        merged = true;
                        break;
                    }
                }
                if (!merged)
                {
                    ret.Add(addons[i].Clone());
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Orders main types (69 to 73) before all others, then by ascending type. Example: types 5,
    /// 70, 3, 72 sort to 70, 72, 3, 5. A null on either side compares equal.
    /// </summary>
    private static int SortPropList(AddonProp i, AddonProp j)
    {
        if (i == null || j == null)
        {
            return 0;
        }

        if (IsMainPropType(i.type) && !IsMainPropType(j.type))
        {
            return -1;
        }

        if (!IsMainPropType(i.type) && IsMainPropType(j.type))
        {
            return 1;
        }

        if (i.type > j.type)
        {
            return 1;
        }
        else if (i.type == j.type)
        {
            return 0;
        }

        return -1;
    }

    private static bool IsMainPropType(uint type)
    {
        if (type >= 69 && type <= 73)
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// Uses the equipment stored on the addon itself; the overload below lets the caller supply the
    /// equipment instead.
    /// </summary>
    public static int GetAddonPropFightPower(AddonProp addon)
    {
        if (addon != null)
        {
            return UEPropUtil.GetPropFightPower(addon.type, addon.intValue, addon.floatValue, addon.basePower, addon.equip);
        }

        return 0;
    }

    public static int GetAddonPropFightPower(AddonProp addon, UEIvtrEquip equip)
    {
        if (addon != null)
        {
            return UEPropUtil.GetPropFightPower(addon.type, addon.intValue, addon.floatValue, addon.basePower, equip);
        }

        return 0;
    }

    /// <summary>
    /// The refined amount high * ratio is passed both truncated to int and as a float, so the
    /// int-based and float-based cases see the same amount. Example: high 5 and ratio 0.5 give
    /// intValue 2 and floatValue 2.5.
    /// </summary>
    public static int GetRefineAddonFightPower(REFINE_ADDON_CONFIG refineAddon, float ratio, int basePower, UEIvtrEquip equip = null)
    {
        if (refineAddon != null)
        {
            return UEPropUtil.GetPropFightPower(refineAddon.prop_type, (int)(refineAddon.high * ratio), refineAddon.high * ratio, basePower, equip);
        }

        return 0;
    }



    public static int GetPropFightPower(uint type, int intValue, float floatValue, int basePower, UEIvtrEquip equip = null)
    {
        // Without a host player or its base props there is nothing to scale against, so basePower
        // comes back unchanged.
        if (UEGlobal.GetHostPlayer() == null) { return basePower; }
        if (UEGlobal.GetHostPlayer().HostBaseProp == null) { return basePower; }
        if (UEGlobal.GetHostPlayer().SpecialBaseProps == null) { return basePower; }
        // Four entries are required here; cases 90 to 92 read SpecialBaseProps[4] and also need a
        // fifth entry.
        if (UEGlobal.GetHostPlayer().SpecialBaseProps.Length < 4) { return basePower; }
        if (type >= 90 && type <= 92 && UEGlobal.GetHostPlayer().SpecialBaseProps.Length < 5) { return basePower; }

        // Types not handled below use intValue as their base amount. The listed cases replace it
        // with floatValue times a stat, so there floatValue acts as a fraction.
        float baseValue = intValue;
        switch (type)
        {
            // The even types from 2 to 12 scale a host player stat. Example: type 2 with max_hp
            // 5000 and floatValue 0.1 gives baseValue 500.
            case 2:
                {
                    baseValue = UEGlobal.GetHostPlayer().HostBaseProp.max_hp * floatValue;
                }
                break;
            case 4:
                {
                    baseValue = UEGlobal.GetHostPlayer().HostBaseProp.def * floatValue;
                }
                break;
            case 6:
                {
                    baseValue = UEGlobal.GetHostPlayer().HostBaseProp.dmg_low_high * floatValue;
                }
                break;
            case 8:
                {
                    baseValue = UEGlobal.GetHostPlayer().HostBaseProp.dmg_high * floatValue;
                }
                break;
            case 10:
                {
                    baseValue = UEGlobal.GetHostPlayer().HostBaseProp.hit * floatValue;
                }
                break;
            case 12:
                {
                    baseValue = UEGlobal.GetHostPlayer().HostBaseProp.evade * floatValue;
                }
                break;
            // Types 50 to 55 scale a stat of the given equipment through GetCompareAttribute. With
            // no equip, the base stays intValue.
            case 50:
                {
                    if (equip != null)
                    {
                        // Uses the mean of the compared minimum and maximum damage.
                        baseValue = (equip.GetCompareAttribute(equip.EquipProp.damageMin) + equip.GetCompareAttribute(equip.EquipProp.damageMax)) / 2 * floatValue;
                    }
                }
                break;
            case 51:
                {
                    if (equip != null)
                    {
                        baseValue = equip.GetCompareAttribute(equip.EquipProp.defence) * floatValue;
                    }
                }
                break;
            case 52:
                {
                    if (equip != null)
                    {
                        baseValue = equip.GetCompareAttribute(equip.EquipProp.hpAdded) * floatValue;
                    }
                }
                break;
            case 53:
                {
                    if (equip != null)
                    {
                        baseValue = equip.GetCompareAttribute(equip.EquipProp.mpAdded) * floatValue;
                    }
                }
                break;
            case 54:
                {
                    if (equip != null)
                    {
                        baseValue = equip.GetCompareAttribute(equip.EquipProp.hit) * floatValue;
                    }
                }
                break;
            case 55:
                {
                    if (equip != null)
                    {
                        baseValue = equip.GetCompareAttribute(equip.EquipProp.dodge) * floatValue;
                    }
                }
                break;
            // Here intValue is a skill id. The base becomes that skill essence's fight value, or
            // stays intValue if the skill manager or the essence is missing.
            case 57:
                if (UEGlobal.GetSkillMan() != null)
                {
                    SkillExpTypes.SKILL_ESSENCE skillEss = UEGlobal.GetSkillMan().GetEssence((uint)intValue);
                    if (skillEss != null)
                    {
                        baseValue = skillEss.GetFightValue();
                    }
                }
                break;
            // Types 78 to 92 come in groups of three (dmg, def, max_hp) over SpecialBaseProps
            // entries 0 to 4, the entry being (type - 78) / 3. For example, type 85 reads entry
            // 2's def.
            case 78:
                baseValue = UEGlobal.GetHostPlayer().SpecialBaseProps[0].dmg * floatValue;
                break;
            case 79:
                baseValue = UEGlobal.GetHostPlayer().SpecialBaseProps[0].def * floatValue;
                break;
            case 80:
                baseValue = UEGlobal.GetHostPlayer().SpecialBaseProps[0].max_hp * floatValue;
                break;
            case 81:
                baseValue = UEGlobal.GetHostPlayer().SpecialBaseProps[1].dmg * floatValue;
                break;
            case 82:
                baseValue = UEGlobal.GetHostPlayer().SpecialBaseProps[1].def * floatValue;
                break;
            case 83:
                baseValue = UEGlobal.GetHostPlayer().SpecialBaseProps[1].max_hp * floatValue;
                break;
            case 84:
                baseValue = UEGlobal.GetHostPlayer().SpecialBaseProps[2].dmg * floatValue;
                break;
            case 85:
                baseValue = UEGlobal.GetHostPlayer().SpecialBaseProps[2].def * floatValue;
                break;
            case 86:
                baseValue = UEGlobal.GetHostPlayer().SpecialBaseProps[2].max_hp * floatValue;
                break;
            case 87:
                baseValue = UEGlobal.GetHostPlayer().SpecialBaseProps[3].dmg * floatValue;
                break;
            case 88:
                baseValue = UEGlobal.GetHostPlayer().SpecialBaseProps[3].def * floatValue;
                break;
            case 89:
                baseValue = UEGlobal.GetHostPlayer().SpecialBaseProps[3].max_hp * floatValue;
                break;
            case 90:
                baseValue = UEGlobal.GetHostPlayer().SpecialBaseProps[4].dmg * floatValue;
                break;
            case 91:
                baseValue = UEGlobal.GetHostPlayer().SpecialBaseProps[4].def * floatValue;
                break;
            case 92:
                baseValue = UEGlobal.GetHostPlayer().SpecialBaseProps[4].max_hp * floatValue;
                break;
        }

        // The table is indexed by type - 1, so type n needs at least n rows; otherwise basePower
        // is returned.
        List<UIDataPropValueToFightPower> lst = UIDataUtil.GetLstPropValueToFightPower();

        if (lst != null && type <= lst.Count)
        {
            float power = baseValue * lst[(int)type - 1].ValueToFightPower;
            // For types flagged by IsMasterOrResist, the converted power is further scaled by
            // 0.0005.
            if(UEGlobal.IsMasterOrResist((int)type))
            {
                power = power * 0.0005f;
            }
            // basePower acts as a floor. Example: baseValue 500 with ValueToFightPower 0.2 gives
            // power 100. With basePower 80 the result is 100; with basePower 150 it is 150.
            return Mathf.Max(BelraVex.UEMathUtil.FloatToInt(power, 0), basePower);
        }
        else
        {
            return basePower;
        }
    }
    #endregion
}
