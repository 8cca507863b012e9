/*
 * Reports client analytics events at game milestones and maps login types to icon file names.
 * UEJapanDef holds the event-name strings, the numeric ids that choose among some of them, the
 * category labels and the PointType channel values. Each public Report method in UEJapanUtil picks
 * a name, either fixed, switched on an id, or looked up by profession, gender and create/delete in
 * GetRoleEventName, and passes it to the private ReportPoint. ReportPoint drops null or empty
 * names and forwards the rest to SDKMan's ReportClientEvent, with the channel as its integer
 * string and an optional category. No state is kept between calls, so the methods need no
 * particular call order.
 */
using UEDGameSystem;

using UnityEngine;

/// <summary>
/// UE日本用の定数
/// </summary>
public class UEJapanDef
{
    /// <summary>
    /// Event-name strings are passed unchanged as the first argument of ReportClientEvent, so
    /// editing one changes the name the SDK receives.
    /// </summary>
    public const string StartAppLaunch = "1_Start_AppLaunch";
    public const string StartCDNStart = "2_Start_CDNStart";
    public const string StartCDNSuccess = "3_Start_CDNSuccess";
    public const string StartTermsOfUse = "4_Start_TermsOfUse";
    public const string StartLogin_Guest = "5_Start_0_Login_Guest";
    public const string StartLogin_Google = "5_Start_1_Login_Google";
    public const string StartLogin_Twitter = "5_Start_2_Login_Twitter";
    public const string StartLogin_Facebook = "5_Start_3_Login_Facebook";
    public const string StartAccount = "6_Start_Account";
    public const string StartServer = "7_Start_Sever";
    public const string StartCharacter = "8_Start_Character";
    public const string StartGameJoin5rocks = "205_0_Login_GameJoin";
    public const string StartGameJoinAppFlyer = "9_Start_GameJoin";
    public const string Attendance = "21_Attendance";
    public const string AttendanceCon = "21_Attendance_Con";
    /// <summary>
    /// The escaped quotes are part of the value, so the name sent contains literal quote characters
    /// around Index.
    /// </summary>
    public const string CouponIndex = "21_Coupon_\"Index\"";
    public const string LoginGuest = "201_0_Login_Guest";
    public const string LoginGoogle = "202_1_Login_Google";
    public const string LoginTwitter = "203_2_Login_Twitter";
    public const string LoginFacebook = "204_3_Login_Facebook";
    public const string CharacterWarriorMaleCreate = "211_Character_W_M_C";
    public const string CharacterWarriorMaleDelete = "211_Character_W_M_D";
    public const string CharacterWarriorFemaleCreate = "212_Character_W_F_C";
    public const string CharacterWarriorFemaleDelete = "212_Character_W_F_D";
    public const string CharacterDemonMaleCreate = "213_Character_R_M_C";
    public const string CharacterDemonMaleDelete = "213_Character_R_M_D";
    /// <summary>
    /// An empty name here makes GetRoleEventName's result empty, and ReportPoint then sends nothing
    /// for that profession and gender.
    /// </summary>
    public const string CharacterDemonFemaleCreate = "";
    public const string CharacterDemonFemaleDelete = "";
    public const string CharacterMagaMaleCreate = "214_Character_M_M_C";
    public const string CharacterMagaMaleDelete = "214_Character_M_M_D";
    public const string CharacterMagaFemaleCreate = "215_Character_M_F_C";
    public const string CharacterMagaFemaleDelete = "215_Character_M_F_D";
    public const string CharacterDancerMaleCreate = "";
    public const string CharacterDancerMaleDelete = "";
    public const string CharacterDancerFemaleCreate = "216_Character_D_F_C";
    public const string CharacterDancerFemaleDelete = "216_Character_D_F_D";
    public const string CharacterArcherMaleCreate = "217_Character_A_M_C";
    public const string CharacterArcherMaleDelete = "217_Character_A_M_D";
    public const string CharacterArcherFemaleCreate = "218_Character_A_F_C";
    public const string CharacterArcherFemaleDelete = "218_Character_A_F_D";
    public const string CharacterDuelistMaleCreate = "219_Character_N_F_C";
    public const string CharacterDuelistMaleDelete = "219_Character_N_F_D";
    public const string CharacterDuelistFemaleCreate = "219_Character_N_F_C";
    public const string CharacterDuelistFemaleDelete = "219_Character_N_F_D";
    public const string TaskGuide0 = "220_Task_Guide_Stage_0";
    public const string TaskGuide1 = "220_Task_Guide_Stage_1";
    public const string TaskGuide2 = "220_Task_Guide_Stage_2";
    public const string OpenChargeDlg = "221_Open_Charge_Dialog";
    /// <summary>
    /// ReportActivity switches on these int ids to choose AttendanceCon or CouponIndex; any other
    /// id yields an empty name and no report.
    /// </summary>
    public const int AttendanceConId = 2;
    public const int CouponIndexId = 3;
    /// <summary>
    /// These are uint so they can be case labels in ReportTaskComplete, whose parameter is uint;
    /// ids other than these three produce no report.
    /// </summary>
    public const uint TaskGuide0Id = 209;
    public const uint TaskGuide1Id = 221;
    public const uint TaskGuide2Id = 158;
    /// <summary>
    /// Category labels become the third argument of ReportClientEvent, and only when ReportPoint
    /// receives a non-empty one.
    /// </summary>
    public const string Category_Start = "Start";
    public const string Category_Character = "Character";
    public const string Category_Login = "Login";
    public const string Category_Event = "Event";
    public const string Category_Purchase = "Purchase";
    public const string Category_Bonus = "Bonus";
    public const string Category_VIP = "VIP";
    /// <summary>
    /// ゲストのアイコンファイル名
    /// </summary>
    public const string JP_GUEST_ICON = "ico_guest";
    /// <summary>
    /// ツイッターのアイコンファイル名
    /// </summary>
    public const string JP_TWITTER_ICON = "icon_twitte";
    /// <summary>
    /// グーグルのアイコンファイル名
    /// </summary>
    public const string JP_GOOGLE_ICON = "ico_google";
    /// <summary>
    /// Facebookのアイコンファイル名
    /// </summary>
    public const string JP_FACEBOOK_ICON = "ico_facebook";
    /// <summary>
    /// お知らせURL
    /// </summary>
    public const string JP_SPECIAL_ITEM_LINK_URL = "https://community.example/game/posts/3?lfrom=copyUrl";
    public const string JP_SPECIAL_ITEM_LINK_URL2 = "https://community.example/game/posts/57?lfrom=copyUrl";
    public const string JP_Announcement_Url = "https://community.example/game/posts?menuId=1";
    public const string JP_UseTerms_Url = "https://community.example/game/posts/1?lfrom=copyUrl";
    public const string JP_PrivacyTerms_Url = "https://community.example//game/posts/2?lfrom=copyUrl";
    public const string JP_ChargeTerms_Url = "https://community.example/game/posts/3?lfrom=copyUrl";
    public const string JP_OfficalForum_Url = "https://forum.example/game/title";
    public const string JP_CustomerCenter_Url = "http://help.example/CMSUser/cms_user.asp";
    public const string JP_Help_Url = "https://community.example/game/posts?menuId=7";
    public const string JP_FAQ_Url = "https://community.example/game/posts?menuId=8";

