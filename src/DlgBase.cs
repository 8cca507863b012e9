/*
 * Tracks whether a dialog is showing in its own flag, which is set after the base Show or Hide
 * runs. IsShow and ToggleShow read that flag rather than any base state.
 */
using UnityEngine;

/// <summary>
/// 对话框基类。所有对话框对象都继承自这个类。
/// </summary>
public class DlgBase : DlgObject
{
    public DlgBase()
    {
    }

    protected bool mIsInited;
    protected bool mIsShow;

    public virtual void Init()
    {
        // The guard keeps repeated Init calls from resetting the shown flag.
        if(!mIsInited)
        {
            mIsInited = true;
            mIsShow = false;
        }
    }
    public override void Hide()
    {
        base.Hide();
        mIsShow = false;
    }
    public override bool Show()
    {
        base.Show();
        mIsShow = true;
        return true;
    }
    public void ToggleShow()
    {
        if(!IsShow())
            Show();
        else
            Hide();
    }
    public override bool IsShow()
    {
        return mIsShow;
    }
}
