/*
 * Paged notice shown at login. In OnInit, and only when the district check passes, it copies each
 * notice's content URL from the SDK manager into mUrlList, opens the first one and labels it
 * "1/N". Page down and page up move mCurPage within 0 to N-1, reload the URL, refresh the label
 * and call UpdateButton. The web view is shown and hidden together with the panel. The checkbox
 * stores the inverse of its state as whether the notice may show.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 登录时推送的公告，支持翻页
/// </summary>
public class DlgLineNoticePage : DlgPanel
{
    public DlgButton PageDownBtn;
    public DlgButton PageUpBtn;
    public DlgCheckBox NotShowCheckBox;
    public UILabel PageLabel;

    /// <summary>
    /// webview控件
    /// </summary>
    public DlgWebView WebView = null;

    private int                 mCurPage = 0;
    private List<string>        mUrlList = new List<string>();

    public override void OnInit()
    { 
        base.OnInit();
        //. 绑定按钮事件
        if(PageDownBtn != null)
        {
            PageDownBtn.SetOnClickCallback(OnClickPageDown);
        }

        if(PageUpBtn != null)
        {
            PageUpBtn.SetOnClickCallback(OnClickPageUp);
            // Starts hidden because the first page is shown first; UpdateButton at the end of
            // OnInit applies the same rule.
            PageUpBtn.gameObject.SetActive(false);
        }

        if (null != NotShowCheckBox)
        {
            NotShowCheckBox.SetOnCheckCallback(OnCheckHidePageNotice);
        }

        if(UEDistrictConf.IsSouthEastMobileControl())
        {
            // Clears the list and resets the page so the pager always starts from the first URL.
            mUrlList.Clear();
            mCurPage = 0;

            List<PageNoticeInfo> noticePage = SDKMan.GetInstance().NoticePage;
            // With no notice list, the label is cleared, both buttons are hidden and the web view
            // is never opened.
            if (noticePage == null)
            {
                PageLabel.text = string.Empty;
                UpdateButton();
                BelraVex.UELogMan.LogError("DlgLineNoticePage get noticepage error is null!", BelraVex.LoggerFile.LF_DEFAULT);
                return;
            }
            for (int i = 0; i < noticePage.Count; ++i)
            {
                BelraVex.UELogMan.LogMsg("DlgLineNoticePage get contenturl index: " + i + " url:" + noticePage[i].ContentUrl, BelraVex.LoggerFile.LF_DEFAULT);
                mUrlList.Add(noticePage[i].ContentUrl);
            }

            // With an empty list, the label keeps its prefab text and no URL is opened.
            if (PageLabel != null && mUrlList.Count > 0)
            {
                PageLabel.text = string.Format("1/{0}", mUrlList.Count);
            }

            if (WebView != null && mUrlList.Count > 0)
            {
                WebView.OpenURL(mUrlList[0], true);
            }
        }

        UpdateButton();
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

    public void OnClickPageDown()
    {
        // Also returns on an empty list, because Count - 1 is -1.
        if (mCurPage >= mUrlList.Count - 1)
        {
            return;
        }

        mCurPage++;
        WebView.OpenURL(mUrlList[mCurPage], true);
        // mCurPage is zero-based and shown plus one, so the second of three pages reads "2/3".
        PageLabel.text = string.Format("{0}/{1}", (mCurPage+1), mUrlList.Count);
        UpdateButton();
    }

    public void OnClickPageUp()
    {
        if (mCurPage <= 0)
        {
            return;
        }

        mCurPage--;
        WebView.OpenURL(mUrlList[mCurPage],true);
        PageLabel.text = string.Format("{0}/{1}", (mCurPage+1), mUrlList.Count);
        UpdateButton();
    }

    private void OnCheckHidePageNotice(bool bchecked)
    {
        // Ticking the box passes false, so the notice is marked as not allowed to show.
        UEPageNoticeUtil.SetCanShowPageNotice(!bchecked);        
    }

    private void UpdateButton()
    {
        // For example, with three pages at mCurPage 1 both arrows show; at page 2 only page up
        // remains.
        if (mUrlList.Count <=1)
        {
            PageUpBtn.Hide();
            PageDownBtn.Hide();
            return;
        }
        if (mCurPage <= 0)
        {
            PageUpBtn.Hide();
        }
        else
        {
            PageUpBtn.Show();
        }

        if (mCurPage >= mUrlList.Count - 1)
        {
            PageDownBtn.Hide();
        }
        else
        {
            PageDownBtn.Show();
        }
    }
}
