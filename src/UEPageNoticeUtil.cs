using UnityEngine;

/// <summary>Whether the page notice pops at every login: the player can switch it off in the notice dialog.</summary>
public static class UEPageNoticeUtil
{
    public const string PAGE_NOTICE_KEY = "CanShowPageNotice";

    public static bool IsAlwaysPopPageNotice()
    {
        return PlayerPrefs.GetInt(PAGE_NOTICE_KEY, 1) != 0;
    }

    public static void SetCanShowPageNotice(bool canShow)
    {
        PlayerPrefs.SetInt(PAGE_NOTICE_KEY, canShow ? 1 : 0);
        PlayerPrefs.Save();
    }
}