    /// <summary>
    /// ポイント種類
    /// </summary>
    public enum PointType
    {
        /// <summary>
        /// ReportPoint sends the integer value, not the member name, so ROCKS goes out as "0" and
        /// APPFLYER as "1"; renumbering changes what the SDK receives.
        /// </summary>
        ROCKS = 0,              //5rocksにログを送信する
        APPFLYER = 1,           //AppFlyerにログを送信する
    }
}

/// <summary>
/// UE日本用のユーティリティ
/// </summary>
public class UEJapanUtil
{
    /// <summary>
    /// 2_Start_CDNStart
    /// 暗号化リソースのダウンロード開始の確認が終わったタイミング
    /// </summary>
    public static void ReportDownLoadConfirm()
    {
        // Sent on the ROCKS channel with the Start category, the same pairing used by
        // ReportDownLoadFinish and ReportStartServer.
        string eventName = UEJapanDef.StartCDNStart;
        ReportPoint(eventName, UEJapanDef.PointType.ROCKS, UEJapanDef.Category_Start);
    }

    /// <summary>
    /// 3_Start_CDNSuccess
    /// 暗号化リソースのダウンロードが終わったタイミング
    /// </summary>
    public static void ReportDownLoadFinish()
    {
        string eventName = UEJapanDef.StartCDNSuccess;
        ReportPoint(eventName, UEJapanDef.PointType.ROCKS, UEJapanDef.Category_Start);
    }

