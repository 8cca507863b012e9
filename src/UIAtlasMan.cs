using UnityEngine;

/// <summary>
/// The shared atlases and fonts of the UI.
/// </summary>
public class UIAtlasMan
{
    public enum AtlasType
    {
        Item = 0,
    }

    /// <summary>
    /// Bitmap font kinds; DlgLocalizeMan reads one style setting per kind.
    /// </summary>
    public enum BitmapFontType
    {
        Normal = 0,
        Title = 1,
    }

    public const string COMMON_FONT_PATH = "Interface&Fonts&CommonFont";

    private static UIAtlasMan msInstance;
    private Object mCommonFont;

    public static UIAtlasMan Instance
    {
        get
        {
            if (msInstance == null)
            {
                msInstance = new UIAtlasMan();
            }
            return msInstance;
        }
    }

    /// <summary>
    /// The common dynamic font, loaded once.
    /// </summary>
    public Object GetCommonFont()
    {
        if (mCommonFont == null)
        {
            mCommonFont = BelraVex.BelraVexRoot.ResMgr.GetAsset(COMMON_FONT_PATH) as Object;
        }
        return mCommonFont;
    }
}
