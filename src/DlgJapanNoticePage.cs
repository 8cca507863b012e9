/*
 * Hosts a web view for game notices. OpenUrl forwards a URL to the view, and OnShow and OnHide
 * show and hide it together with the panel.
 */
using UnityEngine;


/// <summary>
/// 日服游戏公告Page
/// </summary>
public class DlgJapanNoticePage : DlgPanel
{
    public DlgWebView WebView;  //web视图
	
    public override void OnInit()
    {
        base.OnInit();
    }

    public void OpenUrl(string url)
    {
        // A null or empty URL is ignored.
        if (null != WebView && null != url && "" != url)
        {
            WebView.OpenURL(url);
        }
    }

    public override void OnShow()
    {
        base.OnShow();

        if (null != WebView && !WebView.IsShow())
        {
            WebView.Show();
        }
    }

    public override void OnHide()
    {
        base.OnHide();
        if (null != WebView)
        {
            WebView.Hide();
        }
    }
}
