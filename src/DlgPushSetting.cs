/*
 * Builds the settings and account dialog. OnInit wires the button callbacks and shows or hides
 * region groups based on the district config, a function switch and the SDK channel ID. It also
 * fills the account label from the channel SDK uid. OnShow sets the toggle buttons' tween poses
 * from the stored game settings, then refreshes the bind buttons and the Japan account labels. The
 * push and joystick toggles flip a flag in the shared game config and set mChangeGameSetting. Tick
 * then saves the config once, so several toggles within one frame lead to a single save. Link
 * buttons open URLs and account buttons forward to SDKMan.
 */
using UnityEngine;

public class DlgPushSetting : DlgPanel
{
    public GameObject hideKoreaParent;          //韩国隐藏控件父控件
    public GameObject hideClientServiceParent;  //客诉按钮隐藏父控件
    public DlgButton BtnJoyStickFollow;  //滚轮跟随设置
    public DlgButton Btn3DView;//3,2D view
    public DlgButton BtnPush;	//推送设置
    public UILabel account; //账号信息   
    public DlgButton BtnCopyBtn; //复制按钮
    public DlgButton BtnLogout;//登出 
    public DlgButton BtnDeleteAccount; //删除账号
    public DlgButton BtnBindKakao;  //BindKakao
    public DlgButton BtnForum;//论坛
    public DlgButton BtnGm; //gm more
    public DlgButton BtnTOU; //使用条款
    public DlgButton BtnTOP; //隐私条款

    /// <summary>
    /// Receives the loaded texture in OnTextureLoaded; a null load result leaves it unchanged.
    /// </summary>
    public UITexture logoutTex = null;
    public UITexture bindKakaoTex = null;
    /// <summary>
    /// For ForumUrl, GMUrl, TOUUrl and TOPUrl, a null or empty value makes the matching button do
    /// nothing.
    /// </summary>
    public string ForumUrl;
    public string GMUrl;
    public string TOUUrl;
    public string TOPUrl;
    /// <summary>
    /// Active only when the SDK channel ID equals the one fixed ID tested in OnInit;
    /// OnClickLeshiLogout repeats the same test.
    /// </summary>
    public GameObject LeshiObj;
    public GameObject PushSettingObj;
    public GameObject SoutheastObj;
    public DlgButton BtnLeshi;  //渠道切换

    string logoutTexPath = "Interface&Atlas&Textures&Texture_Korea&login_button_big_logout";
    string bindKakaoTexPath = "Interface&Atlas&Textures&Texture_Korea&login_button_big_Bind";

    public DlgButton BtnContactUs;//东南亚客服

    /// <summary>
    /// NorthAmericanObj is activated unconditionally in OnInit. On each RefreshNorthAmericaBind,
    /// GoogPlayObj is shown and GameCenterObj is hidden.
    /// </summary>
    public GameObject NorthAmericanObj;
    public GameObject GoogPlayObj;
    public DlgButton GPBindBtn;
    public DlgButton GPUnbindBtn;
    public GameObject FaceBookObj;
    public DlgButton FBBindBtn;
    public DlgButton FBUnbindBtn;
    public GameObject GameCenterObj;
    public DlgButton GCBindBtn;
    public DlgButton GCUnbindBtn;
    public DlgButton ChangeAccountBtn;
    public DlgButton PrivacyBtn;
    public DlgButton UserBtn;

    /// <summary>
    /// JapanObj and JapanSdkObj are both deactivated in OnInit.
    /// </summary>
    public GameObject JapanObj;
    public DlgButton JP_Announcement_Btn;
    public DlgButton JP_UseTerms_Btn;
    public DlgButton JP_PrivacyTerms_Btn;
    public DlgButton JP_ChargeTerms_Btn;
    public DlgButton JP_OfficalForum_Btn;
    public DlgButton JP_CustomerCenter_Btn;
    public DlgButton JP_Help_Btn;
    public DlgButton JP_FAQ_Btn;
    public GameObject JapanSdkObj;
    /// <summary>
    /// JP_UID_Label, JP_UserName_Label, JP_GameVer_Label and JP_Platform_Icon are filled by
    /// RefreshJapanAccountInfo on every OnShow.
    /// </summary>
    public UILabel JP_UID_Label;
    public UILabel JP_UserName_Label;
    public UILabel JP_GameVer_Label;
    public UISprite JP_Platform_Icon;
    public DlgButton JP_LogOut;
    public DlgButton JP_DeleteAccount;
    public DlgButton JP_BindAccount;

