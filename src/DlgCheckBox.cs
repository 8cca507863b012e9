using UnityEngine;

/// <summary>
/// A button that toggles a checked state on click (the checked node shows it) and reports it.
/// </summary>
public class DlgCheckBox : DlgButton
{
    public delegate void DelegateCheckBox(bool isChecked);

    public GameObject _checkedNode;
    public bool _defaultChecked = false;

    protected bool mIsChecked = false;
    protected DelegateCheckBox mOnCheck;

    protected override void Awake()
    {
        base.Awake();
        mIsChecked = _defaultChecked;
        RefreshCheckedNode();
    }

    public bool IsChecked()
    {
        return mIsChecked;
    }

    public void SetOnCheckCallback(DelegateCheckBox callback)
    {
        mOnCheck = callback;
    }

    /// <summary>
    /// Sets the state; invokeCallback also reports it to the check callback.
    /// </summary>
    public void SetChecked(bool isChecked, bool invokeCallback = false)
    {
        mIsChecked = isChecked;
        RefreshCheckedNode();
        if (invokeCallback && mOnCheck != null)
        {
            mOnCheck(mIsChecked);
        }
    }

    public void SetDefaultChecked()
    {
        SetChecked(_defaultChecked, false);
    }

    private void RefreshCheckedNode()
    {
        if (_checkedNode != null)
        {
            _checkedNode.SetActive(mIsChecked);
        }
    }

    /// <summary>
    /// A click toggles the state and reports it, after the click callback.
    /// </summary>
    protected override void OnClick()
    {
        if (mIsLocked || !mIsEnable)
        {
            base.OnClick();
            return;
        }
        base.OnClick();
        SetChecked(!mIsChecked, true);
    }
}
