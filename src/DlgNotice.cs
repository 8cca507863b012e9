/*
 * Shows a scrolling notice with one button. SetNotice sets the text and a click callback and shows
 * the panel; a click runs the callback and then hides the panel.
 */
using UnityEngine;

public class DlgNotice : DlgPanel
{
    public UILabel Title;
    public DlgScrollTextView Notice;
    public DlgButton Button;      

    System.Action mOnClickCallBack;

    public override void OnCreate()
    {
        base.OnCreate();
        if (Button != null)
        {
            Button.SetOnClickCallback(OnClick);
        }      
    }

    public bool SetNotice(string notice, System.Action callback)
    {
        if (null == Notice)
        {
            // Returns false when no text view is assigned, without storing the callback or showing
            // the panel.
            return false;
        }
        mOnClickCallBack = callback;
        if (Notice != null)
        {
            Notice.SetText(notice);
        }

        Show();
        return true;
    }

    void OnClick()
    {
        if (mOnClickCallBack != null)
        {
            mOnClickCallBack();
        }      
        Hide();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        mOnClickCallBack = null;
    }
}