    /// <summary>
    /// Unlike ForumUrl and the other inspector links, PrivacyUrl and UserUrl are opened without an
    /// empty check.
    /// </summary>
    public string PrivacyUrl = "https://support.example/about/privacypolicy";
    public string UserUrl = "https://support.example/about/termsofuse";

    /// <summary>
    /// Passed to every ResetTween and PlayTween call, so it has to name the tween group set up on
    /// the toggle buttons.
    /// </summary>
    public int animGroup = 4; // tween's group index

    /// <summary>
    /// Dirty flag set by the push and joystick toggles; Tick clears it and saves the config.
    /// </summary>
    bool mChangeGameSetting = false;

    public override void OnInit()
    {
        if (hideKoreaParent != null)
        {
            hideKoreaParent.SetActive(false);
        }

        // Unlike the other references, hideClientServiceParent is used without a null check. It is
        // hidden when the client-service function switch is off.
        if (!UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_CLIENT_SERVICE))
        {
            hideClientServiceParent.SetActive(false);
        }
        //账号栏目
        if (account != null)
        {
            // Without the channel SDK the label is set to empty, and OnClickCopyBtn then copies
            // nothing.
            if (UEGlobal.IsUseChannelSDK())
            {
                account.text = SDKMan.GetInstance().uid;
            }
            else
            {
                account.text = string.Empty;
            }   
        }

        //推送栏目
        if (BtnPush != null)
        {
            BtnPush.SetOnClickCallback(OnClickSetPush);
			// The third argument is the negated push flag, so the button starts in the pose
			// matching the stored setting. Only OnInit sets this, while OnShow resets the joystick
			// and 3D buttons.
			UEUITools.ResetTween(BtnPush.gameObject, animGroup, UEGlobal.GetConfig().GameSet.isReceivePush == false, false);
        }

        if (BtnCopyBtn != null)
        {
            BtnCopyBtn.SetOnClickCallback(OnClickCopyBtn);
        }

        if (BtnLogout != null)
        {
            BtnLogout.SetOnClickCallback(OnClickLogout);
        }

        if (BtnDeleteAccount != null)
        {
            BtnDeleteAccount.SetOnClickCallback(OnClickDeleteAccount);
        }

        if (BtnBindKakao != null)
        {
            BtnBindKakao.SetOnClickCallback(OnClickBindKakao);
        }

        if (BtnForum != null)
        {
            BtnForum.SetOnClickCallback(OnClickForum);
        }

        if (BtnGm != null)
        {
            BtnGm.SetOnClickCallback(OnClickGM);
        }

        if (BtnTOU != null)
        {
            BtnTOU.SetOnClickCallback(OnClickTOU);
        }

        if (BtnTOP != null)
        {
            BtnTOP.SetOnClickCallback(OnClickTOP);
        }

        if(BtnLeshi != null)
        {
            BtnLeshi.SetOnClickCallback(OnClickLeshiLogout);
        }
        if (LeshiObj != null)
        {
            string tagStr = SDKMan.GetInstance().GetChannelID();
            // The same fixed-ID comparison is used in OnClickLeshiLogout.
            if(string.Equals(tagStr, (2094).ToString()))
            {
               LeshiObj.SetActive(true);
            }
            else
            {
               LeshiObj.SetActive(false); 
            }
        }

        if (BtnJoyStickFollow != null)
        {
            // The joystick and 3D buttons react on press-up; all the other buttons use click
            // callbacks.
            BtnJoyStickFollow.SetOnPressUpCallback(OnClickJoyStickFollow);
        }

		if (Btn3DView != null)
        {
			Btn3DView.SetOnPressUpCallback(OnClick3DView);
		}

        if(BtnContactUs != null)
        {
            BtnContactUs.SetOnClickCallback(OnClickContactUs);
        }

