/*
 * Loads the static-label string map and the localize config, then builds one LabelSetting per
 * bitmap font type from config keys. Each key is prefixed with the current language and the font
 * type's upper-case name. DlgLocalize reads text through GetString and styles through
 * GetGlobalSetting and GetCurLanguage, so Init must have run before they are used.
 */
using System;
using System.Text;
using BelraVex;
using UnityEngine;

public class DlgLocalizeMan
{
    //静态字符管理器
    private StringsMap mStaticLableMap;
    //文字表现配置
    private StringsMap mLocalizeConf;

    private DlgLocalize.LabelSetting[] mGlobalSettings;

    private DlgLocalize.Language mCurLanguage;

    public DlgLocalizeMan()
    {
        mStaticLableMap = new StringsMap();
        mLocalizeConf = new StringsMap();
        // Two slots, indexed by the int value of UIAtlasMan.BitmapFontType; Init replaces every
        // slot with a new setting.
        mGlobalSettings = new DlgLocalize.LabelSetting[2];
    }

    public bool Init()
    {
        string file = UELanguage.Get().GetLocalizeFilePath("Config&Language&static_label");
        if (!mStaticLableMap.LoadData(file))
        {
            UELogMan.LogError("file load error! path=" + file, LoggerFile.LF_DEFAULT);
            return false;
        }

        if (!mLocalizeConf.LoadData("Config&Language&localize_conf"))
        {
            UELogMan.LogError("localize_conf load error!", LoggerFile.LF_DEFAULT);
            return false;
        }

        string curLanguage = mLocalizeConf.GetString("CUR_LANGUAGE");
        // Enum.Parse throws if CUR_LANGUAGE does not name a Language member, so that case does not
        // produce a false return.
        mCurLanguage = (DlgLocalize.Language)Enum.Parse(typeof(DlgLocalize.Language), curLanguage);
        for (int index = 0; index < mGlobalSettings.Length; ++index )
        {
            mGlobalSettings[index] = new DlgLocalize.LabelSetting();

            // Example: CUR_LANGUAGE "EN" and a font type whose name upper-cases to "FOO" give the
            // prefix "EN_FOO_", read below as keys such as "EN_FOO_ENABLE_SETTING".
            string keyPre = curLanguage + "_" + ((UIAtlasMan.BitmapFontType)index).ToString().ToUpper() + "_";

            mGlobalSettings[index].enableSetting = CommonUtility.GetBool(mLocalizeConf.GetString(keyPre + "ENABLE_SETTING"));

            mGlobalSettings[index].applyColor = CommonUtility.GetBool(mLocalizeConf.GetString(keyPre + "COLOR_APPLY"));
            mGlobalSettings[index].applySize = CommonUtility.GetBool(mLocalizeConf.GetString(keyPre + "SIZE_APPLY"));
            mGlobalSettings[index].applyEffect = CommonUtility.GetBool(mLocalizeConf.GetString(keyPre + "EFFECT_APPLY"));
            mGlobalSettings[index].applySpacing = CommonUtility.GetBool(mLocalizeConf.GetString(keyPre + "SPACING_APPLY"));
            mGlobalSettings[index].applyfontStyle = CommonUtility.GetBool(mLocalizeConf.GetString(keyPre + "FONT_STYLE_APPLY"));

            mGlobalSettings[index].labelColor = UEUITools.CovertStringToColor(mLocalizeConf.GetString(keyPre + "COLOR"));
            mGlobalSettings[index].fontSize = CommonUtility.GetInt(mLocalizeConf.GetString(keyPre + "SIZE"), false);

            string str = mLocalizeConf.GetString(keyPre + "EFFECT");
            // EFFECT and FONT_STYLE must name UILabel.Effect and FontStyle members with exact
            // case, because Enum.Parse is case-sensitive in this overload.
            mGlobalSettings[index].effectStyle = (UILabel.Effect)Enum.Parse(typeof(UILabel.Effect), str);
            mGlobalSettings[index].effectColor = UEUITools.CovertStringToColor(mLocalizeConf.GetString(keyPre + "EFFECT_COLOR"));
            mGlobalSettings[index].effectDistance = CommonUtility.GetVector(mLocalizeConf.GetString(keyPre + "EFFECT_DISTANCE"), false);
            mGlobalSettings[index].spacing = CommonUtility.GetVector(mLocalizeConf.GetString(keyPre + "SPACING"), false);

            string fontStyleStr = mLocalizeConf.GetString(keyPre + "FONT_STYLE");
            mGlobalSettings[index].fontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), fontStyleStr);
        }

        return true;
    }

    public string GetString(string key)
    {
        string text = null;
        if (mStaticLableMap != null)
        {
            text = mStaticLableMap.GetString(key);
            // The looked-up text passes through UEUITools.GetTextByPlatfrom before it is returned.
            text = UEUITools.GetTextByPlatfrom(text);
        }
        return text;
    }
    
    public DlgLocalize.LabelSetting GetGlobalSetting(UIAtlasMan.BitmapFontType fontType)
    {
        int index = (int)fontType;
        // An out-of-range font type returns null, which Translate treats as no styling.
        if(mGlobalSettings != null && index >= 0 && index < mGlobalSettings.Length)
        {
            return mGlobalSettings[index];
        }
        return null;
    }

    public DlgLocalize.Language GetCurLanguage()
    {
        return mCurLanguage;
    }
}
