/// <summary>
/// Adapts the shared SDK manager to a native Java-side SDK by forwarding init, login, bind, pay,
/// report and user-center requests as static Java calls, and by handling the comma-separated result
/// strings that come back through the callback overrides. Control runs from InitSDK to the native
/// init, then InitSuccessCallBack marks init done and starts Login when the login dialog is open.
/// Login goes through NorthAmeriacOperation, and the reply lands in LoginSuccessCallBack, which
/// fills uid, token and the two bind flags. The init and login flags are the shared state: pay,
/// role-info and toolbar paths check both before acting, and Reset clears the login state.
/// </summary>
public class SDKNorthAmerica : SDKMan
{
    public enum ENUM_LOGIN_TYPE
    {
        AUTO = 0,
        GOOGLE = 1,
        FACEBOOK = 2,
        GAMECENTER = 3,
    }

    public enum ENUM_OPERATION
    {
        LOGIN = 0,
        BIND = 1,
        UNBIND = 2,
    }

    public enum REPORT_TYPE
    {
        CreateRole = 10001,
        Recharge1 = 20001,
        Recharge2 = 20002,
        Recharge3 = 20003,
        Recharge4 = 20004,
        Recharge5 = 20005,
        Recharge6 = 20006,
        Recharge7 = 20007,
        Recharge8 = 20008,
        Recharge9 = 20009,
        Recharge10 = 20010,
        Recharge11 = 20011,

        Consume1 = 30001,
        Consume2 = 30002,
        Consume3 = 30003,
        Consume4 = 30004,
    }

    /// <summary>
    /// Exact level at which LoginRoleInfo fires the native level event; other levels send nothing
    /// from that method.
    /// </summary>
    private const int LEVEL_TO_SEND_MESSAGE_TO_TAIWAN = 10;

    public SDKNorthAmerica()
    {

    }

    /// <summary>
    /// Clears the session so that IsLoginSucced reports false and Login will start a new native
    /// login. The toolbar check then takes the hide branch because the login flag is now false. The
    /// platform selector goes back to 0, which NorthAmeriacOperation treats as the automatic login
    /// type.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        uid = string.Empty;
        token = string.Empty;
        isLoginSuccess = false;

