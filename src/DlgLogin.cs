/*
 * Runs the login dialog. OnInit wires the button callbacks, finds the version and notice labels,
 * and restores the saved account, password and server choice. A login click does one of two
 * things. With a channel SDK, it first starts SDK init or SDK login if either is unfinished.
 * Without one, it copies the typed account and password into the session. It then saves the
 * entered values, opens the game session and starts the login wait. While a channel SDK is in use,
 * Tick retries SDK init every 3000 ms until it finishes and then attempts SDK login. Once both are
 * done, Tick applies a pending server choice and reveals afterSDKLoginNode.
 */
using UnityEngine;

public class DlgLogin : DlgPanel
{
	public UIInput _account;
    public UIInput _password;
    public DlgButton _loginButton;
    public DlgButton _chooseSeverButton;
    public UILabel _curServer;
    public DlgContainer _mainLogin;
    public UITexture _loginLogo;
    public GameObject ForPCNode;
    public GameObject ForNormalNode;
    public GameObject ForSouthEastNode;
    public DlgButton LoginGuestButton;
    public DlgButton LoginLineButton;
    public DlgButton LoginGoogleButton;
    public GameObject ForRussiaNode;
    public DlgButton LoginRussiaButton;
    public GameObject afterSDKLoginNode;
    /// <summary>
    /// The same key requests the logo in OnInit and releases it in OnClose, so the two calls must
    /// stay in step.
    /// </summary>
    public static string LOGIN_TEXTURE_PATH = "Interface&Atlas&Textures&Texture_BG&Login_logo_ico";
    private UILabel mVersionText;
    private UILabel mNoticeText;
    public int CurServerIndex;
    /// <summary>
    /// Tick fills this with elapsed milliseconds; its 3000 period, set in OnInit, spaces out
    /// InitSDK retries while the SDK has not finished initialising.
    /// </summary>
    private UECounter sdkInitCounter = new UECounter();
    /// <summary>
    /// Gates the automatic SDK Login call in Tick with a 1000 ms period; after it fires, it is
    /// reset and its pause flag is set.
    /// </summary>
    private UECounter sdkLoginCounter = new UECounter();
    private UECounter stopCheckingOverTimeCounter = new UECounter();
	
    #region Japan Change Account
	public GameObject ForJapanNode;
    public DlgButton JapanChangeAccountBtn;
	#endregion

    public override void OnInit()
    {
        base.OnInit();

        // The logo is requested only when the texture slot is empty, so a texture already assigned
        // on the widget is kept; OnTextureLoaded fills the slot when the asset arrives.
        if (null != _loginLogo && null == _loginLogo.mainTexture)
        {
            UEGlobal.GetUIAsset(LOGIN_TEXTURE_PATH, OnTextureLoaded, false);
        }

        // The login and server buttons are used without a null check, so both must be assigned.
        _loginButton.SetOnClickCallback( OnLoginButtonClick );
        _chooseSeverButton.SetOnClickCallback( OnChooseSeverButtonClick );
        
        //guest login
        if (LoginGuestButton != null)
        {
            LoginGuestButton.SetOnClickCallback(onLineGuestButttonClick);
        }

        //line login
       if (LoginLineButton != null)
       {
           LoginLineButton.SetOnClickCallback(onLineButttonClick);
        }

        //Googleplay login
        if (LoginGoogleButton)
        {
            LoginGoogleButton.SetOnClickCallback(onGoogleButttonClick);
        }

        //Russia login
        if (LoginRussiaButton)
        {
            LoginRussiaButton.SetOnClickCallback(OnRussiaLoginClick);
        }
        InitVersionLabelAndNoticeLabel();
        // When no saved server choice loads, this can open the server-select dialog straight away
        // during init.
        LoadUserMsgFromLocal();
        // Periods are in milliseconds because Tick feeds Time.deltaTime * 1000 into these
        // counters.
        sdkInitCounter.period = 3000;
        sdkInitCounter.Reset(false);

        sdkLoginCounter.period = 1000;
        sdkLoginCounter.Reset(false);

        // Region-specific nodes start hidden, and this class never re-enables ForSouthEastNode or
        // ForRussiaNode.
        if (null != ForSouthEastNode)
        {
            ForSouthEastNode.SetActive(false);
        }
        if (null != ForRussiaNode)
        {
            ForRussiaNode.SetActive(false);
        }

		#region Japan Change Account
        isStopLoginChecking = false;
		
        if (ForJapanNode != null)
        {
            ForJapanNode.SetActive(false);
        }
		#endregion
    }

