/*
 * Gives the client one place to read per-district feature settings as static methods that callers
 * query directly, with no instance and no shared state. Most members return a fixed true or false,
 * so a feature's on or off state comes from the method body, not from runtime data.
 * GetThirdPartyTextKey maps an enum value to a localisation text key. IsAccountFriendFuncOpen
 * queries UEFunctionSwtich before returning.
 */
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography;
using UnityEngine;

public class UEDistrictConf
{
    public static bool IsAuctionGetBindCash()
    {
        return true;
    }

    public static bool IsEnableRadomName()
    {
        return true;
    }

    public static int GetMaxNameLen()
    {
		// Callers get the same fixed limit of 18 on every call.
		return 18;
    }

    public static bool IsEnableLocalNotify()
    {
        return true;
    }

    public static bool StopUpdateAudio()
    {
        return false;
    }

    public static bool IsSouthEastMobileControl()
    {
        return false;
    }

    public static bool IsMailSupportAddonAndMoney()
    {
        return true;
    }
    public static string GetLoginApplicationID()
    {
        // Callers get string.Empty here, not null, so string methods can be called on the result
        // without a null check.
        return string.Empty;
    }
    public static string GetThirdPartyTextKey(ThirdPartyTextType textType)
    {
        // The key starts empty, so any ThirdPartyTextType value without a case falls through to
        // default and the method returns string.Empty rather than null.
        string textKey = string.Empty;
        switch (textType)
        {
            case ThirdPartyTextType.THIRD_PARTY_FRIEND:
                // Each case assigns one fixed key and breaks; for example,
                // THIRD_PARTY_FRIEND_INVITE yields "FIREND_KAKAO_FRIEND_INVITE" exactly as
                // written, and that string must match the localisation table entry.
                textKey = "FIREND_KAKAO_FRIEND";
                break;
            case ThirdPartyTextType.THIRD_PARTY_FRIEND_INVITE:
                textKey = "FIREND_KAKAO_FRIEND_INVITE";
                break;
            case ThirdPartyTextType.THIRD_PARTY_FRIEND_IN_GAME:
                textKey = "FIREND_KAKAO_FRIEND_IN_GAME";
                break;
            case ThirdPartyTextType.THIRD_PARTY_IN_SAME_SERVER:
                textKey = "FRIEND_KAKAO_IN_SAME_SERVER";
                break;
            case ThirdPartyTextType.THIRD_PARTY_NO_SAME_SERVER:
                textKey = "FRIEND_KAKAO_NO_SAME_SERVER";
                break;
            case ThirdPartyTextType.THIRD_PARTY_FRIEND_SEND_INVITE_MSG:
                textKey = "FIREND_KAKAO_FRIEND_SEND_INVITE_MSG";
                break;
            case ThirdPartyTextType.THIRD_PARTY_FRIEND_SEND_INVITE_MSG_SUCCESS:
                textKey = "FIREND_KAKAO_FRIEND_SEND_INVITE_MSG_SUCCESS";
                break;
            case ThirdPartyTextType.THIRD_PARTY_FRIEND_SEND_INVITE_MSG_FAIL:
                textKey = "FIREND_KAKAO_FRIEND_SEND_INVITE_MSG_FAIL";
                break;
            case ThirdPartyTextType.THIRD_PARTY_BIND_GUEST:
                textKey = "FIREND_KAKAO_FRIEND_BIND_GUEST";
                break;
            default:
                break;
        }
        return textKey;
    }
    public static bool CanBindThirdPartyAccount()
    {
        return false;
    }

    public static bool IsDisableGiftCard()
    {
        return false;
    }

    public static bool IsDisablePushSetting()
    {
        return false;
    }

    public static bool IsMultiLanguage()
    {
        return false;
    }

    public static bool IsShowLotteryHelp()
    {
        return false;
    }

    public static List<LANGUAGE> GetSupportLanguageList()
    {
        // This returns null, not an empty list, so a caller that loops over the result must check
        // for null first or it will throw NullReferenceException.
        return null;
    }

    public static bool Is3rdPartyWhatsNew()
    {
        return false;
    }

    public static bool IsAccountFriendFuncOpen()
    {
        if (!UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_ACCOUNT_FRIEND))
        {
            return false;
        }

        return false;
    }

    public static bool CanShowLoginButton()
    {
        return false;
    }

    public static bool ShowSoutheastSetting()
    {
        return false;
    }
    
    public static bool IsIntegerGrade(int level)
    {
        // The level argument is never read, so every level, including zero or negative ones, gives
        // false.
        return false;
    }
    
    public static bool IsQuickGoToUseCash()
    {
        return false;
    }
    
    public static bool IsOpenPreviewPush()
    {
        return true;
    }

    public static bool IsShowTimeZonesDiff()
    {
        return true;
    }

    public static bool IsShowClientSupportContent()
    {
        return true;
    }

    public static bool IsDiaLogComment()
    {
        return false;
    }

    public static bool IsShowChatTranslate()
    {
        return true;
    }

    public static bool IsRussiaSelectRole()
    {
        return false;
    }

    public static bool IsNeedToAskPermit()
    {
        return false;
    }

    public static bool IsJapanBreakPoint()
    {
        return false;
    }

    public static bool IsOpenYunvaVoice()
    {
        // The last switch, like the ones above it, is a constant, so changing the behaviour means
        // editing the return value here.
        return false;
    }
}
