using UnityEngine;

/// <summary>
/// The message box: a title, a text and one (OK) or two (OK/Cancel, Yes/No) buttons. The pressed
/// button is passed to the callback with the caller's three info objects, then the box closes and
/// UEMsgBoxMan shows the next queued one.
/// </summary>
public class DlgMsgBox : DlgPanel
{
    public enum MB_STYLE
    {
        OK = 0,
        OK_CANCEL = 1,
        YES_NO = 2,
    }

    /// <summary>
    /// OK also stands for Yes, CANCEL for No.
    /// </summary>
    public enum MB_BUTTON
    {
        OK = 0,
        CANCEL = 1,
    }

    public delegate void DelegateMsgBox(MB_BUTTON whichBtn, object info1, object info2, object info3);

    public UILabel _titleLabel;
    public UILabel _textLabel;
    public DlgButton _okButton;
    public DlgButton _cancelButton;

    private UEMsgBoxMan.MsgBoxInfo mInfo;
    private bool mPosChanged = false;

    public override void OnInit()
    {
        base.OnInit();
        if (_okButton != null)
        {
            _okButton.SetOnClickCallback(OnOkClick);
        }
        if (_cancelButton != null)
        {
            _cancelButton.SetOnClickCallback(OnCancelClick);
        }
    }

    /// <summary>
    /// Fills the box from a queued request.
    /// </summary>
    public void SetInfo(UEMsgBoxMan.MsgBoxInfo info)
    {
        mInfo = info;
        if (_titleLabel != null)
        {
            _titleLabel.text = info.Title ?? string.Empty;
        }
        if (_textLabel != null)
        {
            _textLabel.text = info.Text ?? string.Empty;
        }
        if (_cancelButton != null)
        {
            _cancelButton.Show(info.Style != MB_STYLE.OK);
        }
        if (_okButton != null && _cancelButton != null && info.BtnPosChange != mPosChanged)
        {
            // Swaps the two buttons' places.
            Vector3 p = _okButton.transform.localPosition;
            _okButton.transform.localPosition = _cancelButton.transform.localPosition;
            _cancelButton.transform.localPosition = p;
            mPosChanged = info.BtnPosChange;
        }
        SetTopLayer(info.IsTopest);
    }

    public UEMsgBoxMan.MsgBoxInfo GetInfo()
    {
        return mInfo;
    }

    private void OnOkClick()
    {
        Answer(MB_BUTTON.OK);
    }

    private void OnCancelClick()
    {
        Answer(MB_BUTTON.CANCEL);
    }

    private void Answer(MB_BUTTON btn)
    {
        UEMsgBoxMan.MsgBoxInfo info = mInfo;
        mInfo = null;
        Close();
        if (info != null && info.Callback != null)
        {
            info.Callback(btn, info.Info1, info.Info2, info.Info3);
        }
        UEMsgBoxMan.Instance.ShowNext();
    }

    public override void OnClose()
    {
        base.OnClose();
        mInfo = null;
    }
}