    public override void OnShow()
    {
        base.OnShow();
        // Runs on every show, so the version and notice text follow the login notice manager's
        // current state.
        SetLocalVersionAndLoginNotice();
    }

    public override void OnClose()
    {
        base.OnClose();

        if( null != _loginLogo )
        {
            // The texture reference is cleared before the asset is released, so the widget no
            // longer points at the released texture.
            _loginLogo.mainTexture = null;
            UEUITools.ReleaseAsset(LOGIN_TEXTURE_PATH, OnTextureLoaded, true);
        }
    }

    public void ShowAfterLoginNode(bool show)
    {
        // Tick reasserts its own choice for this node on most frames, so a value set here can be
        // overwritten on the next frame.
        if(null != afterSDKLoginNode)
            afterSDKLoginNode.SetActive(show);
    }


    void OnTextureLoaded( string str, object obj )
    {
        // A null result leaves the current logo untouched.
        if (obj == null)
            return;

        if( null != _loginLogo )
        {
            // The 'as' cast yields null when the loaded object is not a Texture, which clears the
            // logo.
            _loginLogo.mainTexture = obj as Texture;
        }
    }

    /// <summary>
    /// Shows the name of the server that the server list manager has selected, or blanks the label
    /// when none is selected.
    /// </summary>
    public void SetServerInfo()
    {
        UEServerInfo info = UEGlobal.GetServerListMan().GetSelectServer();
        if( null == info )
        {
            _curServer.text = string.Empty;
            return;
        }

        _curServer.text = info.ServerName;
    }

