using System;
using System.Collections.Generic;
using BelraVex;

/// <summary>
/// The XML configs by type. A config is loaded from "Config&amp;&lt;type name&gt;" the first time
/// it is asked for; the texts the configs name by key come from the string table
/// CONFIG_TEXT_PATH (localized like the other text files).
/// </summary>
public class UEXmlConfigMan
{
    public enum ConfigType
    {
        UEClientSpecialConf,
        UIMiscConf,
        Instance,
        ItemPrice,
        WeaponEnhance,
        Charge,
        BuffLevelShow,
        HelpEvent,
        HelpInfo,
        LinkOperate,
        LoginRole,
        SkillShortcut,
        SystemSetting,
        GemCompose,
    }

    public const string CONFIG_ROOT_PATH = "Config&";
    public const string CONFIG_TEXT_PATH = "Config&Language&config_text";

    static UEXmlConfigMan msInstance;

    Dictionary<ConfigType, UEXmlConfigBase> mConfigs = new Dictionary<ConfigType, UEXmlConfigBase>();
    StringsMap mTexts;

    public static UEXmlConfigMan GetInstance()
    {
        if (msInstance == null)
        {
            msInstance = new UEXmlConfigMan();
        }
        return msInstance;
    }

    public static string GetConfigPath(ConfigType type)
    {
        return CONFIG_ROOT_PATH + type.ToString();
    }

    /// <summary>
    /// The config of the type, loaded on first use; null when its file is missing or bad (the
    /// next call tries again).
    /// </summary>
    public T GetConfig<T>(ConfigType type) where T : UEXmlConfigBase, new()
    {
        UEXmlConfigBase config;
        if (mConfigs.TryGetValue(type, out config))
        {
            return config as T;
        }

        T newConfig = new T();
        if (!newConfig.LoadData(GetConfigPath(type)))
        {
            return null;
        }
        mConfigs[type] = newConfig;
        return newConfig;
    }

    /// <summary>
    /// The text of a key; the key itself when the table has no text for it.
    /// </summary>
    public string GetConfigText(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return string.Empty;
        }
        if (mTexts == null)
        {
            mTexts = new StringsMap();
            string path = UELanguage.Get().GetLocalizeFilePath(CONFIG_TEXT_PATH);
            if (!mTexts.LoadData(path))
            {
                UELogMan.LogError("UEXmlConfigMan: cannot load " + path);
            }
        }
        string text = mTexts.GetString(key);
        return text ?? key;
    }
}
