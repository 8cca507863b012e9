/*
 * Decides once, on the first IsPhone or IsScaleByHeight call, whether to use the phone layout and
 * whether to scale by height. Both answers are cached in static fields.
 */
using UnityEngine;

public class UIAdapter
{
    const float PAD_PHONE_SCREEN_SIZE = 6.5f;
    const float PAD_PHONE_WH_RATIO = 1.6f;
    const float PAD_PHONE_WH_RATIO_DIFF_MIN = 0.01f;

    static float msWidthHeightRatio;
    static bool msIsPhone;
    static float msScreenSize;
    static bool msIsScaleByHeight;
    static bool msIsInited;

    private static void InitUIAdapter()
    {
        msIsInited = true;
        msWidthHeightRatio = (float)Screen.width / (float)Screen.height;
        if (UEPlatform.Platform.ForcePhone)
        {
            msIsPhone = true;
        }
        else if (UEPlatform.Platform.ForcePad)
        {
            msIsPhone = false;
        }
        else if (IsOnMobileDevice())
        {
            msScreenSize = UEUITools.GetScreenSize();
            // Forced platform flags take precedence. Otherwise a screen size of 6.5 or more means
            // not a phone, and a smaller screen is a phone when width/height is at least 1.59; for
            // example, 1920x1080 gives 1.78, which counts as a phone.
            if (msScreenSize >= PAD_PHONE_SCREEN_SIZE)
            {
                msIsPhone = false;
            }
            else
            {
                msIsPhone = msWidthHeightRatio >= (PAD_PHONE_WH_RATIO - PAD_PHONE_WH_RATIO_DIFF_MIN);
            }
        }
        else
        {
            if (UEPlatform.Platform.EnableUIAdapterOnPC)
            {
                msIsPhone = msWidthHeightRatio >= (PAD_PHONE_WH_RATIO - PAD_PHONE_WH_RATIO_DIFF_MIN);
            }
            else
            {
                msIsPhone = false;
            }
        }

        // Scales by height when the ratio is at least about 1.768, the 1280x720 standard ratio
        // less 0.01. A 1920x1080 screen qualifies; 1024x768 (1.33) does not.
        msIsScaleByHeight = msWidthHeightRatio >= DlgRoot.UI_STANDARD_WH_RATIO - 0.01f;
    }

    public static bool IsPhone()
    {
        if (!msIsInited)
        {
            InitUIAdapter();
        }

        return msIsPhone;
    }

    public static bool IsScaleByHeight()
    {
        if (!msIsInited)
        {
            InitUIAdapter();
        }

        return msIsScaleByHeight;
    }

    public static bool IsOnMobileDevice()
    {
        return true;
    }
}