    /// <summary>
    /// 211_Character_W_M_C など
    /// キャラを作成・削除した際に送信する
    /// </summary>
    public static void ReportRoleEvent(int prof, int gender, bool isCreate)
    {
        // The name can be empty, for example for an Arms Female character, in which case the final
        // ReportPoint call sends nothing.
        string eventName = GetRoleEventName(prof, gender, isCreate);
        //AppFlyerのみ別の文言のものがある
        if (isCreate)
        {
            // On create, the generic StartCharacter event is reported on both channels before the
            // profession-specific event, and it is sent even when the specific name is empty.
            ReportCreateRole();
        }
        // Example: prof Magic, gender Female, isCreate true sends "215_Character_M_F_C" on ROCKS
        // with category Character, after the two StartCharacter reports.
        ReportPoint(eventName, UEJapanDef.PointType.ROCKS, UEJapanDef.Category_Character);

    }

    /// <summary>
    /// アクティビティ関連のイベント送信
    /// </summary>
    /// <param name="id"></param>
    public static void ReportActivity(int id)
    {
        // Only the ids in the switch map to names; for any other id, ReportPoint receives an empty
        // string and skips the report.
        string eventName = null;
        switch (id)
        {
            case UEJapanDef.AttendanceConId:
                eventName = UEJapanDef.AttendanceCon;
                break;
            case UEJapanDef.CouponIndexId:
                eventName = UEJapanDef.CouponIndex;
                break;
            default:
                eventName = string.Empty;
                break;
        }
        // Both activity names share the Bonus category with ReportSignIn.
        ReportPoint(eventName, UEJapanDef.PointType.ROCKS, UEJapanDef.Category_Bonus);
    }

    /// <summary>
    /// 205_0_Login_GameJoin
    /// ゲームに入場したタイミングで送信する
    /// </summary>
    public static void ReportGameJoin5rocks()
    {
        // This method and ReportGameJoinAppFlyer report the same milestone under different names,
        // one per channel, so a caller that wants both channels calls both methods.
        string eventName = UEJapanDef.StartGameJoin5rocks;
        ReportPoint(eventName, UEJapanDef.PointType.ROCKS, UEJapanDef.Category_Login);
    }

    /// <summary>
    /// 9_Start_GameJoin
    /// ゲームに入場したタイミングで送信する
    /// </summary>
    public static void ReportGameJoinAppFlyer()
    {
        string eventName = UEJapanDef.StartGameJoinAppFlyer;
        // No category is given, so ReportPoint uses the two-argument ReportClientEvent overload.
        ReportPoint(eventName, UEJapanDef.PointType.APPFLYER);
    }


    /// <summary>
    /// 21_Attendance
    /// サインイン成功した際に送信する
    /// </summary>
    public static void ReportSignIn()
    {
        string eventName = UEJapanDef.Attendance;
        ReportPoint(eventName, UEJapanDef.PointType.ROCKS, UEJapanDef.Category_Bonus);
    }

    /// <summary>
    /// 8_Start_Character
    /// キャラは作成した際に送信する
    /// </summary>
    public static void ReportCreateRole()
    {
        // The same event name goes out twice: on ROCKS with the Start category, then on APPFLYER
        // with no category.
        string eventName = UEJapanDef.StartCharacter;
        ReportPoint(eventName, UEJapanDef.PointType.ROCKS, UEJapanDef.Category_Start);
        ReportPoint(eventName, UEJapanDef.PointType.APPFLYER);
    }

