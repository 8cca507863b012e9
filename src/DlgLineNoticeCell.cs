using UnityEngine;

/// <summary>
/// Folding cell for one notice: title, summary, two images and a landing page.
/// </summary>
public class DlgLineNoticeCell : DlgFoldingScrollCell
{
    /// <summary>
    /// 标题
    /// </summary>
    public UILabel TitlelLabel;

    /// <summary>
    /// Summary
    /// </summary>
    public UILabel SubTextLabel;
    /// <summary>
    /// 贴图
    /// </summary>
    public DlgWebView WebViewImage1;

    /// <summary>
    /// 贴图
    /// </summary>
    public DlgWebView WebViewImage2;

    /// <summary>
    /// 贴图
    /// </summary>
    public DlgWebView LandingPage;
}
