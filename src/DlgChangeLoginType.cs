/*
 * Sets up a panel for switching the login account to another platform. On init it attaches click
 * handlers to the Facebook and Google Play buttons, hides the Game Center group and shows the
 * Google Play group. The click handlers for all three platforms share one shape. If the SDK
 * manager singleton is missing they do nothing. If the account is not yet bound to that platform
 * they show an OK/Cancel warning whose callback sends the login only on OK. Otherwise they send
 * the login request at once.
 */
using UnityEngine;

public class DlgChangeLoginType : DlgPanel
{
    public DlgButton    FaceBookBtn;

    public GameObject   GooglePlayObj;
    public DlgButton    GooglePlayBtn;

    public GameObject   GameCenterObj;
    public DlgButton    GameCenterBtn;

    public override void OnInit()
    {        
        base.OnInit();

        if( FaceBookBtn != null )
        {
            FaceBookBtn.SetOnClickCallback( OnClickFaceBook );
        }
        // Visibility is fixed here: Game Center is always hidden and Google Play always shown,
        // whatever device the code runs on.
        if( GameCenterObj != null )
        {
            GameCenterObj.SetActive( false );
        }
        if( GooglePlayObj != null )
        {
            GooglePlayObj.SetActive( true );
        }
        if( GooglePlayBtn != null )
        {
            GooglePlayBtn.SetOnClickCallback( OnClickGooglePlay );
        }
    }

    #region Button later

    //===== Facebook related     
    void OnClickFaceBook()
    {
        if( SDKMan.GetInstance() == null )
        {
            return;
        }

        // For an unbound account the login request waits for the player's answer to the warning
        // and is sent from LoginFaceBook.
        if( SDKMan.GetInstance().IsFBBind == false )
        {
            UEGlobal.PopupMsgBox( DlgMsgBox.MB_STYLE.OK_CANCEL, UEGlobal.GetString( "Unbind_Login_Tips" ), string.Empty,
                new DlgMsgBox.DelegateMsgBox( LoginFaceBook ) );
        }
        else
        {
            SDKMan.GetInstance().NorthAmeriacOperation( (int)SDKMan.ENorthAmericaType.FBLogin );
        }
    }

    /// <summary>
    /// Must match the DlgMsgBox.DelegateMsgBox signature; the info parameters are ignored. Cancel
    /// or any other button leaves the login untouched.
    /// </summary>
    void LoginFaceBook( DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null )
    {
        if( whichBtn == DlgMsgBox.MB_BUTTON.OK )
        {
            SDKMan.GetInstance().NorthAmeriacOperation( (int)SDKMan.ENorthAmericaType.FBLogin );
        }
    }

    //===== Google Play related 
    void OnClickGooglePlay()
    {
        if( SDKMan.GetInstance() == null )
        {
            return;
        }

        // Same flow as Facebook, but it reads the Google Play bind flag and sends the GPLogin
        // operation.
        if( SDKMan.GetInstance().IsGPBind == false )
        {
            UEGlobal.PopupMsgBox( DlgMsgBox.MB_STYLE.OK_CANCEL, UEGlobal.GetString( "Unbind_Login_Tips" ), string.Empty,
                new DlgMsgBox.DelegateMsgBox( LoginGooglePlay ) );
        }
        else
        {
            SDKMan.GetInstance().NorthAmeriacOperation( (int)SDKMan.ENorthAmericaType.GPLogin );
        }
    }

    /// <summary>
    /// Only OK sends the Google Play login; the SDK manager is not checked for null again at this
    /// point.
    /// </summary>
    void LoginGooglePlay( DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null )
    {
        if( whichBtn == DlgMsgBox.MB_BUTTON.OK )
        {
            SDKMan.GetInstance().NorthAmeriacOperation( (int)SDKMan.ENorthAmericaType.GPLogin );
        }
    }

    //===== Game Center elements 
    void OnClickGameCenter()
    {
        if( SDKMan.GetInstance() == null )
        {
            return;
        }

        // Same flow again, using the Game Center bind flag and the GCLogin operation.
        if( SDKMan.GetInstance().IsGCBind == false )
        {
            UEGlobal.PopupMsgBox( DlgMsgBox.MB_STYLE.OK_CANCEL, UEGlobal.GetString( "Unbind_Login_Tips" ), string.Empty,
                new DlgMsgBox.DelegateMsgBox( LoginGameCenter ) );
        }
        else
        {
            SDKMan.GetInstance().NorthAmeriacOperation( (int)SDKMan.ENorthAmericaType.GCLogin );
        }
    }

    void LoginGameCenter( DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null )
    {
        if( whichBtn == DlgMsgBox.MB_BUTTON.OK )
        {
            SDKMan.GetInstance().NorthAmeriacOperation( (int)SDKMan.ENorthAmericaType.GCLogin );            
        }
    }

    #endregion Button later
}
