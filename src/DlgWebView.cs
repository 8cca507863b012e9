/*
 * Hosts a UniWebView inside a dialog, sizes it to the screen rectangle between two UI widgets, and
 * passes its message, load-complete and JavaScript-result events on to callbacks the caller
 * registers. Awake finds or adds the UniWebView, so the Reg* methods and OpenURL only act after
 * Awake has run. OpenURL computes insets, then loads. Whether the native view is visible depends
 * on three things together: the dialog's own Show/Hide state, the showImmediatly flag and whether
 * a load has finished.
 */
using BelraVex;
using UnityEngine;

public class DlgWebView : DlgObject
{
    public UIWidget viewTopLeft;
    public UIWidget viewBottomRight;
    public GameObject WebViewGameObject;
    private UniWebView WebView;
    private WVReceiveDelegate mReceiveCallBack;
    private WVLoadComplete mLoadCompleteCallBack;
    private WVEvaluatingJSFinish mEvaluationgJSFinishCallBack;
    private bool mLoadComplete = false;
    private bool mShowImmediatly = false;

    protected override void Awake()
    {
        base.Awake();

        // Without an assigned game object, WebView stays null and every later call on this dialog
        // does nothing.
        if(WebViewGameObject != null)
        {
            WebView = WebViewGameObject.GetComponent<UniWebView>();
            if(WebView == null)
            {
                WebView = WebViewGameObject.AddComponent<UniWebView>();
            }

            if(WebView != null)
            {
                // The view's back-button handling is switched off; GoBack and GoForward are the
                // navigation calls this class offers.
                WebView.backButtonEnable = false;
            }
        }
    }
    
    protected override void Start()
    {
        base.Start();
    }
    
    public void RegReceiveMessage(WVReceiveDelegate receiveBack)
    {
        mReceiveCallBack = receiveBack;
        if(WebView != null)
        {
            // Removing the handler before adding it keeps a single subscription when this is
            // called repeatedly. A second call only replaces the stored callback.
            WebView.OnReceivedMessage -= OnReceivedMessage;
            WebView.OnReceivedMessage += OnReceivedMessage;
        }
    }