    /// <summary>
    /// Nothing happens unless a server is selected. In SDK mode an unfinished init or login is only
    /// started here, and the method returns. The player then clicks again once Tick or the SDK has
    /// finished that step. Without an SDK, both fields are required and are copied into the session
    /// as Octets.
    /// </summary>
    public void OnLoginButtonClick()
    {
        UEServerMan servman = UEGlobal.GetServerListMan();

        if (null == servman)
            return;

        if (null == servman.SelectInfo)
            return;
        
        SyraTix g = UEGlobal.GetGame();
        if (g != null)
        {
            // The online type is set before any SDK branch, so it is recorded even when this click
            // only triggers SDK init or login.
            g.OnlineType = SyraTix.ONLINE_TYPE.NORMAL_LOCAL;
            BelraVex.UELogMan.LogMsg("OnLoginButtonClick,set OnlineType=" + g.OnlineType+ " time="+g.GetServGMTTime(), BelraVex.LoggerFile.LF_DEFAULT);
        }
        if (UEGlobal.IsUseChannelSDK())
        {
            BelraVex.UELogMan.LogError("Click Button, SDK inited:" + SDKMan.GetInstance().isSDKInitOver,
                BelraVex.LoggerFile.LF_DEFAULT);
            // If init has not finished, the click only starts it; Tick also retries init every
            // 3000 ms.
            if (!SDKMan.GetInstance().isSDKInitOver)
            {
                SDKMan.GetInstance().InitSDK();
                return;
            }

            if (UEDistrictConf.IsJapanBreakPoint() && UEGlobal.IsUseChannelSDK())
            {
                // Each report is sent at most once, because its flag is cleared before the report
                // call.
                if (SDKMan.GetInstance().isNeedToReportDownLoadConfirm)
                {
                    BelraVex.UELogMan.LogError("Report DownLoad Confirm Event When Click Login!", BelraVex.LoggerFile.LF_DEFAULT);
                    SDKMan.GetInstance().isNeedToReportDownLoadConfirm = false;
                    UEJapanUtil.ReportDownLoadConfirm();
                }
                if (SDKMan.GetInstance().isNeedToReportDownLoadFinish)
                {
                    BelraVex.UELogMan.LogError("Report DownLoad Finsh Event When Click Login!", BelraVex.LoggerFile.LF_DEFAULT);
                    SDKMan.GetInstance().isNeedToReportDownLoadFinish = false;
                    UEJapanUtil.ReportDownLoadFinish();
                }
            }

            BelraVex.UELogMan.LogError("Click Button, SDK loginsucceed:" + SDKMan.GetInstance().isLoginSuccess,
                BelraVex.LoggerFile.LF_DEFAULT);
            // Without a successful SDK login, the click only starts SDK login and returns.
            if (!SDKMan.GetInstance().IsLoginSucced())
            {
                SDKMan.GetInstance().Login();
                return;
            }
        }
        else
        {
            UESession sess = UEGlobal.GetSession();
            if (sess == null || _account == null || _password == null)
            {
                return;
            }

            // An empty account or password shows the USER_PASSWORD_EMPTY message and stops before
            // the session is changed.
            if (string.IsNullOrEmpty(_account.value) || string.IsNullOrEmpty(_password.value))
            {
                UEGlobal.PopupMsgBox(
                    DlgMsgBox.MB_STYLE.OK,
                    UEGlobal.GetString("USER_PASSWORD_EMPTY"),
                    string.Empty,
                    null, null, null, null, false, false, false
                    );
                return;
            }

            sess.AccountName = new GNET.Common.Octets(_account.value);
            sess.Password = new GNET.Common.Octets(_password.value);
        }

        // Both branches reach this point once credentials or SDK login are ready.
        SDKMan.GetInstance().LineSequentialEvent("GAME_LOGIN_S", "INFLOW_SEQUENTIAL");

        if (UEDistrictConf.IsJapanBreakPoint())
        {
            UEJapanUtil.ReportStartServer(); //Report Start Server!
        }
         
        // The entered values and the server choice are stored before the session is opened.
        SaveUserMsgToLocal();
        UEMainFrame.Get().Game.GameSession.Open();
        UELogin.Get().StartLoginWait();
    }

    /// <summary>
    /// 游戏游客登录
    /// </summary>
    public void onLineGuestButttonClick()
    {
        // Only asks SDKMan for a south-east login of the given type; this method checks no init or
        // server selection.
        SDKMan.GetInstance().SouthEastLogin(SOUTHEAST_LOGIN_TYPE.GUEST);
    }


    /// <summary>
    /// 游戏line登录
    /// </summary>
    public void onLineButttonClick()
    {
        SDKMan.GetInstance().SouthEastLogin(SOUTHEAST_LOGIN_TYPE.LINE);
    }


    /// <summary>
    /// 游戏google登录
    /// </summary>
    public void onGoogleButttonClick()
    {
        SDKMan.GetInstance().SouthEastLogin(SOUTHEAST_LOGIN_TYPE.GOOGLEPLAY);
    }


