using UnityEngine;

/// <summary>
/// Holds scene references for the timed-button dialog; _offset is a compile-time constant shared by
/// all instances.
/// The QTE the server starts on the host's path move: the button (_qteBtnObj) waits, its time ring
/// shrinking, for a press; a press in time or the time running out ends it, the server hears which
/// (cmd 36), the host may act again and the dialog closes.
/// </summary>
public class DlgQTE : DlgPanel
{
    public GameObject _qteBtnParent;
    public GameObject _qteBtnObj;
    public GameObject _qteResult;

    public DlgQTEDamageCell _qteDamageCell;
    public Transform _qteDamageShowOffset;
    public UILabel _totalDamageText;

    public int _btnStartTweenGroup;
    public const float _offset = 300.0f;

    // seconds the button waits for its press
    public const float QTE_BTN_TIME = 3.0f;

    private DlgQTEBtn mBtn;
    private float mTimeLeft;
    private bool mRunning;

    public override void OnShow()
    {
        base.OnShow();
        mTimeLeft = QTE_BTN_TIME;
        mRunning = true;
        if (_qteResult != null)
        {
            _qteResult.SetActive(false);
        }
        if (mBtn == null && _qteBtnObj != null)
        {
            mBtn = _qteBtnObj.GetComponent<DlgQTEBtn>();
            if (mBtn != null)
            {
                mBtn.Init(this, OnQTEBtnClick);
            }
        }
        if (mBtn != null)
        {
            mBtn.gameObject.SetActive(true);
            mBtn.SetScale(1f);
        }
    }

    protected override void Tick()
    {
        base.Tick();
        if (!mRunning)
        {
            return;
        }
        mTimeLeft -= Time.deltaTime;
        if (mTimeLeft <= 0f)
        {
            EndQTE(false);
        }
        else if (mBtn != null)
        {
            mBtn.SetScale(mTimeLeft / QTE_BTN_TIME);
        }
    }

    private void OnQTEBtnClick(DlgQTEBtn btn)
    {
        if (mRunning)
        {
            EndQTE(true);
        }
    }

    private void EndQTE(bool success)
    {
        mRunning = false;
        UEC2SCmd.PathMoveQTE(success);
        Close();
    }

    public override void OnClose()
    {
        // the QTE is over (or the dialog closed with the world): the host may act again
        mRunning = false;
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            host.InQTEState = false;
        }
        base.OnClose();
    }
}