    /// <summary>
    /// Copies scheme, path and args into a WebViewMessage so callers receive the project's own
    /// type. Nothing is built when no callback is registered.
    /// </summary>
    private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        if(mReceiveCallBack != null)
        {
            WebViewMessage msg = new WebViewMessage();
            msg.scheme = message.scheme;
            msg.path = message.path;
            msg.args = message.args;
            mReceiveCallBack(msg);
        }
    }

    public void RegLoadComplete(WVLoadComplete loadComplete)
    {
        mLoadCompleteCallBack = loadComplete;
        if(WebView != null)
        {
            WebView.OnLoadComplete -= OnLoadComplete;
            WebView.OnLoadComplete += OnLoadComplete;
        }
    }

    /// <summary>
    /// Runs for failed loads as well as successful ones, and mLoadComplete is set either way. A
    /// failed load therefore still lets a later Show make the view visible.
    /// </summary>
    private void OnLoadComplete(UniWebView webView , bool success, string errorMessage)
    {
        UELogMan.LogMsg("OnLoadComplete success: " + success + " errorMessage: " + errorMessage);
        if(mLoadCompleteCallBack != null)
        {
            mLoadCompleteCallBack(success, errorMessage);
        }
        mLoadComplete = true;

        // OpenURL turns off auto-show, so a deferred view appears here, and only while the dialog
        // itself is shown.
        if(IsShow())
        {
            webView.Show();
        }
    }

    public void RegEvaluatingJSFinish(WVEvaluatingJSFinish jsFinish)
    {
        mEvaluationgJSFinishCallBack = jsFinish;
        if(WebView != null)
        {
            WebView.OnEvalJavaScriptFinished -= OnEvaluatingJSFinish;
            WebView.OnEvalJavaScriptFinished += OnEvaluatingJSFinish;
        }
    }

    private void OnEvaluatingJSFinish(UniWebView webView, string result)
    {
        if(mEvaluationgJSFinishCallBack != null)
        {
            mEvaluationgJSFinishCallBack(result);
        }
    }

    /// <summary>
    /// Insets are recomputed on every call, so the widgets' positions at call time decide the
    /// view's rectangle.
    /// </summary>
    public void OpenURL(string url, bool showImmediatly = true)
    {
        UELogMan.LogMsg("DlgWebView OpenURL : " + url + " showImmediatly: " + showImmediatly);
        if(WebView != null)
        {
            SetWebViewWidget();
            WebView.url = url;
            // Auto-show is disabled so this class controls visibility. The view is shown either
            // now (showImmediatly) or later from OnLoadComplete or Show. mLoadComplete is never
            // cleared, so after the first finished load Show displays later URLs without waiting
            // for their own load.
            WebView.autoShowWhenLoadComplete = false;
            WebView.Load();

            // Stored so that a later Show call can repeat the same decision.
            mShowImmediatly = showImmediatly;
            if (mShowImmediatly)
            {
                WebView.Show();
            }
        }
    }

    public void EvaluatingJavaScript(string function)
    {
        if(WebView != null)
        {
            WebView.EvaluatingJavaScript(function);
        }
    }

    public void GoBack()
    {
        if(WebView != null)
        {
            WebView.GoBack();
        }
    }

    public void GoForward()
    {
        if (WebView != null)
        {
            WebView.GoForward();
        }
    }

    /// <summary>
    /// Pixel insets are divided by ResolutionScale and then passed to ConvertPixelToPoint. The
    /// second argument is true for left and right and false for top and bottom. Example: scale 2
    /// and a top inset of 300 pixels gives 150 before conversion.
    /// </summary>
    private void SetWebViewWidget()
    {
        int top ,left ,bottom ,right;
        GetWebViewInset(viewTopLeft, viewBottomRight, out top, out left, out bottom, out right);
        float scale = 1.0f;
        scale = UEMainFrame.Get().ResolutionScale;
        if (WebView != null)
        {
            top     = (int)(top     / scale);
            left    = (int)(left    / scale);
            bottom  = (int)(bottom  / scale);
            right   = (int)(right   / scale);
            UELogMan.LogMsg("SetWebViewWidget top: " + top + " left: " + left + " bottom: " + bottom + " right: " + right);
            WebView.insets = new UniWebViewEdgeInsets(UniWebViewHelper.ConvertPixelToPoint(top, false), UniWebViewHelper.ConvertPixelToPoint(left, true),
                                                            UniWebViewHelper.ConvertPixelToPoint(bottom, false), UniWebViewHelper.ConvertPixelToPoint(right, true));
        }
    }

    /// <summary>
    /// An edge stays 0 when its widget is null, so the view then reaches that screen edge.
    /// </summary>
    private void GetWebViewInset(UIWidget topLeftObj, UIWidget bottomRightObj, out int top, out int left, out int bottom, out int right)
    {
        top     = 0;
        left    = 0;
        bottom  = 0;
        right   = 0;
        Camera  cameraUI    = DlgRoot.Instance.Camera2D;
        int     screenheigh = Screen.height;
        int     screenWidth = Screen.width;
        UELogMan.LogMsg("GetWebViewInset begin : screenheigh: " + screenheigh + " screenWidth: " + screenWidth);
        if (topLeftObj != null)
        {
            Vector3 tlPos   = cameraUI.WorldToScreenPoint(topLeftObj.transform.position);
            // Unity screen coordinates start at the bottom-left, so the top inset is the screen
            // height minus the widget's y. Example: height 1080 and y 980 gives 100. Left is
            // rounded up, while top is truncated by the int cast.
            top             = screenheigh - (int)tlPos.y;
            left            = Mathf.CeilToInt(tlPos.x);
            UELogMan.LogMsg("GetWebViewInset topLeftObj : tlpos: " + tlPos + " top: " + top + " left: " + left + " topleftobj: " + topLeftObj.transform.position + " topLeftObj.localSize: " + topLeftObj.localSize);
        }
        if (bottomRightObj != null)
        {
            Vector3 brPos   = cameraUI.WorldToScreenPoint(bottomRightObj.transform.position);
            // The bottom inset is the widget's y rounded up, and the right inset is the width
            // minus x. Example: width 1920 and x 1800 gives 120.
            bottom          = Mathf.CeilToInt(brPos.y);
            right           = screenWidth - (int)brPos.x;
            UELogMan.LogMsg("GetWebViewInset bottomRightObj : brpos: " + brPos + " bottom: " + bottom + " right: " + right + " bottomRightObj: " + bottomRightObj.transform.position + " bottomRightObj.localSize: " + bottomRightObj.localSize);
        }
    }

    public override void Hide()
    {
        base.Hide();

        if(WebView != null)
        {
            WebView.Hide();
        }
    }

    /// <summary>
    /// The native view is shown only if it was opened with showImmediatly or a load has completed.
    /// Otherwise OnLoadComplete shows it once loading ends.
    /// </summary>
    public override bool Show()
    {
        bool ret = base.Show();

        if(WebView != null)
        {
            if(mShowImmediatly || mLoadComplete)
            {
                WebView.Show();
            }
        }

        return ret;
    }

    /// <summary>
    /// Hides the native view, destroys the component and drops all three event subscriptions before
    /// clearing the reference.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        if(WebView != null)
        {
            WebView.Hide();
            GameObject.Destroy(WebView);
            WebView.OnReceivedMessage -= OnReceivedMessage;
            WebView.OnLoadComplete -= OnLoadComplete;
            WebView.OnEvalJavaScriptFinished -= OnEvaluatingJSFinish;
            WebView = null;
        }

    }
}