    /// <summary>
    /// 220_Task_Guide_Stage_0～2
    /// タスクガイドが前移動した際に送信する
    /// </summary>
    public static void ReportTaskComplete(uint id)
    {
        // eventName stays null in the default branch, which ReportPoint treats the same as empty
        // and does not send.
        string eventName = null;
        switch (id)
        {
            case UEJapanDef.TaskGuide0Id:
                eventName = UEJapanDef.TaskGuide0;
                break;
            case UEJapanDef.TaskGuide1Id:
                eventName = UEJapanDef.TaskGuide1;
                break;
            case UEJapanDef.TaskGuide2Id:
                eventName = UEJapanDef.TaskGuide2;
                break;
            default:
                break;
        }
        // Example: id 221 maps to "220_Task_Guide_Stage_1" and is sent on APPFLYER with no
        // category.
        ReportPoint(eventName, UEJapanDef.PointType.APPFLYER);
    }

    /// <summary>
    /// 7_Start_Sever
    /// サーバ接続完了した際に送信する
    /// </summary>
    public static void ReportStartServer()
    {
        string eventName = UEJapanDef.StartServer;
        ReportPoint(eventName, UEJapanDef.PointType.ROCKS, UEJapanDef.Category_Start);
    }

    /// <summary>
    /// 221_Open_Charge_Dialog
    /// 課金ダイアログを開く際に送信する
    /// </summary>
    public static void ReportOpenChargeDlg()
    {
        string eventName = UEJapanDef.OpenChargeDlg;
        // Only the APPFLYER channel receives this event, without a category.
        ReportPoint(eventName, UEJapanDef.PointType.APPFLYER);
    }
    