        CheckIfShowToolBar();
        NorthAmericaPlatform = 0;
    }

    /// <summary>
    /// Returns false when the channel SDK is off or the native call throws, and true when init is
    /// already done or the native init was requested. It does not set isSDKInitOver; that happens
    /// only when InitSuccessCallBack arrives, so a true result here does not yet mean the SDK is
    /// ready.
    /// </summary>
    public override bool InitSDK()
    {
        if (!UEGlobal.IsUseChannelSDK())
        {
            return false;
        }

        BelraVex.UELogMan.LogWarning("SDK INIT!", BelraVex.LoggerFile.LF_DEFAULT);

        if (isSDKInitOver)
        {
            BelraVex.UELogMan.LogWarning("SDK already INIT!", BelraVex.LoggerFile.LF_DEFAULT);
            return true;
        }

        try
        {            
            NorthAmericaPlatform = 0;            
            SDKMan.GetInstance().GetJavaObject().CallStatic("SDKInit");
        }
        catch (System.Exception e)
        {
            BelraVex.UELogMan.LogError("Init, e = " + e.ToString(), BelraVex.LoggerFile.LF_DEFAULT);
            return false;
        }

        return true;
    }

    /// <summary>
    /// The toolbar is shown only when init has finished, a login has succeeded and the SDK-window
    /// function switch is on; otherwise it is hidden.
    /// </summary>
    public override void CheckIfShowToolBar()
    {
        if (isSDKInitOver && isLoginSuccess && UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_OPEN_SDK_WINDOW))
        {
            ShowToolBar();
        }
        else
        {
            HideToolBar();
        }
    }

    private void ShowToolBar()
    {
        try
        {
            if(!isSDKInitOver || !isLoginSuccess)
            {
                return;
            }
        }
        catch (System.Exception e)
        {
            BelraVex.UELogMan.LogError("ShowToolBar, e = " + e.ToString(), BelraVex.LoggerFile.LF_DEFAULT);
        }
    }

    private void HideToolBar()
    {
        try
        {
            if (!isSDKInitOver || !isLoginSuccess)
            {
                return;
            }
        }
        catch (System.Exception e)
        {
            BelraVex.UELogMan.LogError("HideToolBar, e = " + e.ToString(), BelraVex.LoggerFile.LF_DEFAULT);
        }
    }

    /// <summary>
    /// Runs when the native side reports that init is done. It sets the flag that Login, Purchase
    /// and LoginRoleInfo depend on, then starts a login automatically only while the login dialog
    /// exists.
    /// </summary>
    public override void InitSuccessCallBack(string msg)
    {
        BelraVex.UELogMan.LogWarning("SDK INIT SUCCESS!", BelraVex.LoggerFile.LF_DEFAULT);

        isSDKInitOver = true;

        CheckIfShowToolBar();

        DlgLogin login = UEGlobal.GetUIMan().GetDialog<DlgLogin>();

        if (login != null)
        {
            Login();
        }
    }

    /// <summary>
    /// A second success while already logged in sends the game back to the login screen, but the
    /// new data is still parsed below. The login flag is set before the field count is checked, so
    /// a reply with fewer than nine fields leaves the session marked logged in with uid and token
    /// unchanged.
    /// </summary>
    public override void LoginSuccessCallBack(string msg)
    {
        NorthAmericaPlatform = 0;
        if (isLoginSuccess)
        {
            ReturnBackToLogin();
        }
        else
        {
            isLoginSuccess = true;
            CheckIfShowToolBar();
        }

        BelraVex.UELogMan.LogWarning("SDK LOGIN SUCCESS", BelraVex.LoggerFile.LF_DEFAULT);

        string[] arr = msg.Split(',');
        if (arr.Length < 9)
        {
            BelraVex.UELogMan.LogWarning("sdk login call back data error!", BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }

        // Field layout used here: 0 uid, 1 token, 2 timestamp, 6 user name, 7 Google bind flag, 8
        // Facebook bind flag.
        uid = arr[0];
        token = arr[1];
        TimeStamp = arr[2];

        int isLogin = -1;
        // If parsing fails, TryParse writes 0, so any value other than the text "1" gives false.
        // For example, "1" sets IsGPBind to true, while "0" or "x" sets it to false.
        int.TryParse(arr[7], out isLogin);
        IsGPBind = (isLogin == 1);

        int isLoginFB = -1;
        int.TryParse(arr[8], out isLoginFB);
        IsFBBind = (isLoginFB == 1);

        string userName = arr[6];
        gameId = ((int)UEPlatform.Platform.GameID).ToString();
    }

    public override void LoginFailCallBack(string msg)
    {
        BelraVex.UELogMan.LogWarning("SDK LOGIN FAILED, MSG = " + msg, BelraVex.LoggerFile.LF_DEFAULT); 
        UEGlobal.ShowNotify(msg, DlgTipMan.MessageType.ERROR);
    }

    /// <summary>
    /// Success and failure of an account switch both clear the session and return to the login
    /// screen.
    /// </summary>
    public override void SwitchAccountSuccessCallBack(string msg)
    {
        BelraVex.UELogMan.LogWarning("SDK SwitchAccount Success, MSG = " + msg, BelraVex.LoggerFile.LF_DEFAULT);

        Reset();
        ReturnBackToLogin();
    }

    public override void SwitchAccountFailCallBack(string msg)
    {
        BelraVex.UELogMan.LogWarning("SDK SwitchAccount FAILED, MSG = " + msg, BelraVex.LoggerFile.LF_DEFAULT);

        Reset();
        ReturnBackToLogin();
    }

    public override void PaySuccessCallBack(string msg)
    {
        BelraVex.UELogMan.LogWarning("PaySuccessCallBack----" + msg, BelraVex.LoggerFile.LF_DEFAULT);
    }

    public override void PayFailCallBack(string msg)
    {
        BelraVex.UELogMan.LogWarning("PayFailCallBack----" + msg, BelraVex.LoggerFile.LF_DEFAULT); 
    }
    
    /// <summary>
    /// Acts only while logged in, so a logout notice that arrives after Reset has already run does
    /// not reset again or reopen the login screen.
    /// </summary>
    public override void LogoutSuccessCallBack(string msg)
    {
        BelraVex.UELogMan.LogWarning("LogoutSuccessCallBack----" + msg, BelraVex.LoggerFile.LF_DEFAULT); 
        if(isLoginSuccess)
        {
            Reset();
            ReturnBackToLogin();
        }
    }

    public override void LogoutFailCallBack(string msg)
    {
        BelraVex.UELogMan.LogWarning("LogoutFailCallBack----" + msg, BelraVex.LoggerFile.LF_DEFAULT); 
        /// not need to do anything
    }

    /// <summary>
    /// Clears the session before asking the game to exit.
    /// </summary>
    public override void ExitGameSuccessCallBack(string msg)
    {
        BelraVex.UELogMan.LogWarning("SDK EXIT GAME SUCCESS, MSG = " + msg, BelraVex.LoggerFile.LF_DEFAULT);
        Reset();
        UEGlobal.ExitGame();
    }

    public override void ExitGameFailCallBack(string msg)
    {
        BelraVex.UELogMan.LogWarning("SDK EXIT GAME FAILED, MSG = " + msg, BelraVex.LoggerFile.LF_DEFAULT);
    }

    /// <summary>
    /// A reply starting with "true" must carry at least seven fields: 4 holds the Google flag, 5
    /// the Facebook flag and 6 the text to show. For example, "true,a,b,c,1,0,Done" sets IsGPBind
    /// true and IsFBBind false and shows "Done". Any other first field needs at least two fields,
    /// and field 1 is shown.
    /// </summary>
    public override void BindCallBack(string msg)
    {
        BelraVex.UELogMan.LogWarning("BindCallBack msg:" + msg, BelraVex.LoggerFile.LF_DEFAULT);

        string[] arr = msg.Split(',');
        
        if(arr[0] == "true")
        {
            if (arr.Length < 7)
            {
                BelraVex.UELogMan.LogWarning("BindCallBack data error!", BelraVex.LoggerFile.LF_DEFAULT);
                return;

            }
            bool isChange;

            int isLogin = -1;
            int.TryParse(arr[4], out isLogin);
            isChange = (isLogin == 1);
            // The comparison only skips assigning an equal value, so the result is the same as
            // assigning isChange directly.
            if (isChange != IsGPBind)
            {
                IsGPBind = isChange;
            }

            int isLoginFB = -1;
            int.TryParse(arr[5], out isLoginFB);
            isChange = (isLoginFB == 1);
            if (isChange != IsFBBind)
            {
                IsFBBind = isChange;
            }

            UEGlobal.ShowNotify(arr[6], DlgTipMan.MessageType.ERROR);
        }
        else
        {
            if (arr.Length < 2)
            {
                BelraVex.UELogMan.LogWarning("BindCallBack data error!", BelraVex.LoggerFile.LF_DEFAULT);
                return;
            }
            UEGlobal.ShowNotify(arr[1], DlgTipMan.MessageType.ERROR);
        }

        //刷新Ui状态
        DlgPushSetting pushSetting = UEGlobal.GetUIMan().GetDialog<DlgPushSetting>();
        if(pushSetting != null)
        {
            pushSetting.RefreshNorthAmericaBind();
        }
    }

    /// <summary>
    /// Parses the same field layout as BindCallBack and updates the same two flags, so a bind reply
    /// and an unbind reply leave identical state for identical input.
    /// </summary>
    public override void UnBindCallBack(string msg)
    {
        BelraVex.UELogMan.LogWarning("UnBindCallBack msg:" + msg, BelraVex.LoggerFile.LF_DEFAULT);

        string[] arr = msg.Split(',');

        if (arr[0] == "true")
        {
            if (arr.Length < 7)
            {
                BelraVex.UELogMan.LogWarning("BindCallBack data error!", BelraVex.LoggerFile.LF_DEFAULT);
                return;

            }
            bool isChange;

            int isLogin = -1;
            int.TryParse(arr[4], out isLogin);
            isChange = (isLogin == 1);
            if (isChange != IsGPBind)
            {
                IsGPBind = isChange;
            }

            int isLoginFB = -1;
            int.TryParse(arr[5], out isLoginFB);
            isChange = (isLoginFB == 1);
            if (isChange != IsFBBind)
            {
                IsFBBind = isChange;
            }

            UEGlobal.ShowNotify(arr[6], DlgTipMan.MessageType.ERROR);
        }
        else
        {
            if (arr.Length < 2)
            {
                BelraVex.UELogMan.LogWarning("BindCallBack data error!", BelraVex.LoggerFile.LF_DEFAULT);
                return;
            }
            UEGlobal.ShowNotify(arr[1], DlgTipMan.MessageType.ERROR);
        }

        //刷新Ui状态
        DlgPushSetting pushSetting = UEGlobal.GetUIMan().GetDialog<DlgPushSetting>();
        if (pushSetting != null)
        {
            pushSetting.RefreshNorthAmericaBind();
        }
    }

    /// <summary>
    /// Returns an empty string if reading the platform game ID throws.
    /// </summary>
    public override string GetGameID()
    {
        string gameID = string.Empty;

        try
        {
            gameID = ((int)UEPlatform.Platform.GameID).ToString();
            BelraVex.UELogMan.LogWarning("SDK GET GAME ID ! already init over = " + isSDKInitOver + " GAME ID = " + gameID , BelraVex.LoggerFile.LF_DEFAULT);
        }
        catch (System.Exception e)
        {
            BelraVex.UELogMan.LogError("GetGameID, e = " + e.ToString(), BelraVex.LoggerFile.LF_DEFAULT);
        }
        return gameID;
    }

    /// <summary>
    /// Writes the fixed value into the shared channelId field as well as returning it.
    /// </summary>
    public override string GetChannelID()
    {
        channelId = "2001";
        return channelId;
    }

    /// <summary>
    /// Defaults to true, so a missing Java object or a failed native call both report the SDK as
    /// initialized. Only a successful native call can return false.
    /// </summary>
    public override bool IsInitSucced()
    {
        bool isSDKInit = true;

        try
        {
            if (SDKMan.GetInstance().GetJavaObject() != null)
            {
				isSDKInit = SDKMan.GetInstance().GetJavaObject().CallStatic<bool>("IsInitSucced");
            }
        }
        catch (System.Exception e)
        {
            BelraVex.UELogMan.LogError("IsInitSucced, e = " + e.ToString(), BelraVex.LoggerFile.LF_DEFAULT);
        }

        return isSDKInit;
    }

    public override bool IsLoginSucced()
    {
        return isLoginSuccess;
    }

    /// <summary>
    /// Refreshes isSDKInitOver from the native query before deciding, then does nothing if init has
    /// not finished or a login is already active. Exceptions thrown by the native login call are
    /// caught and logged here.
    /// </summary>
    public override void Login()
    {
        BelraVex.UELogMan.LogWarning("SDK LOGIN!", BelraVex.LoggerFile.LF_DEFAULT);
        try
        {
            
            isSDKInitOver = IsInitSucced();

            BelraVex.UELogMan.LogWarning("SDK LOGIN! already init over = " + isSDKInitOver + " already login successed = " + isLoginSuccess, BelraVex.LoggerFile.LF_DEFAULT);

            if (!isSDKInitOver)
            {
                return;
            }

            if (isLoginSuccess)
            {
                return;
            }
            NorthAmeriacOperation(NorthAmericaPlatform, (int)ENUM_OPERATION.LOGIN);
        }
        catch (System.Exception e)
        {
            BelraVex.UELogMan.LogError("Login, e = " + e.ToString(), BelraVex.LoggerFile.LF_DEFAULT);
        }
    }

    /// <summary>
    /// Acts only after init and login. It fires the native level event when the role level is
    /// exactly 10: level 10 sends it, while 9 or 11 do not.
    /// </summary>
    public override void LoginRoleInfo(RoleInfoSendType sendType, long roleid, string rolename, byte rolelevel, long roleleagueid, string rolecreatetime = "", string roleleveltime = "")
    {
		BelraVex.UELogMan.LogWarning("SDK LOGIN ROLE INFO ! already init over = " + isSDKInitOver + " already login success = " + isLoginSuccess
            + " roleid = " + roleid + " rolename" + rolename + " rolelevel" + rolelevel
            + " roleleagueid" + roleleagueid + " SEND TYPE = " + sendType + " rolecreatetime = " + rolecreatetime 
            + " roleleveltime = " + roleleveltime, BelraVex.LoggerFile.LF_DEFAULT);

        try
        {
            if (!isSDKInitOver || !isLoginSuccess)
            {
                return;
            }

            int level = System.Convert.ToInt32(rolelevel);
            if (level == LEVEL_TO_SEND_MESSAGE_TO_TAIWAN)
            {
                SDKMan.GetInstance().GetJavaObject().CallStatic("SDKAddLevelEvent");
            }
        }
        catch (System.Exception e)
        {
            BelraVex.UELogMan.LogError("LoginRoleInfo, e = " + e.ToString(), BelraVex.LoggerFile.LF_DEFAULT);
        }
    }

    /// <summary>
    /// Stops with a logged error before calling the native pay when init or login is missing, when
    /// no player matches the role ID, or when no game object exists. A role ID that is not numeric
    /// parses to 0 and is looked up as player 0.
    /// </summary>
    public override void Purchase(string roleID, string zoneID, string itemID, string itemTitle, string itemDes, string price, string buyNum, string currency, string rate, string curCash)
    {
        try
        {
			BelraVex.UELogMan.LogWarning("SDK Pay, roleID = " + roleID + " zoneID = " + zoneID + " itemID = " + itemID + " itemTitle = " + itemTitle 
                + " itemDes = " + itemDes
                + " price = " + price 
                + " buyNum = " + buyNum
                + " currency = " + currency
                + " rate = " + rate
                + " curCash = " + curCash, BelraVex.LoggerFile.LF_DEFAULT);
			if (!isSDKInitOver||!isLoginSuccess) 
			{
				BelraVex.UELogMan.LogError ("Pay error! itemid: " + itemID + " isSDKInitOver: " + isSDKInitOver + " isLoginSuccess: " + isLoginSuccess, BelraVex.LoggerFile.LF_DEFAULT);
				return;
			}

			long lRoleID = 0;
			long.TryParse (roleID, out lRoleID);
			UEPlayer player = UEGlobal.GetPlayer (lRoleID);
			if (player == null) 
			{
				BelraVex.UELogMan.LogError ("Pay error! no player cid=: " + roleID, BelraVex.LoggerFile.LF_DEFAULT);
				return;
			}
			if (UEGlobal.GetGame () == null) 
			{
				BelraVex.UELogMan.LogError ("Pay error! : UEGlobal.GetGame() = null", BelraVex.LoggerFile.LF_DEFAULT);
				return;
			}

			int curTS = UEGlobal.GetGame ().GetCurServStampTime ();
			// The order ID is the role ID text followed by the server timestamp digits. For
			// example, role "12345" at timestamp 500 gives "12345500", so two purchases by one
			// role within the same timestamp value share an ID.
			string orderID = roleID + curTS.ToString();

			SDKMan.GetInstance().GetJavaObject().CallStatic("SDKPay", itemID, price, orderID, 
            zoneID, roleID, player.Name, 
            player.Level.ToString(), null, null);
        }
        catch (System.Exception e)
        {
            BelraVex.UELogMan.LogError("Pay, e = " + e.ToString(), BelraVex.LoggerFile.LF_DEFAULT);
        }
    }

    /// <summary>
    /// Maps the login type to the native platform code: AUTO to 0, GOOGLE to 1, FACEBOOK to 2, and
    /// GAMECENTER or any unknown value stays 0. Bind and unbind both use the native SDKBind call,
    /// told apart by a second argument of "0" or "1". An operation value outside the enum only
    /// logs. Native exceptions are not caught here, so callers other than Login see them.
    /// </summary>
    public override void NorthAmeriacOperation(int platform, int operation)
    {
        BelraVex.UELogMan.LogWarning("NorthAmeriacOperation platform = " + platform + " operation = " + operation, BelraVex.LoggerFile.LF_DEFAULT);

        int aosPlatform = 0;//默认是自动平台

        if (platform == (int)ENUM_LOGIN_TYPE.AUTO)
        {
            aosPlatform = 0;
        }

        if (platform == (int)ENUM_LOGIN_TYPE.GOOGLE)
        {
            aosPlatform = 1;
        }

        if (platform == (int)ENUM_LOGIN_TYPE.FACEBOOK)
        {
            aosPlatform = 2;
        }

        if (operation == (int)ENUM_OPERATION.LOGIN)
        {
            BelraVex.UELogMan.LogWarning("NorthAmeriacOperation SDKLogin aosPlatform="+aosPlatform, BelraVex.LoggerFile.LF_DEFAULT);
            SDKMan.GetInstance().GetJavaObject().CallStatic("SDKLogin", aosPlatform.ToString());
        }

        if (operation == (int)ENUM_OPERATION.BIND)
        {
            BelraVex.UELogMan.LogWarning("NorthAmeriacOperation SDKBind aosPlatform=" + aosPlatform, BelraVex.LoggerFile.LF_DEFAULT);
            SDKMan.GetInstance().GetJavaObject().CallStatic("SDKBind", aosPlatform.ToString(), "0");
        }

        if (operation == (int)ENUM_OPERATION.UNBIND)
        {
            BelraVex.UELogMan.LogWarning("NorthAmeriacOperation UNBIND aosPlatform=" + aosPlatform, BelraVex.LoggerFile.LF_DEFAULT);
            SDKMan.GetInstance().GetJavaObject().CallStatic("SDKBind", aosPlatform.ToString(), "1");
        }
    }

    /// <summary>
    /// Has no exception handling, so a native failure propagates to the caller.
    /// </summary>
    public override void ReportServerID(int serverid, long roleId, string roleName)
    {
        SDKMan.GetInstance().GetJavaObject().CallStatic("SDKReportServer", serverid.ToString(),  roleId.ToString(), roleName);
    }

    /// <summary>
    /// Opens the same native user center as NorthAmericanPersonCenter.
    /// </summary>
    public override void FAQView()
    {
        SDKMan.GetInstance().GetJavaObject().CallStatic("SDKOpenUserCenter");
    }

    public override void NorthAmericanPersonCenter()
    {
        SDKMan.GetInstance().GetJavaObject().CallStatic("SDKOpenUserCenter");
    }

    #region SDK等级上传接口
    /// <summary>
    /// Forwards every level unchanged, unlike LoginRoleInfo, which only reports level 10. The log
    /// entry is written at error level.
    /// </summary>
    public override void ReportEvent(int lv)
    {
        BelraVex.UELogMan.LogError("SDKNorthAmerica ReportEvent ==" + lv, BelraVex.LoggerFile.LF_DEFAULT);
        SDKMan.GetInstance().GetJavaObject().CallStatic("SDKLevelEvent", lv.ToString());
    }
    #endregion

    /// <summary>
    /// Clears local state and returns to the login screen without any native logout call, so
    /// LogoutSuccessCallBack is not triggered by this path.
    /// </summary>
    public override void Logout()
    {
        Reset();
        ReturnBackToLogin();
    }
}
