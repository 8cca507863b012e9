/*
 * Defines the base Unity component that links the game to a native Android SDK. CreateInstance
 * makes the singleton as an SDKNorthAmerica component on a persistent GameObject and passes that
 * GameObject's name to Java. Nearly every request and callback here is a virtual no-op, or returns
 * false or an empty string, so real behaviour comes from the attached subclass. Shared login and
 * platform state sits in properties that only this class and its subclasses can set. The working
 * logic in the base covers pressure-based 3D touch for voice recording, where Touch3DCallBack arms
 * a timer and Update fires the long press, plus battery, orientation and notch queries and the
 * return-to-login sequence.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BelraVex;
using UEPlatform;

/// <summary>
/// Derives from MonoBehaviour so Unity drives Awake, Update and OnApplicationPause on the single
/// instance, and subclasses override the virtual members.
/// </summary>
public class SDKMan : MonoBehaviour
{
    // sign-in platforms of the north America build, as its login types number them
    public enum ENorthAmericaType { GPLogin = 1, FBLogin = 2, GCLogin = 3 }

    protected string channelId;

    protected string gameId;
    /// <summary>
    /// CreateInstance clears this when the instance is made, and the base IsInitSucced does not
    /// read it.
    /// </summary>
    public bool isSDKInitOver
    {
        get;
        protected set;
    }

    public bool isLoginSuccess
    {
        get;
        protected set;
    }

    public bool isShareSDKInit
    {
        get;
        protected set;
    }

    public string uid
    {
        get;
        protected set;
    }

    public string token
    {
        get;
        protected set;
    }

    public string username
    {
        get;
        protected set;
    }

    public bool isRightPermit
    {
        get;
        protected set;
    }


    public bool isLineFirstLogin
    {
        get;
        protected set;
    }

    public Action<List<AccountFriendInfo>> KaKaoFriendLst
    {
        get;
        protected set;
    }
    public List<PageNoticeInfo> NoticePage
    {
        get;
        protected set;
    }

    /// <summary>
    /// Set only by ScreenShot, and each call overwrites the previous URL.
    /// </summary>
    public string ScreenShotUrl;

    public bool isShowNoticePage;

    public bool isNeedToReportDownLoadConfirm;

    public bool isNeedToReportDownLoadFinish;

    public JAPAN_LOGIN_TYPE JPLoginType;

    public bool IsFBBind;

    public bool IsGCBind;

    public bool IsGPBind;

    public int NorthAmericaPlatform = 0;

    /// <summary>
    /// Null until CreateInstance runs, so GetInstance returns null before then.
    /// </summary>
    private static SDKMan mInstance;
    /// <summary>
    /// Holds the current Android activity, filled on the first GetJavaObject call and reused after
    /// that.
    /// </summary>
    private AndroidJavaObject mJavaObject;

    public string sdkGameID = string.Empty;
    public string TimeStamp = string.Empty;

    /// <summary>
    /// Starts true and changes only through SDKOrientationChange, while
    /// IsDeviceOrientationLandscapeLeft returns it without any native query.
    /// </summary>
    public bool DeviceOrientationLandscapeLeft = true;

    #region callbacks from android

    public virtual void InitSuccessCallBack(string msg)
    { 
    }

    public virtual void InitFailCallBack(string msg)
    { 
    }

    public virtual void ShareInitSuccessCallBack(string msg)
    { 
    }

    public virtual void ShareInitFailCallBack(string msg)
    { 
    }

    public virtual void LoginSuccessCallBack(string msg)
    { 
    }

    public virtual void LoginFailCallBack(string msg)
    { 
    }

    public virtual void PaySuccessCallBack(string msg)
    { 
    }

    public virtual void PayFailCallBack(string msg)
    { 
    }

    public virtual void BillingFinishPurchaseSuccessCallBack(string msg)
    {
    }

    public virtual void BillingFinishPurchaseFailCallBack(string msg)
    { 
    }

    public virtual void LogoutSuccessCallBack(string msg)
    { 
    }

    public virtual void LogoutFailCallBack(string msg)
    { 
    }

    public virtual void ExitGameSuccessCallBack(string msg)
    { 
    }

    public virtual void ExitGameFailCallBack(string msg)
    { 
    }

    public virtual void ShareSuccessCallBack(string msg)
    { 
    }

    public virtual void ShareFailCallBack(string msg)
    { 
    }

    public virtual void ShareCancelCallBack(string msg)
    { 
    }

    public virtual void VideoFinishCallBack()
    { 
    }

    public virtual void KaKaoKeepDeleteAccountCallBack(string msg)
    {
    }

    public virtual void KaKaoCancelSuccessCallBack(string msg)
    {
    }

    public virtual void KaKaoCancelFailCallBack(string msg)
    {
    }

    public virtual void KaKaoGetFriendsSuccessCallBack(string msg)
    {
    }

    public virtual void KaKaoGetFriendsFailCallBack(string msg)
    {
    }

    public virtual void KaKaoGetRightFriendsSuccessCallBack(string msg)
    {
    }

    public virtual void KaKaoGetRightFriendsFailCallBack(string msg)
    {
    }

    public virtual void KaKaoGetInviteFriendsSuccessCallBack(string msg)
    {
    }

    public virtual void KaKaoGetInviteFriendsFailCallBack(string msg)
    {
    }

    public virtual void KaKaoSendMessageSuccessCallBack(string msg)
    {
    }

    public virtual void KaKaoSendMessageFailCallBack(string msg)
    {
    }

    public virtual void KaKaoEventSuccessCallBack(string msg)
    {

    }

    public virtual void KaKaoEventFailCallBack(string msg)
    {
    }

    public virtual void BillingInitSuccessCallBack(string msg)
    {
    }

    public virtual void BillingInitFailCallBack(string msg)
    {
    }

    public virtual void BillingGetProductSuccessCallBack(string msg)
    {
    }

    public virtual void BillingGetProductFailCallBack(string msg)
    {
    }

    public virtual void LineMaintenanceCallBack(string msg)
    {
    }

    public virtual void SwitchAccountSuccessCallBack(string msg)
    {
    }

    public virtual void SwitchAccountFailCallBack(string msg)
    {
    }

    public virtual void BindSuccessCallBack(string msg)
    {

    }

    public virtual void BindFailCallBack(string msg)
    {

    }

    public virtual void DeleteAccountSuccessCallBack(string msg)
    {

    }

    public virtual void DeleteAccountFailCallBack(string msg)
    {

    }

    public virtual void BatterCallBack(string msg)
    {
        // The battery report from native code is passed on unparsed to the local info, and it is
        // dropped when no game exists yet.
        SyraTix mGame = UEGlobal.GetGame();
        if (mGame == null)
        {
            return;
        }
        mGame.LocalInfo.SetPower(msg);
    }

    /// <summary>
    /// Seconds of realtime a press must stay above the threshold before Update triggers a long
    /// press.
    /// </summary>
    private float mTouch3DActiveInterval = 1.5f;
    private float mTouch3DStartTime;
    /// <summary>
    /// Armed by Touch3DCallBack and cleared by a release, by Touch3DCancelCallBack, or by Update
    /// once it fires.
    /// </summary>
    private bool mTouch3DStartCheck = false;
    
    public virtual void Touch3DCallBack(string msg)
    {
        // A missing config does not block the handler, and only an explicitly disabled 3D touch
        // setting does.
        if (UEGlobal.GetConfig() != null && !UEGlobal.GetConfig().SysSet.Set3DTouch)
        {
            return;
        }
        DlgMainSendVoice mDialog = UEGlobal.GetUIMan().GetDialog<DlgMainSendVoice>();
        if (mDialog != null)
        {
            float mPower = 0f;
            // msg carries the press force, and a string that fails to parse leaves mPower at 0 so
            // it counts as a release.
            Single.TryParse(msg, out mPower);
            // Pressure updates are ignored while recording, and ending an active recording is left
            // to Touch3DCancelCallBack.
            if (!mDialog.IsRecording())
            {
                DlgLoading mLoading = UEGlobal.GetUIMan().GetDialog<DlgLoading>();
                if(mLoading != null)
                {
                    // Pressure during a loading screen disarms the timer and reports press-up with
                    // false, so no recording starts.
                    mTouch3DStartCheck = false;
                    mDialog.PressUpCallBack(false);
                    return;
                }
                UEWorld mCurWorld = UEGlobal.GetCurWorld();
                if(mCurWorld == null || !mCurWorld.WorldLoaded)
                {
                    mTouch3DStartCheck = false;
                    mDialog.PressUpCallBack(false);
                    return;
                }
                // For example, msg "0.05" falls under the 0.1 threshold and is treated as a
                // release, while "0.4" arms the timer.
                if (mPower < 0.1f)
                {
                    mTouch3DStartCheck = false;
                    mDialog.PressUpCallBack(false);
                }
                else
                {
                    // Only the first pressure update above the threshold records the start time,
                    // so later updates during the same press do not restart the 1.5 second wait.
                    if (!mTouch3DStartCheck)
                    {
                        mTouch3DStartCheck = true;
                        mTouch3DStartTime = Time.realtimeSinceStartup;
                    }
                }
            }         
        }
    }

    public virtual void Touch3DCancelCallBack(string msg)
    {
        if (UEGlobal.GetConfig() != null && !UEGlobal.GetConfig().SysSet.Set3DTouch)
        {
            return;
        }
        // Disarming first means Update cannot fire a long press after the finger lifts, even when
        // no dialog exists.
        mTouch3DStartCheck = false;
        DlgMainSendVoice mDialog = UEGlobal.GetUIMan().GetDialog<DlgMainSendVoice>();
        if (mDialog != null)
        {
            if (mDialog.IsRecording())
            {
                // Press-up with true is sent only when a recording is in progress.
                mDialog.PressUpCallBack(true);
            } 
        }
    }
    #endregion

    public virtual string GetGameID()
    {
        return string.Empty;
    }

    public virtual string GetChannelID()
    {
        return string.Empty;
    }

    /// <summary>
    /// The base does nothing and reports failure, so a subclass must override it to initialize
    /// anything.
    /// </summary>
    public virtual bool InitSDK()
    {
        return false;
    }

    public virtual bool IsInitSucced()
    {
        return false;
    }

    public virtual bool IsLoginSucced()
    {
        return false;
    }

    public virtual void Login()
    {

    }

    #region NEW SDK API
    public virtual void DataBreakPoint(string type, string extension = "")
    {

    }

    public virtual void GetKaKaoFriends(System.Action<List<AccountFriendInfo>> callback = null)
    {

    }

    public virtual void SDKGetLineFriends()
    {

    }

    public virtual void GetKaKaoRightFriends(List<string> lst, System.Action<List<string>> callback = null)
    {

    }

    public virtual void GetKaKaoInviteFriends(System.Action<List<AccountFriendInfo>> callback = null)
    {

    }

    public virtual void KaKaoFriendSendInviteMessage(string id, System.Action<string> succedcallback, System.Action<string, int, string> failcallback)
    {

    }
    public virtual void KakaoShowMsgSetting()
    {
        
    }
    #endregion
    public virtual bool HasSDKExit()
    {
        return false;
    }

    public virtual void ExitGame()
    {

    }

    public virtual void SDKPlayVideo()
    {

    }

    public virtual void LoginRoleInfo(RoleInfoSendType sendType, long roleid, string rolename, byte rolelevel, long roleleagueid, string rolecreatetime = "", string roleleveltime = "")
    {
        
    }

    public virtual void Purchase(string roleID, string zoneID, string itemID, string itemTitle, string itemDes, string price,
        string buyNum, string currency, string rate, string curCash)
    {

    }

    public virtual void Logout()
    {

    }

    public virtual void KaKaoCancel()
    {

    }

    public virtual void SDKKaKaoEvent()
    {

    }
    
    public virtual bool IsSDKSupportShare()
    {
        return false;
    }

    public virtual bool CanShare()
    {
        return false;
    }

    public virtual string GetLoginDeviceToken()
    {
        return string.Empty;
    }

    public virtual void Share(string title, string summary, string imageurl)
    {

    }

    public virtual void SetRoleInfo()
    {

    }

    public virtual void DoPurchase(string itemid,string shopid)
    {
        
    }

    public virtual string GetLineProviderType()
    {
        return string.Empty;
    }

    public virtual bool IsGuestAccountLogin()
    {
        return false;
    }

    public virtual string GetLineProviderKey()
    {
        return string.Empty;
    }

    public virtual void LineSequentialEvent(string val, string key)
    {

    }

    public virtual void StopGrowthy()
    {

    }

    public virtual void SendTuneSDKEvent(string eventname)
    {
    }

    public virtual void BindLineAccount()
    {

    }


    public virtual void SouthEastLogin(SOUTHEAST_LOGIN_TYPE loginType)
    {
    }

    public virtual void SouthEastContactUs()
    {
    }

    public virtual void SetTridentUILanguage()
    {
    }
    public virtual void AnalyticsTask(string eventkey, Dictionary<string, string> dic)
    {

    }

    public virtual void ManagedAuthorize()
    {

    }

    public virtual void DiaLogComment()
    {

    }

    public virtual void SelectRoleAnalyticsTask()
    {

    }

    public virtual bool IsGuestLogin()
    {
        return false;
    }

    public virtual void BindAccount()
    {
    }

    //send role level when levelup
    public virtual void UpdateRoleLevelInfo(string zoneId, long roleId, int roleLevel)
    {

    }

    public virtual void NorthAmeriacOperation(int platform, int operation = 0)
    {
        return;
    }

    public virtual void ReportServerID(int serverid, long roleId, string roleName)
    {

    }

    #region CallBack API
    public virtual void BindCallBack(string msg)
    {
    }

    public virtual void UnBindCallBack(string msg)
    {
    }

    public virtual void FAQView()
    {
    }

    public virtual void NorthAmericanPersonCenter()
    {
    }

    public virtual void ReportEvent(int lv)
    {
    }

    public virtual void SDKOpenWebBrowser(string url)
    {
    }

    public virtual void ShowPersonCenter()
    {

    }
    public virtual void ShowCafeCenter()
    {
    }

    public virtual void ReportClientEvent(string eventName,params string[] eventParams)
    {

    }

    public virtual void SDKPayAgeLimit()
    {

    }

    public virtual void BindJapanAccount()
    {

    }

    public virtual void DeleteJapanAccount()
    {

    }

    #endregion

    protected void SetReceiverName(string name)
    {
        try
        {
            // Goes through the singleton rather than this, and CallStatic on the activity object
            // invokes a static method of the activity's class; any exception is logged instead of
            // thrown.
            GetInstance().GetJavaObject().CallStatic("SDKSetReceiverName", new object[] { name });
        }
        catch (Exception e)
        {
            UELogMan.LogError("SetReceiverName, e = " + e.ToString(), LoggerFile.LF_DEFAULT);
        }
    }

    public static SDKMan GetInstance()
    {

        return mInstance;
    }

    public static void CreateInstance()
    {
        // Creation runs once, and later calls reuse the existing instance but still resend the
        // receiver name.
        if (mInstance == null)
        {
            GameObject instance = UEMonoTools.NewGameObject("SDKMan");
            // Keeps the object, and with it the native callback target, alive across scene loads.
            DontDestroyOnLoad(instance);
            // The attached component is the SDKNorthAmerica subclass, so virtual calls go to its
            // overrides; Unity runs its Awake inside AddComponent, before the flag reset and Reset
            // below.
            mInstance = instance.AddComponent<SDKNorthAmerica>();
            mInstance.isSDKInitOver = false;
            mInstance.Reset();
        }
        // The name sent is the GameObject's name, SDKMan, as given to NewGameObject above.
        mInstance.SetReceiverName(mInstance.transform.name);
    }

    public AndroidJavaObject GetJavaObject()
    {
        if (mJavaObject == null)
        {
            // Fetches UnityPlayer.currentActivity only on the first call.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            mJavaObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        return mJavaObject;
    }

    protected void ReturnBackToLogin()
    {
        UESession session = UEGlobal.GetSession();
        if (session != null)
        {
            // A null session is skipped and the logout to the login screen still proceeds, with
            // the change-line info reset last.
            session.Close();
        }
        UEMainFrame.Get().LogoutGame(UEMainFrame.LOGOUT_TYPE.BACKLOGIN);
        UEGlobal.GetServerListMan().ResetChangeLineInfo();
    }

    
    public virtual void CheckIfShowToolBar()
    { }

    #region UNITY APPLICATION FUNCTION
    public virtual void Awake()
    { 
    }

    public virtual void OnApplicationPause(bool pause)
    {
    }

    public virtual void Reset()
    { 
    }

    public virtual void Update()
    { 
        // Fires the long press once a press armed in Touch3DCallBack has lasted longer than
        // mTouch3DActiveInterval; for example, a press armed at 10.0 s fires on the first frame
        // after 11.5 s.
        if (mTouch3DStartCheck)
        {
            if (Time.realtimeSinceStartup - mTouch3DStartTime > mTouch3DActiveInterval)
            {
                // Returning here leaves the timer armed, so the long press fires on the first
                // frame after loading closes unless the press is cancelled first.
                DlgLoading mLoading = UEGlobal.GetUIMan().GetDialog<DlgLoading>();
                if (mLoading != null)
                {
                    //DlgLoading打开的时候，不响应长按3DTouch事件
                    return;
                }
                UEWorld mCurWorld = UEGlobal.GetCurWorld();
                if (mCurWorld != null && mCurWorld.WorldLoaded == true)
                {
                    DlgMainSendVoice mDialog = UEGlobal.GetUIMan().GetDialog<DlgMainSendVoice>();
                    if (mDialog != null)
                    {
                        mDialog.LongPressCallBack();
                    }
                }
                // Cleared even when the world is not loaded or the dialog is missing, so each
                // armed press is handled at most once.
                mTouch3DStartCheck = false;
            }
        }
    }
    #endregion

    #region screenShot
    public void ScreenShot(string url)
    {
        ScreenShotUrl = url;
        UELogMan.LogError("ScreenShot url=" + url, LoggerFile.LF_DEFAULT);
    }
    #endregion

    #region 是否是刘海屏
    public bool IsFullScreenCutout() 
    {
        bool res = false;
        
        // Unlike SetReceiverName this has no try/catch, so a failing native call throws to the
        // caller, and the false default is overwritten whenever the call succeeds.
        res = GetInstance().GetJavaObject().CallStatic<bool>("IsFullScreenCutout");
        
        return res;
    }
    #endregion

    public bool GetDeviceOrientationLandscapeLeft()
    {
        bool res = true;

        // Queries the native side on every call and leaves the cached
        // DeviceOrientationLandscapeLeft field unchanged.
        res = GetInstance().GetJavaObject().CallStatic<bool>("IsOrientationLeft");

        return res;
    }

    public bool IsDeviceOrientationLandscapeLeft()
    {
        return DeviceOrientationLandscapeLeft;
    }

    public void SDKOrientationChange(string sdkOrientation)
    {
        UELogMan.LogError("SDKOrientationChange::  " + sdkOrientation, LoggerFile.LF_DEFAULT);
        // Only the exact string "0" means landscape-left, and any other value such as "1" means
        // the opposite orientation.
        bool check = sdkOrientation.Equals("0");
        // The platform utility is notified only on a real change, so repeated reports of the same
        // orientation raise no event.
        if (DeviceOrientationLandscapeLeft != check)
        {
            DeviceOrientationLandscapeLeft = check;
            UEPlatformUtil.OnDeviceOrientationChanged(DeviceOrientationLandscapeLeft);
        }
    }
}