        if (PushSettingObj != null)
        {
            // PushSettingObj is only ever hidden here, never reactivated.
            if (UEDistrictConf.IsDisablePushSetting())
            {
                PushSettingObj.SetActive(false);
            }
        }

        if (SoutheastObj != null)
        {
            // SoutheastObj follows the district setting in both directions.
            SoutheastObj.SetActive(UEDistrictConf.ShowSoutheastSetting());
        }

        if(NorthAmericanObj != null)
        {
            NorthAmericanObj.SetActive(true);
        }
        if(GPBindBtn != null)
        {
            GPBindBtn.SetOnClickCallback(OnClickGPBind);
        }

        if(GPUnbindBtn != null)
        {
            GPUnbindBtn.SetOnClickCallback(OnClickGPUnBind);
        }

        if(FBBindBtn != null)
        {
            FBBindBtn.SetOnClickCallback(OnClickFBBind);
        }

        if(FBUnbindBtn != null)
        {
            FBUnbindBtn.SetOnClickCallback(OnClickFBUnBind);
        }

        if(GCBindBtn != null)
        {
            GCBindBtn.SetOnClickCallback(OnClickGCBind);
        }

        if(GCUnbindBtn != null)
        {
            GCUnbindBtn.SetOnClickCallback(OnClickGCUnBind);
        }

        if(ChangeAccountBtn != null)
        {
            ChangeAccountBtn.SetOnClickCallback(OnClickChangeAccount);
        }

        if(PrivacyBtn != null)
        {
            PrivacyBtn.SetOnClickCallback(OnClickPrivacy);
        }
        if(UserBtn != null)
        {
            UserBtn.SetOnClickCallback(OnClickUser);
        }

        if(JapanObj != null)
        {
            JapanObj.SetActive(false);
        }

