/*
 * Runs the player-transform activity panel. It wires four buttons and loads its background texture
 * through a callback. It then shows either the register or the cancel button, based on the
 * manager's registration state and the activity's open state. Register acts only while the state
 * is UnRegister. Cancel first asks for confirmation in an OK/Cancel box. The panel refreshes the
 * buttons on init and on every show, and releases the texture with the same path and callback on
 * destroy.
 */
using UnityEngine;

public class DlgPlayerTransform : DlgPanel {

    public UITexture BgTexture;
    public DlgButton AwardInfo_Btn;
    public DlgButton ExchangeGoTo_Btn;
    public DlgButton Register_Btn;
    public DlgButton Cancel_Btn;
    public int LinkOpId;
    public string BgPath = "Interface&Atlas&Textures&Texture_Activity&PlayerTransform_01";

    public override void OnInit()
    {
        base.OnInit();
        if (Register_Btn != null)
        {
            Register_Btn.SetOnClickCallback(OnRegisterButtonClickCallback);
        }
        if (Cancel_Btn != null)
        {
            Cancel_Btn.SetOnClickCallback(OnCancelButtonClickCallback);
        }
        if (AwardInfo_Btn != null)
        {
            AwardInfo_Btn.SetOnClickCallback(OnAwardInfoBtnClick);
        }
        if (ExchangeGoTo_Btn != null)
        {
            ExchangeGoTo_Btn.SetOnClickCallback(OnExchangeBtnClick);
        }

        // The load only happens when a texture widget exists, and OnDestroy guards the release the
        // same way.
        if (null != BgTexture)
        {
            UEGlobal.GetUIAsset(BgPath,BgTextureLoaded, true);
        }

        ReFreshRegisterState();
    }

    /// <summary>
    /// A null asset leaves the texture alone. An object that is not a Texture sets mainTexture to
    /// null through the as cast.
    /// </summary>
    private void BgTextureLoaded(string str, object obj)
    {
        if (obj == null)
            return;

        if (BgTexture != null)
        {
            BgTexture.mainTexture = obj as Texture;
        }
    }

    /// <summary>
    /// Returns false only when the activity exists and is LOCK or FINISH. A missing manager or
    /// activity counts as open for registration.
    /// </summary>
    private bool IsPlayerTransformCanRegister()
    {
        UEActivityMan actMan = UEGlobal.GetActivityMan();
        if (actMan != null)
        {
            UEActivity activity = actMan.GetActivityByType(ACTIVITY_TYPE.ACTIVITY_PLAYERTRANSFORM);
            if (activity != null)
            {
                if (activity.GetActivityOpenState(false) == ACTIVITY_OPEN_STATE.LOCK || activity.GetActivityOpenState(false) == ACTIVITY_OPEN_STATE.FINISH)
                {
                    return false;
                }
            }
        }
        return true;
    }

    #region OnShow OnReturn
    public override void OnShow()
    {
        base.OnShow();
        // The registration state is read again each time the panel is shown, since it can change
        // while the panel is hidden.
        ReFreshRegisterState();
    }

    public void ReFreshRegisterState()
    {
        UEPlayerTransformMan playerTransformMan = UEGlobal.GetPlayerTransformMan();
        // true means UnRegister. With no manager it stays false, which shows the cancel button
        // instead of register.
        bool state = false;
        if (playerTransformMan != null)
        {
            state = (playerTransformMan.GetPlayerTransformState() == UETeamPlatformBaseMan.TeamPlatform_STATE.UnRegister);
        }
        // Example: the activity is open and UnRegister, so register is on and cancel off. Any
        // other state gives register off and cancel on. LOCK or FINISH hides both buttons.
        if (IsPlayerTransformCanRegister())
        {
            if (Register_Btn != null)
            {
                Register_Btn.gameObject.SetActive(state);
            }

            if (Cancel_Btn != null)
            {
                Cancel_Btn.gameObject.SetActive(!state);
            }
        }
        else
        {
            if (Register_Btn != null)
            {
                Register_Btn.gameObject.SetActive(false);
            }
            if (Cancel_Btn != null)
            {
                Cancel_Btn.gameObject.SetActive(false);

            }

        }

    }

    private void OnRegisterButtonClickCallback()
    {
        UEPlayerTransformMan playerTransformMan = UEGlobal.GetPlayerTransformMan();
        // The state is checked again, so register is sent only while unregistered. The buttons are
        // not refreshed here.
        if (playerTransformMan != null && playerTransformMan.GetPlayerTransformState() == UETeamPlatformBaseMan.TeamPlatform_STATE.UnRegister)
        {
            playerTransformMan.PlayerTransformRegister();
        }
    }

    private void OnCancelButtonClickCallback()
    {
        // The chosen button is passed back to CancelPlayerTransform.
        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, UEGlobal.GetString("GENERAL_CANCEL"), string.Empty, CancelPlayerTransform);
    }

    private void CancelPlayerTransform(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        // Only OK cancels. Any other button does nothing.
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            UEPlayerTransformMan playerTransformMan = UEGlobal.GetPlayerTransformMan();
            if (playerTransformMan != null)
            {
                playerTransformMan.CancelRegister();
            }
        }
    }
    #endregion
    private void OnAwardInfoBtnClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgPlayerTransformAward>(false);
    }

    private void OnExchangeBtnClick()
    {
        if (UEGlobal.GetLinkOperateMan() != null)
        {
            // LinkOpId is set on the component and is passed with an empty string.
            UEGlobal.GetLinkOperateMan().LinkOperate(LinkOpId, string.Empty);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (BgTexture != null)
        {
            // The texture reference is cleared before the asset is released with the same path and
            // callback used to load it.
            BgTexture.mainTexture = null;
            UEUITools.ReleaseAsset(BgPath, BgTextureLoaded, true);
        }
    }
}
