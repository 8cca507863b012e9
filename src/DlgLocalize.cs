/*
 * Holds per-dialog lists of labels to localize and fills them from the shared DlgLocalizeMan.
 * Static labels get text looked up by their trimmed key. Bitmap-font labels get the manager's
 * global style for their font type, then a per-language override. LabelSetting applies only the
 * property groups whose apply flags are set. Clear blanks the same static labels that Translate
 * fills, and FindStaticLabel and GetStaticLabel give index-based access to them.
 */
using System;
using UnityEngine;

public class DlgLocalize : MonoBehaviour
{
    [Serializable]
    public class LableLocalize
    {
        public UILabel label;
        /// <summary>
        /// Looked up after Trim; a null, empty or whitespace-only key leaves the label untouched.
        /// </summary>
        public string key;
    }

    public enum Language
    {
        ZH_CN,
        ZH_TW,
        KOREAN,
        EN,
        RUSSIA,
    }

    [Serializable]
    public class FontLocalize
    {
        public UILabel label;
        /// <summary>
        /// Cast to int to pick the manager's global setting for this label.
        /// </summary>
        public UIAtlasMan.BitmapFontType fontType;

        // key = Language
        public LanguageSetting[] languageSettings;

        public bool UseLanguageSetting()
        {
            // A null or empty array means Translate does not style the label at all, not even with
            // the global setting.
            return (languageSettings != null && languageSettings.Length > 0);
        }

        public LabelSetting GetCustomSetting(Language language)
        {
            if (languageSettings != null)
            {
                // Linear scan that skips null entries and returns the first entry for the
                // language; later duplicates are ignored.
                for (int index = 0; index < languageSettings.Length; ++index)
                {
                    if (languageSettings[index] != null &&
                        languageSettings[index].language == language)
                    {
                        return languageSettings[index].labelSetting;
                    }
                }
            }
            return null;
        }
    }

    [Serializable]
    public class LanguageSetting
    {
        public Language language;
        public LabelSetting labelSetting;
    }

    [Serializable]
    public class LabelSetting
    {
        /// <summary>
        /// Master switch: when false, ApplySetting changes nothing and returns false, which
        /// Translate treats as a reason to skip the font swap and the override.
        /// </summary>
        public bool enableSetting = false;

        //文字色
        public bool applyColor = false;
        public Color labelColor;

        //文字大小
        public bool applySize = false;
        public int fontSize;

        //描边
        public bool applyEffect = false;
        public UILabel.Effect effectStyle;
        public Color effectColor;
        public Vector2 effectDistance;

        //间隔
        public bool applySpacing = false;
        public Vector2 spacing = Vector2.zero;
        
        //字体风格
        public bool applyfontStyle = false;
        public FontStyle fontStyle;

        /// <summary>
        /// Returns true whenever the label is non-null and enableSetting is set, even if no apply
        /// flag was on.
        /// </summary>
        public bool ApplySetting(UILabel label)
        {
            if (label == null) return false;
            if (!enableSetting) return false;

            if (applyColor)
            {
                label.color = labelColor;
            }
            if (applySize)
            {
                label.fontSize = fontSize;
            }
            if (applyEffect)
            {
                label.effectStyle = effectStyle;
                label.effectColor = effectColor;
                label.effectDistance = effectDistance;
            }
            if (applySpacing)
            {
                // Spacing is stored as floats and truncated toward zero; for example (2.7, -1.5)
                // becomes spacingX 2 and spacingY -1.
                label.spacingX = (int)spacing.x;
                label.spacingY = (int)spacing.y;
            }
            if (applyfontStyle)
            {
                label.fontStyle = fontStyle;
            }

            return true;
        }
    }

    public LableLocalize[] StaticLabels;
    public FontLocalize[] BitmapLabels;

    //迟加载dialog以后，重现设置文字。
    public void Translate(bool reload = false)
    {
        DlgLocalizeMan localMan = UIManager.Instance.GetLocalizeMan();
        if (localMan == null) return;
            

        // With reload set, the manager's config is read again before applying, so a changed
        // current language takes effect.
        if(reload)
        {
            localMan.Init();   
        }

        //静态字符串
        if (StaticLabels != null)
        {
            for (int index = 0; index < StaticLabels.Length; ++index )
            {
                if(StaticLabels[index] != null)
                {
                    if (StaticLabels[index].label == null) continue;
                    if (string.IsNullOrEmpty(StaticLabels[index].key)) continue;
                    if (string.IsNullOrEmpty(StaticLabels[index].key.Trim())) continue;

                    // Both the empty check and the lookup use the trimmed key; for example " title
                    // " looks up "title".
                    StaticLabels[index].label.text = localMan.GetString(StaticLabels[index].key.Trim());
                }
            }
        }

        //位图字
        if (BitmapLabels != null)
        {
            for (int index = 0; index < BitmapLabels.Length; ++index )
            {
                if(BitmapLabels[index] != null)
                {
                    if (BitmapLabels[index].label == null) continue;
                    if(BitmapLabels[index].UseLanguageSetting())
                    {
                        {
                            // The per-language setting is applied only after the global one
                            // succeeds, so it overrides only the properties it flags. If the
                            // global setting is disabled or missing, neither runs and the label's
                            // font stays unchanged.
                            DlgLocalize.LabelSetting setting = localMan.GetGlobalSetting(BitmapLabels[index].fontType);
                            if(setting != null && setting.ApplySetting(BitmapLabels[index].label))
                            {
                                // Drops the bitmap font and switches to UIAtlasMan's common font
                                // before the per-language override is applied.
                                BitmapLabels[index].label.bitmapFont = null;
                                BitmapLabels[index].label.ambigiousFont = UIAtlasMan.Instance.GetCommonFont();
                                DlgLocalize.LabelSetting lSetting = BitmapLabels[index].GetCustomSetting(localMan.GetCurLanguage());
                                if(lSetting != null)
                                {
                                    lSetting.ApplySetting(BitmapLabels[index].label);
                                }
                            } 
                        }
                    }
                }
            }
        }
    }

    public void Clear()
    {
        if (StaticLabels != null)
        {
            for (int index = 0; index < StaticLabels.Length; ++index)
            {
                if (StaticLabels[index] != null)
                {
                    if (StaticLabels[index].label == null) continue;
                    if (string.IsNullOrEmpty(StaticLabels[index].key)) continue;
                    if (string.IsNullOrEmpty(StaticLabels[index].key.Trim())) continue;

                    // Uses the same skip rules as Translate, so only the labels Translate would
                    // set are blanked.
                    StaticLabels[index].label.text = string.Empty;
                }
            }
        }
    }

    public int FindStaticLabel(UILabel label)
    {
        if (StaticLabels != null && label != null)
        {
            for (int index = 0; index < StaticLabels.Length; ++index)
            {
                if (StaticLabels[index] != null && 
                    StaticLabels[index].label != null &&
                    StaticLabels[index].label == label)
                {
                    return index;
                }
            }
        }
        // Returns -1 when no entry matches, or when label or StaticLabels is null; any other
        // result is a valid index for GetStaticLabel.
        return -1;
    }

    public LableLocalize GetStaticLabel(int index)
    {
        if (StaticLabels != null && index >= 0 && index < StaticLabels.Length)
            return StaticLabels[index];

        return null;
    }
}