    /// <summary>
    /// Needs both SDK init and SDK login to be finished; otherwise it logs which one is missing and
    /// returns, without starting init or login itself.
    /// </summary>
    private void OnRussiaLoginClick()
    {
        if (!SDKMan.GetInstance().isSDKInitOver)
        {
            BelraVex.UELogMan.LogError("OnRussiaLoginClick: isSDKInitOver: " + SDKMan.GetInstance().isSDKInitOver,
                BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }
        if (!SDKMan.GetInstance().isLoginSuccess)
        {
            BelraVex.UELogMan.LogError("OnRussiaLoginClick: : isLoginSuccess: false",
                BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }
        SDKMan.GetInstance().ManagedAuthorize();
    }
    
	#region Japan Change Account
	 private void OnJapanChangeAccountClick()
    { 
    }
	 bool isStopLoginChecking ; 
    private void StopLoginChecking()
    {	
    }

    /// <summary>
    /// 3 * 60 * 1000 = 180000 ms, in the same millisecond units as the other counters.
    /// </summary>
    const int stopCheckingOverTimePeriod = 3 * 60 * 1000; //login checking over time is 3min
    public void StartLoginChecking()
    {
    }
	#endregion

    /// <summary>
    /// Starts a fresh server list download, then opens the server-select dialog and hides the main
    /// login container; if the dialog cannot be opened, the main login stays visible.
    /// </summary>
    public void OnChooseSeverButtonClick()
    {
        UEServerMan servman = UEGlobal.GetServerListMan();
        if (servman != null)
        {
            servman.StartDownLoadServerLst();
        }
        DlgServerSelect dlg = UEGlobal.GetUIMan().OpenDialog<DlgServerSelect>(false );
        if( null == dlg )
            return;

        dlg.Show();
        dlg.SetInfo();
        if (_mainLogin != null)
        {
            _mainLogin.Hide();
        }
    }

    /// <summary>
    /// Reads the input fields directly, so _account and _password must be assigned; the server
    /// choice is saved through the server list manager.
    /// </summary>
    private void SaveUserMsgToLocal()
    {
        PlayerPrefs.SetString("userName", this._account.value);
        PlayerPrefs.SetString("password", this._password.value);

        UEServerMan servman = UEGlobal.GetServerListMan();
        if (servman != null)
        {
            servman.SaveServerSelectRecord();
        }
    }

    private void LoadUserMsgFromLocal()
    {
        // PlayerPrefs.GetString returns an empty string for a missing key, so a first run starts
        // with empty fields.
        _account.value = PlayerPrefs.GetString("userName");
        _password.value = PlayerPrefs.GetString("password");
        bool autologin = true;

        UEServerMan servman = UEGlobal.GetServerListMan();

        if (null == servman)
            return;

        if (autologin)
        {
            // If no saved server choice can be loaded, the server-select dialog opens; otherwise
            // the label shows the restored server.
            if (!servman.LoadServerSelectRecord())
            {
                OnChooseSeverButtonClick();
            }
            else
            {
                SetServerInfo();
            }
        }
        else
        {
            servman.NeedOpenDlgServer = true;
        }
    }

    /// <summary>
    /// The PC node is shown only when login is enabled and no channel SDK is used; enabling resets
    /// tween group 1 and disabling plays it.
    /// </summary>
    public void EnableLoginOp( bool enable ) {
        if(ForPCNode != null)
            ForPCNode.SetActive(enable && !UEGlobal.IsUseChannelSDK() );

        if(ForNormalNode != null )
        {
            ForNormalNode.SetActive(enable);
        }
        
        if( enable)
        {
            UEUITools.ResetTween(this, 1, true, false);
        }
        else
        {
            UEUITools.PlayTween(this, 1, true, null, false);
        }
    }

    protected override void Tick()
    {
        base.Tick();

        if (UEGlobal.IsUseChannelSDK() )
        {
            // Init is done but login is not: once 1000 ms of frame time has built up, SDK Login is
            // tried, and the counter is then reset and paused.
            if (SDKMan.GetInstance().isSDKInitOver && !SDKMan.GetInstance().isLoginSuccess)
            {
                // The cast truncates. At 60 fps each frame adds (uint)(0.0167 * 1000) = 16 ms, so
                // 1000 ms takes about 63 frames.
                if (sdkLoginCounter.IncCounter((uint)(Time.deltaTime * 1000)))
                {
                    SDKMan.GetInstance().Login();     
                    sdkLoginCounter.Reset(false);
                    sdkLoginCounter.pause = true;    
                }
            }

            // Until init finishes, InitSDK is retried every 3000 ms of accumulated frame time.
            if (!SDKMan.GetInstance().isSDKInitOver)
            {
                if (sdkInitCounter.IncCounter((uint)(Time.deltaTime * 1000)))
                {
                    SDKMan.GetInstance().InitSDK();
                    sdkInitCounter.Reset(false);
                }
            }

            if (SDKMan.GetInstance().isSDKInitOver && SDKMan.GetInstance().isLoginSuccess)
            {
                UEServerMan servman = UEGlobal.GetServerListMan();
                // A pending NeedOpenDlgServer request loads the saved server or opens the dialog.
                // The flag is then cleared, so each request is handled once.
                if (servman != null && servman.NeedOpenDlgServer)
                {

                    if (!servman.LoadServerSelectRecord())
                    {
                        OnChooseSeverButtonClick();
                    }
                    else
                    {
                        SetServerInfo();
                    }
                    servman.NeedOpenDlgServer = false;
                }

                if (afterSDKLoginNode != null && !afterSDKLoginNode.activeInHierarchy)
                {
                    BelraVex.UELogMan.LogMsg("SetLineSDKInitAndLogin: begin show server! " + SDKMan.GetInstance().isLoginSuccess,BelraVex.LoggerFile.LF_DEFAULT);
                    afterSDKLoginNode.SetActive(true);
                }
            }
            else
            {
                // Before SDK login completes, the district config alone decides whether the
                // after-login node is visible.
                if (UEDistrictConf.CanShowLoginButton())
                {
                    if (afterSDKLoginNode != null && !afterSDKLoginNode.activeInHierarchy )
                    {
                        afterSDKLoginNode.SetActive(true);
                    }
                }
                else
                {
                    if (afterSDKLoginNode != null && afterSDKLoginNode.activeInHierarchy)
                    {
                        afterSDKLoginNode.SetActive(false);
                    }
                }  
            }
        }
        else
        {
            // Without a channel SDK, the node is forced active on every frame.
            if (afterSDKLoginNode != null)
            {
                afterSDKLoginNode.SetActive(true);
            }
        }		
    }

    public void SetLocalVersionAndLoginNotice()
    {
        // Without a login notice manager, both labels are blanked.
        UELoginNoticeMan man = UELogin.Get().LoginNoticeMan;
        if ( man != null )
        {
            this.SetVersionInfo(man.CanShowLocalVersion, man.GetVersionFromLocal(false));
            this.SetLoginNoticeInfo(man.NoticeContent);
        }
        else
        {
            this.SetVersionInfo(false, string.Empty);
            this.SetLoginNoticeInfo(string.Empty);
        }
    }

    /// <summary>
    /// Does nothing without the label; when bshow is false, the label is blanked whatever text is
    /// passed.
    /// </summary>
    private void SetVersionInfo(bool bshow, string text)
    {
        if(null == mVersionText )
            return;

        if (bshow)
        {
            mVersionText.text = text;
        }
        else
        {
            mVersionText.text = string.Empty;
        }
    }

    public void SetLoginNoticeInfo(string content)
    {
        if(null == mNoticeText)
            return;

        mNoticeText.text = content;
    }

    private void InitVersionLabelAndNoticeLabel()
    {
        if (null == _mainLogin)
            return;
        // The notice label is searched under _mainLogin, but the version label under the whole
        // dialog; if a lookup yields null, the matching setter skips it.
        mNoticeText = UEMonoTools.GetComponentInChildrenByName<UILabel>(_mainLogin.gameObject, "NoticeTxt", true, false);
        mVersionText = UEMonoTools.GetComponentInChildrenByName<UILabel>(gameObject, "LocalVer", true, false);
    }
}
