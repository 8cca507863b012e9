/*
 * A notice dialog with two layouts, old and new. Each ShowDialog variant activates one root, hides
 * the other, and sets that root's label.
 */
using UnityEngine;

public class DlgNoticeDialog : DlgPanel
{
    //老的公告dialog
    public UILabel content;
	public UIPlayTween onShowAni;

    //新的公告dialog
    public GameObject RootOld;
    public GameObject RootNew;
    public UILabel contentNewLabel;
    
    /// <summary>
    /// 设置对话属性
    /// </summary>
    /// <param name="text"></param>
    public void ShowDialog(string text)
	{
        RootOld.SetActive(true);
        RootNew.SetActive(false);
        content.text = UIUtility.ParseText(text);
	}

    public void ShowDialogNew(string text)
    {
        RootOld.SetActive(false);
        RootNew.SetActive(true);
        contentNewLabel.text = UIUtility.ParseText(text);
    }

    /// <summary>
    /// Showing calls Show and then plays the tweens; hiding calls Close rather than Show(false).
    /// Nothing happens when the requested state matches IsShow().
    /// </summary>
    public void SetInvisible(bool isVisible)
    {
        if (isVisible != IsShow())
        {
            if (isVisible)
            {
                Show(isVisible);
                
            }
            else
            {
                Close();
            }
            if (isVisible)
            {
                UEUITools.PlayTween(this, -2, true);
                this.onShowAni.Play(true, false, false);
            }
        }
    }
}