    /// <summary>
    /// 送信する
    /// </summary>
    /// <param name="eventName"></param>
    /// <param name="pointType"></param>
    /// <param name="eventCategory"></param>
    private static void ReportPoint(string eventName, UEJapanDef.PointType pointType = UEJapanDef.PointType.ROCKS, string eventCategory = null)
    {
        if (!string.IsNullOrEmpty(eventName))
        {
            // Empty category text counts as absent, so the three-argument overload is used only
            // for a real label.
            if (!string.IsNullOrEmpty(eventCategory))
            {
                // The channel is turned into its numeric string before sending, for example
                // PointType.APPFLYER becomes "1".
                SDKMan.GetInstance().ReportClientEvent(eventName, ((int)pointType).ToString(), eventCategory);
            }
            else
            {
                SDKMan.GetInstance().ReportClientEvent(eventName, ((int)pointType).ToString());
            }
        }
    }
	
	
    /// <summary>
    /// イベント名を取得
    /// </summary>
    /// <returns></returns>
    public static string GetRoleEventName(int prof, int gender, bool isCreate)
    {
        // ECareer.Knight maps to the Warrior name constants.
        if (prof == (int)ECareer.Knight)
        {
            if (isCreate)
            {
                if (gender == (int)EGender.Male)
                {
                    return UEJapanDef.CharacterWarriorMaleCreate;
                }
                else if (gender == (int)EGender.Female)
                {
                    return UEJapanDef.CharacterWarriorFemaleCreate;
                }
            }
            else
            {
                if (gender == (int)EGender.Male)
                {
                    return UEJapanDef.CharacterWarriorMaleDelete;
                }
                else if (gender == (int)EGender.Female)
                {
                    return UEJapanDef.CharacterWarriorFemaleDelete;
                }
            }
        }
        else if (prof == (int)ECareer.Arms)
        {
            if (isCreate)
            {
                if (gender == (int)EGender.Male)
                {
                    return UEJapanDef.CharacterDemonMaleCreate;
                }
                else if (gender == (int)EGender.Female)
                {
                    // The Female branch returns an empty string directly, so neither creating nor
                    // deleting such a character produces a profession-specific report.
                    return string.Empty;
                }
            }
            else
            {
                if (gender == (int)EGender.Male)
                {
                    return UEJapanDef.CharacterDemonMaleDelete;
                }
                else if (gender == (int)EGender.Female)
                {
                    return string.Empty;
                }
            }
        }
        else if (prof == (int)ECareer.Magic)
        {
            if (isCreate)
            {
                if (gender == (int)EGender.Male)
                {
                    return UEJapanDef.CharacterMagaMaleCreate;
                }
                else if (gender == (int)EGender.Female)
                {
                    return UEJapanDef.CharacterMagaFemaleCreate;
                }
            }
            else
            {
                if (gender == (int)EGender.Male)
                {
                    return UEJapanDef.CharacterMagaMaleDelete;
                }
                else if (gender == (int)EGender.Female)
                {
                    return UEJapanDef.CharacterMagaFemaleDelete;
                }
            }
        }
        else if (prof == (int)ECareer.Dance)
        {
            if (isCreate)
            {
                if (gender == (int)EGender.Male)
                {
                    // A male character of this profession also yields an empty name, so nothing
                    // profession-specific is reported.
                    return string.Empty;
                }
                else if (gender == (int)EGender.Female)
                {
                    return UEJapanDef.CharacterDancerFemaleCreate;
                }
            }
            else
            {
                if (gender == (int)EGender.Male)
                {
                    return string.Empty;
                }
                else if (gender == (int)EGender.Female)
                {
                    return UEJapanDef.CharacterDancerFemaleDelete;
                }
            }
        }
        else if (prof == (int)ECareer.Bow)
        {
            if (isCreate)
            {
                if (gender == (int)EGender.Male)
                {
                    return UEJapanDef.CharacterArcherMaleCreate;
                }
                else if (gender == (int)EGender.Female)
                {
                    return UEJapanDef.CharacterArcherFemaleCreate;
                }
            }
            else
            {
                if (gender == (int)EGender.Male)
                {
                    return UEJapanDef.CharacterArcherMaleDelete;
                }
                else if (gender == (int)EGender.Female)
                {
                    return UEJapanDef.CharacterArcherFemaleDelete;
                }
            }
        }
        else if (prof == (int)ECareer.Duelist)
        {
            if (isCreate)
            {
                if (gender == (int)EGender.Male)
                {
                    return UEJapanDef.CharacterDuelistMaleCreate;
                }
                else if (gender == (int)EGender.Female)
                {
                    return UEJapanDef.CharacterDuelistFemaleCreate;
                }
            }
            else
            {
                if (gender == (int)EGender.Male)
                {
                    return UEJapanDef.CharacterDuelistMaleDelete;
                }
                else if (gender == (int)EGender.Female)
                {
                    return UEJapanDef.CharacterDuelistFemaleDelete;
                }
            }
        }
        // Reached for unknown professions, or for a known profession when gender matches neither
        // Male nor Female; the empty result means ReportPoint sends nothing.
        return string.Empty;
    }

    /// <summary>
    /// ログインタイプからアイコン取得
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static string GetIconNameByPlatformType(JAPAN_LOGIN_TYPE type)
    {
        // Each listed login type returns its own icon constant.
        switch (type)
        {
            case JAPAN_LOGIN_TYPE.GUEST:
                return UEJapanDef.JP_GUEST_ICON;
            case JAPAN_LOGIN_TYPE.FACEBOOK:
                return UEJapanDef.JP_FACEBOOK_ICON;
            case JAPAN_LOGIN_TYPE.TWITTER:
                return UEJapanDef.JP_TWITTER_ICON;
            case JAPAN_LOGIN_TYPE.GOOGLEPLAY:
                return UEJapanDef.JP_GOOGLE_ICON;
        }
        // Any JAPAN_LOGIN_TYPE not listed above falls back to the guest icon, so the caller always
        // gets a non-empty name.
        return UEJapanDef.JP_GUEST_ICON;
    }
}
