/// <summary>
/// The link to the server is lost: shows why, and offers reconnecting (while reconnects are
/// allowed) or going back to the login screen.
/// </summary>
public class DlgFailedToLogin : DlgPanel
{
    public enum RECONNET_STATE
    {
        BACK_TO_LOGIN = 0,
        RECONNET = 1,
    }

    public UILabel _errorReason;
    public DlgButton _reconnectBtn;
    public DlgButton _backToLoginBtn;

    private RECONNET_STATE mState = RECONNET_STATE.BACK_TO_LOGIN;

    public RECONNET_STATE State
    {
        get { return mState; }
    }

    public override void OnInit()
    {
        base.OnInit();
        if (_reconnectBtn != null)
        {
            _reconnectBtn.SetOnClickCallback(OnReconnectClick);
        }
        if (_backToLoginBtn != null)
        {
            _backToLoginBtn.SetOnClickCallback(OnBackToLoginClick);
        }
    }

    /// <summary>
    /// Sets the state and offers its choices.
    /// </summary>
    public void SetWaitState(RECONNET_STATE state)
    {
        mState = state;
        Reconnect();
    }

    /// <summary>
    /// Offers the choices of the current state: reconnect only in RECONNET, back to login always.
    /// </summary>
    public void Reconnect()
    {
        if (_reconnectBtn != null)
        {
            _reconnectBtn.Show(mState == RECONNET_STATE.RECONNET);
            _reconnectBtn.SetEnable(true);
        }
        if (_backToLoginBtn != null)
        {
            _backToLoginBtn.Show(true);
            _backToLoginBtn.SetEnable(true);
        }
    }

    public void SetErrorReason(string errStr)
    {
        if (_errorReason != null)
        {
            _errorReason.text = errStr ?? string.Empty;
        }
    }

    private void OnReconnectClick()
    {
        Close();
        UESession session = UEGlobal.GetSession();
        if (session != null)
        {
            session.DoReconnect();
        }
    }

    private void OnBackToLoginClick()
    {
        Close();
        UESession session = UEGlobal.GetSession();
        if (session != null)
        {
            session.DoBackToLogin();
        }
        else
        {
            UEMainFrame.Get().LogoutGame(UEMainFrame.LOGOUT_TYPE.BACKLOGIN);
        }
    }
}