        if(JapanSdkObj != null)
        {
            JapanSdkObj.SetActive(false);
        }
    }
		
	/// <summary>
	/// Tween poses are reapplied on each show because the stored flags can change while the dialog
	/// is hidden, for example the 2D camera mode through the config.
	/// </summary>
	public override void OnShow()
    { 
        base.OnShow();

	    if ( Btn3DView != null ) {
	    	// The 2D flag is passed as is, while the joystick flag is negated in the same way as
	    	// the push flag in OnInit.
	    	UEUITools.ResetTween(Btn3DView.gameObject, animGroup, UEGlobal.GetConfig().GameSet.isGameCam2DMode, false);	
	    }

        if ( BtnJoyStickFollow != null)
        {
            UEUITools.ResetTween(BtnJoyStickFollow.gameObject, animGroup, UEGlobal.GetConfig().GameSet.joyStickFollow == false, false);	
        }

        RefreshNorthAmericaBind();
        RefreshJapanAccountInfo();
	}

    /// <summary>
    /// Each platform shows exactly one of its two buttons. For example, IsGPBind true hides
    /// GPBindBtn and shows GPUnbindBtn. If SDKMan has no instance, the button states are left as
    /// they were.
    /// </summary>
    public void RefreshNorthAmericaBind()
    {
        if(GoogPlayObj != null)
        {
            GoogPlayObj.SetActive(true);
        }
        if(GameCenterObj != null)
        {
            GameCenterObj.SetActive(false);
        }

        SDKMan skm = SDKMan.GetInstance();
        if(skm != null)
        {
            if(GPBindBtn != null)
            {
                GPBindBtn.Show(skm.IsGPBind==false);
            }

            if(GPUnbindBtn != null)
            {
                GPUnbindBtn.Show(skm.IsGPBind); 
            }

            if(GCBindBtn != null)
            {
                GCBindBtn.Show(skm.IsGCBind==false);
            }

            if(GCUnbindBtn != null)
            {
                GCUnbindBtn.Show(skm.IsGCBind);
            }

            if(FBBindBtn != null)
            {
                FBBindBtn.Show(skm.IsFBBind==false);
            }

            if(FBUnbindBtn != null)
            {
                FBUnbindBtn.Show(skm.IsFBBind);
            }
        }
    }

    void OnClickPrivacy()
    {
        Application.OpenURL(PrivacyUrl);
    }

    void OnClickUser()
    {
        Application.OpenURL(UserUrl);
    }
    //click enable or disable joystic wheel auto follow
    void OnClickJoyStickFollow()
    {
        // Flips joyStickFollow. The tween is first snapped to the old state's pose, then played
        // toward the new one.
        if (UEGlobal.GetConfig().GameSet.joyStickFollow)   //if auto follow, do not folllow
        {
            UEUITools.ResetTween(BtnJoyStickFollow.gameObject, animGroup, true, false);	
            UEUITools.PlayTween(BtnJoyStickFollow.gameObject, animGroup, false, false);
            UEGlobal.GetConfig().GameSet.joyStickFollow = false;
            mChangeGameSetting = true;
        }
        else
        {
            UEUITools.ResetTween(BtnJoyStickFollow.gameObject, animGroup, false, false);	
            UEUITools.PlayTween(BtnJoyStickFollow.gameObject, animGroup, true, false);
            UEGlobal.GetConfig().GameSet.joyStickFollow = true;
            mChangeGameSetting = true;
        }

        //send message to joystick ctr
        DlgJoystick joystick = UEGlobal.GetUIMan().GetDialog<DlgJoystick>();
        if (joystick != null)
        {
            joystick.SetDynamicJoystic(UEGlobal.GetConfig().GameSet.joyStickFollow);
        }
    }

	void OnClick3DView(){
		// Requests the opposite of the current 2D flag from the config. Neither the tween nor
		// mChangeGameSetting is touched here.
		bool is2dmode = !UEGlobal.GetConfig().GameSet.isGameCam2DMode;
		UEGlobal.GetConfig().Set2DCamera (is2dmode);
	}

    /// <summary>
    /// 按钮点击，改变3,2D视角之后按钮显示变化
    /// </summary>
    /// <param name="is2dmode"></param>
	public void TweenOn3DViewChange(bool is2dmode)
    {
		// Plays the animation for the new mode, whereas OnShow only snaps the pose without
		// animating.
		if (is2dmode) {
			UEUITools.ResetTween(Btn3DView.gameObject, animGroup, false, false);	
			UEUITools.PlayTween (Btn3DView.gameObject, animGroup, false, false);
		} else {
			UEUITools.ResetTween(Btn3DView.gameObject, animGroup, true, false);	
			UEUITools.PlayTween (Btn3DView.gameObject, animGroup, true, false);			
		}
	}

	/// <summary>
	/// A null result is ignored, so an earlier texture stays in place.
	/// </summary>
	void OnTextureLoaded(string str, object obj ) {
		if (null == obj) {
			return;
		}

        if (null != logoutTex)
        {
            // The `as` cast yields null if the loaded object is not a Texture.
            logoutTex.mainTexture = obj as Texture;
        }
	}

    /// <summary>
    /// Same handling as OnTextureLoaded, but for the Kakao bind texture.
    /// </summary>
    void OnBindTextureLoaded(string str, object obj)
    {
        if (null == obj)
        {
            return;
        }

        if (null != bindKakaoTex)
        {
            bindKakaoTex.mainTexture = obj as Texture;
        }
    }



    /// <summary>
    /// 设置是否接收推送消息
    /// </summary>
    public void OnClickSetPush()
    {
        // Same flip pattern as OnClickJoyStickFollow, applied to isReceivePush.
        if (UEGlobal.GetConfig().GameSet.isReceivePush)
        {
            UEUITools.ResetTween(BtnPush.gameObject, animGroup, true, false);	
            UEUITools.PlayTween(BtnPush.gameObject, animGroup, false, false);
            UEGlobal.GetConfig().GameSet.isReceivePush = false;
            mChangeGameSetting = true;
        }
        else
        {
            UEUITools.ResetTween(BtnPush.gameObject, animGroup, false, false);	
            UEUITools.PlayTween(BtnPush.gameObject, animGroup, true, false);
            UEGlobal.GetConfig().GameSet.isReceivePush = true;
            mChangeGameSetting = true;
        }
        // Runs after the flip, so ApplyPushSetting receives the new value.
        UEGlobal.GetConfig().ApplyPushSetting(UEGlobal.GetConfig().GameSet.isReceivePush);
    }

    /// <summary>
    /// copy按钮
    /// </summary>
    public void OnClickCopyBtn()
    {
        // Copies the label text, meaning the uid shown at OnInit, not a fresh SDK value; empty
        // text is skipped.
        if (null == account)
        {
            return;
        }

        string str = account.text;
        if (!System.String.IsNullOrEmpty(str))
        {
            UEPlatform.UEPlatformUtil.Get().CopyTextToSystemClipboard(str);
        }
    }

    /// <summary>
    /// 渠道切换
    /// </summary>
    public void OnClickLeshiLogout()
    {
        // Logs out only when the channel SDK is active and the channel ID matches the fixed ID.
        if (UEGlobal.IsUseChannelSDK())
        {
            string tagStr = SDKMan.GetInstance().GetChannelID();
            if(string.Equals(tagStr, (2094).ToString()))
            {
                 SDKMan.GetInstance().Logout();
            }
           
        }
    }

    /// <summary>
    /// 登出
    /// </summary>
    public void OnClickLogout()
    {
        // Does nothing when the channel SDK is not in use.
        if (UEGlobal.IsUseChannelSDK())
        {
            SDKMan.GetInstance().Logout();
        }
    }

    /// <summary>
    /// delete account
    /// </summary>
    public void OnClickDeleteAccount()
    {
        // Account deletion is forwarded to SDKMan.KaKaoCancel.
        if (UEGlobal.IsUseChannelSDK())
        {
            SDKMan.GetInstance().KaKaoCancel();
        }
    }

    public void OnClickBindKakao()
    {
        if (UEGlobal.IsUseChannelSDK())
        {

            // Shows an OK/Cancel box; binding happens only in BindBtnCallBack, and only when OK is
            // chosen.
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL,
                                 UEGlobal.GetString("KAKAO_BIND_TEXT"),
                                 UEGlobal.GetString("KAKAO_BIND_TITLE"),
                                 BindBtnCallBack, null);

        }
    }

    void BindBtnCallBack(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (DlgMsgBox.MB_BUTTON.OK == whichBtn)
        {
            // The channel-SDK check is repeated when the answer arrives.
            if (UEGlobal.IsUseChannelSDK())
            {
                SDKMan.GetInstance().BindAccount();
            }
        }
    }

    public void OnClickForum()
    {
        if (!System.String.IsNullOrEmpty(ForumUrl))
        {
            Application.OpenURL(ForumUrl);
        }
    }

    public void OnClickGM()
    {
        if (!System.String.IsNullOrEmpty(GMUrl))
        {
            Application.OpenURL(GMUrl);
        }
    }

    public void OnClickTOU()
    {
        if (!System.String.IsNullOrEmpty(TOUUrl))
        {
            Application.OpenURL(TOUUrl);
        }
    }

    public void OnClickTOP()
    {
        if (!System.String.IsNullOrEmpty(TOPUrl))
        {
            Application.OpenURL(TOPUrl);
        }
    }

    /// <summary>
    /// In the NorthAmeriacOperation calls, the first argument differs per platform (Google Play 1,
    /// Facebook 2) and the second distinguishes bind (1) from unbind (2).
    /// </summary>
    void OnClickGPBind()
    {
        BelraVex.UELogMan.LogWarning("OnClickGPBind", BelraVex.LoggerFile.LF_DEFAULT);
        SDKMan.GetInstance().NorthAmeriacOperation(1, 1);
    }

    void OnClickGPUnBind()
    {
        BelraVex.UELogMan.LogWarning("OnClickGPUnBind", BelraVex.LoggerFile.LF_DEFAULT);
        SDKMan.GetInstance().NorthAmeriacOperation(1, 2);
    }

    void OnClickFBBind()
    {
        BelraVex.UELogMan.LogWarning("OnClickFBBind", BelraVex.LoggerFile.LF_DEFAULT);
        SDKMan.GetInstance().NorthAmeriacOperation(2, 1);
    }

    void OnClickFBUnBind()
    {
        BelraVex.UELogMan.LogWarning("OnClickFBUnBind", BelraVex.LoggerFile.LF_DEFAULT);
        SDKMan.GetInstance().NorthAmeriacOperation(2, 2);
    }

    void OnClickGCBind()
    {
        BelraVex.UELogMan.LogWarning("OnClickGCBind", BelraVex.LoggerFile.LF_DEFAULT);
    }

    void OnClickGCUnBind()
    {
        BelraVex.UELogMan.LogWarning("OnClickGCUnBind", BelraVex.LoggerFile.LF_DEFAULT);
    }

    void OnClickChangeAccount()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgChangeLoginType>(false);
    }

	public override void OnClose() {
		base.OnClose();
	}
    /// <summary>
    /// Saves at most once per tick. The flag is cleared before saving, and saving is skipped while
    /// the config is null.
    /// </summary>
    protected override void Tick()
    {
        base.Tick(); 
        if (mChangeGameSetting && UEGlobal.GetConfig() != null)
        {
            mChangeGameSetting = false;
            UEGlobal.GetConfig().SaveGameConfigs(true);
        }
    }

    /// <summary>
    /// Forwards to the SDK's southeast contact action, only when the channel SDK is in use.
    /// </summary>
    void OnClickContactUs()
    {
        if (UEGlobal.IsUseChannelSDK())
        {
            SDKMan.GetInstance().SouthEastContactUs();
        }
    }

    void OnClickJPAnnoucement()
    {
        return;
    }

    void OnClickJPUseTerms()
    {
        return;
    }

    void OnClickJPPrivacyTerms()
    {
        return;
    }

    void OnClickJPChargeTerms()
    {
        return;
    }

    void OnClickJPOfficalForum()
    {
        return;
    }

    void OnClickJPCustomerCenter()
    {
        return;
    }

    void OnClickJPHelp()
    {
        return;
    }

    void OnClickJPFAQ()
    {
        return;
    }

    /// <summary>
    /// Null uid or username values become empty labels. The game version comes from the login
    /// notice manager and is empty if that manager is missing.
    /// </summary>
    public void RefreshJapanAccountInfo()
    {
        if(JP_UID_Label != null)
        {
            if(SDKMan.GetInstance().uid != null)
            {
                JP_UID_Label.text = SDKMan.GetInstance().uid;
            }
            else
            {
                JP_UID_Label.text = string.Empty;
            }

        }

        if(JP_UserName_Label != null)
        {
            if(SDKMan.GetInstance().username != null)
            {
                JP_UserName_Label.text = SDKMan.GetInstance().username;
            }
            else
            {
                JP_UserName_Label.text = string.Empty;
            }

        }

        if(JP_GameVer_Label != null)
        {
            var noticeMan = UELogin.Get().LoginNoticeMan;
            if(noticeMan != null)
            {
                JP_GameVer_Label.text = noticeMan.GetVersionFromLocal(true);
            }
            else
            {
                JP_GameVer_Label.text = string.Empty;
            }

        }

        // The login type selects the platform icon. The bind button is shown only for GUEST
        // logins.
        JAPAN_LOGIN_TYPE js_type = SDKMan.GetInstance().JPLoginType;

        if(JP_Platform_Icon != null)
        {
            JP_Platform_Icon.spriteName = GetIconNameByPlatformType(js_type);
        }

        if(JP_BindAccount != null)
        {
            if( JAPAN_LOGIN_TYPE.GUEST != js_type)
            {
                JP_BindAccount.Show(false);
            }
            else
            {
                JP_BindAccount.Show(true);
            }
        }
    }

    /// <summary>
    /// Delegates to UEJapanUtil, mapping a login type to a sprite name.
    /// </summary>
    private string GetIconNameByPlatformType(JAPAN_LOGIN_TYPE type)
    {
        return UEJapanUtil.GetIconNameByPlatformType(type);
    }

    void OnClickJPLogOut()
    {
        return;
    }

    void OnClickJPBindAccount()
    {
        return;
    }

    void OnClickJPDeleteAccount()
    {
        return;
    }
}
