/*
 * Loads per-profession weapon enhancement visuals from a root XML element into a two-level map,
 * keyed first by profession id and then by enhancement level. Each level holds separate left and
 * right weapon settings, which GetEhance builds from the matching child element's attributes plus
 * a localized level name. GetSettingByProfAndLv and GetProfEnhanceSettings read the map that
 * ParseData clears and refills.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

// 武器强化配置
public class UEWeaponEnhanceConf : UEXmlConfigBase
{
    /// <summary>
    /// The outer key is the profession id attribute and the inner key is the lv attribute; a
    /// duplicate at either level makes Dictionary.Add throw during parsing.
    /// </summary>
    public Dictionary<int, Dictionary<int, WeaponEnhanceSetting>> data = new Dictionary<int, Dictionary<int, WeaponEnhanceSetting>>();

	public UEWeaponEnhanceConf()
	{
	}

	/// <summary>
	/// 解析xml中的数据
	/// </summary>
	/// <param name="document"></param>
	protected override void ParseData(XmlDocument document)
	{
        data.Clear();

        var rootNode = document["root"];
        foreach(XmlElement root in rootNode)
        {
            int profId = UEXmlTools.GetInt(root, "id");
            var lvDic = new Dictionary<int, WeaponEnhanceSetting>();

            foreach (XmlElement level in root)
            {
                WeaponEnhanceSetting setting = new WeaponEnhanceSetting();
                setting.lv = UEXmlTools.GetInt(level, "lv");

                // Only leftweapon and rightweapon children are used, and a level that lacks one of
                // them leaves that side null.
                foreach (XmlElement enhanceWeapon in level)
                {
                    if (enhanceWeapon.Name == "leftweapon")
                    {
                        setting.LeftWeapon = GetEhance(enhanceWeapon, setting.lv);
                    }
                    else if (enhanceWeapon.Name == "rightweapon")
                    {
                        setting.RightWeapon = GetEhance(enhanceWeapon, setting.lv);
                    }
                }

                lvDic.Add(setting.lv, setting);
            }

            data.Add(profId, lvDic);
        }
    }

    private SingleWeaponEhance GetEhance(XmlElement element, int lv)
    {
        SingleWeaponEhance ehanceSetting = new SingleWeaponEhance();
        ehanceSetting.lv = lv;
        // The display name comes from a text key built from the level; for example, lv 3 looks up
        // ENHANCE_LEVEL_3.
        string key = string.Format("ENHANCE_LEVEL_{0}", ehanceSetting.lv);
        ehanceSetting.uiShowName = UEXmlConfigMan.GetInstance().GetConfigText(key);
        ehanceSetting.effectTex = UEXmlTools.GetStr(element, "effectTex", false);
        // When the attribute is absent, or its value does not split into exactly three parts, the
        // tint falls back to opaque black; only the wrong-count case is logged.
        if (element.HasAttribute("weaponTintColor"))
        {
            string temp    = UEXmlTools.GetStr(element, "weaponTintColor", false);
            string[] array = temp.Split(new char[] { ',' });
            if (array.Length != 3)
            {
                BelraVex.UELogMan.LogError("weapon enhance xml, weaponTinColor error!", BelraVex.LoggerFile.LF_DEFAULT);
                ehanceSetting.weaponTintColor = Color.black;
            }
            else
            {
                // Invariant culture keeps '.' as the decimal separator whatever the device locale,
                // and "1,0.5,0" gives Color(1, 0.5, 0, 1) with alpha fixed at 1.
                ehanceSetting.weaponTintColor = new Color(float.Parse(array[0], CultureInfo.InvariantCulture), float.Parse(array[1], CultureInfo.InvariantCulture), float.Parse(array[2], CultureInfo.InvariantCulture), 1f);
            }
        }
        else
        {
            ehanceSetting.weaponTintColor = Color.black;
        }

        // Tiling components are read as integers and widened to floats, while the offsets are read
        // as floats.
        ehanceSetting.tilling1     = new Vector2(UEXmlTools.GetInt(element, "tillingX1", false),
            UEXmlTools.GetInt(element, "tillingY1", false));
        ehanceSetting.offset1      = new Vector2(UEXmlTools.GetFloat(element, "offsetX1", false),
            UEXmlTools.GetFloat(element, "offsetY1", false));
        ehanceSetting.distortTex   = UEXmlTools.GetStr(element, "distortTexture", false);
        ehanceSetting.tilling2     = new Vector2(UEXmlTools.GetInt(element, "tillingX2", false),
            UEXmlTools.GetInt(element, "tillingY2", false));
        ehanceSetting.offset2      = new Vector2(UEXmlTools.GetFloat(element, "offsetX2", false),
            UEXmlTools.GetFloat(element, "offsetY2", false));
        ehanceSetting.tintColor    = new Color(UEXmlTools.GetFloat(element, "tintColorR", false),
            UEXmlTools.GetFloat(element, "tintColorG", false), UEXmlTools.GetFloat(element, "tintColorB", false),
            UEXmlTools.GetFloat(element, "tintColorA", false));
        ehanceSetting.heatTime     = UEXmlTools.GetFloat(element, "heatTime", false);
        ehanceSetting.strengthX    = UEXmlTools.GetFloat(element, "strengthX", false);
        ehanceSetting.strengthY    = UEXmlTools.GetFloat(element, "strengthY", false);
        ehanceSetting.speedX       = UEXmlTools.GetFloat(element, "scrollSpeedX", false);
        ehanceSetting.speedY       = UEXmlTools.GetFloat(element, "scrollSpeedY", false);
        ehanceSetting.bindEffectName = UEXmlTools.GetStr(element, "bindEffectName", false);

        return ehanceSetting;
    }

    public WeaponEnhanceSetting GetSettingByProfAndLv(int prof, int lv)
    {
        Dictionary<int, WeaponEnhanceSetting> dic;
        // Returns null when either the profession or the level is absent.
        if (data.TryGetValue(prof, out dic))
        {
            WeaponEnhanceSetting setting = null;
            if (dic.TryGetValue(lv, out setting))
            {
                return setting;
            }
        }

        return null;
    }

    public List<WeaponEnhanceSetting> GetProfEnhanceSettings(int prof)
    {
        Dictionary<int, WeaponEnhanceSetting> dic = null;
        data.TryGetValue(prof, out dic);
        
        if (dic == null) return null;

        // A new list is built on each call, so callers may change it without touching the map; the
        // order follows the dictionary's values and is not sorted by level here.
        List<WeaponEnhanceSetting> ret = new List<WeaponEnhanceSetting>(dic.Values);
        return ret;
    }

    public class WeaponEnhanceSetting
    {
        public int lv;
        public SingleWeaponEhance LeftWeapon;
        public SingleWeaponEhance RightWeapon;
    }

    public class SingleWeaponEhance {
        public string uiShowName;
        public int lv;
        public string effectTex;
        public Color  weaponTintColor;
        public Vector2 tilling1;
        public Vector2 offset1;
        public string distortTex;
        public Vector2 tilling2;
        public Vector2 offset2;

        public Color tintColor;
        public float heatTime;
        public float strengthX;
        public float strengthY;
        public float speedX;
        public float speedY;

        public string bindEffectName;

    }

}
