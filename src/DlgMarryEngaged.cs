/*
 * Drives the engagement proposal dialog for both sides of a proposal: SetInfo picks the sender or
 * recipient layout, and RefreshUI works out which nodes are visible from mIsSender, mHaveSend and
 * mSuccess. The sender clicks to send the request, and a later call to SendSuccess switches it to
 * a waiting countdown. The recipient's countdown starts at once, and its agree or refuse answer
 * replies through mRpc and closes the dialog. Tick drains the countdown bar against the configured
 * timeout and closes the dialog when time runs out. EngageSuccess stops the countdown and shows
 * the success layout with an effect.
 */
using UnityEngine;
using System;


public class DlgMarryEngaged : DlgPanel {

    public UILabel NameLabel;
    public UISprite ProgressSp;
    public UILabel ProgressLabel;

    public GameObject SenderNode;
    public GameObject SenderWaitNode;
    public DlgButton SenderEngagedBtn;

    public GameObject RecipientNode;
    public DlgButton RecRefuseBtn;
    public DlgButton RecAgreeBtn;

    public DlgButton ItemHoverBtn;

    public GameObject SuccessNode;
    public GameObject EffectNode;

    /// <summary>
    /// Asset path handed to UEGlobal.AddUIEffect in EngageSuccess; it is public, so it can be set
    /// per instance.
    /// </summary>
    public string EffectPath = "Effect&UI&Prefabs&UI_DingHun";

    private bool mIsSender;
    private Int64 mPlayerId;
    /// <summary>
    /// Handle sent back with the recipient's agree or refuse reply; it is 0 when SetInfo is called
    /// without one.
    /// </summary>
    private int mRpc;
    private bool mSuccess = false;
    /// <summary>
    /// Set by SendSuccess and reset only in OnInit, so SetInfo keeps it. It blocks a second send
    /// and keeps the sender in the waiting layout.
    /// </summary>
    private bool mHaveSend = false;
    private bool mShowProgress = false;
    /// <summary>
    /// Countdown length from the marry config. If the config is missing it stays 0, and the first
    /// Tick with the countdown running closes the dialog.
    /// </summary>
    private int mTimeOut;
    /// <summary>
    /// Elapsed time of the current countdown. Tick adds Time.deltaTime to it, and it is reset to 0
    /// whenever a new countdown starts.
    /// </summary>
    private float mTickTime;
    /// <summary>
    /// Server time at which the current countdown began; OnShow uses it to recompute mTickTime.
    /// </summary>
    private int mBeginTime;

    public override void OnInit()
    {
        base.OnInit();

        if (SenderEngagedBtn != null)
        {
            SenderEngagedBtn.SetOnClickCallback(OnEngagedClick);
        }

        if (RecRefuseBtn != null)
        {
            RecRefuseBtn.SetOnClickCallback(OnRefuseClick);
        }

        if (RecAgreeBtn != null)
        {
            RecAgreeBtn.SetOnClickCallback(OnAgreeClick);
        }

        if (ItemHoverBtn != null)
        {
            ItemHoverBtn.SetOnClickCallback(OnHoverClick);
        }

        MARRIED_CONFIG config = UEDataUtil.GetMarryConfig();
        if (config != null)
        {
            mTimeOut = config.engage_timeout;
        }

        mSuccess = false;
        mHaveSend = false;
        mShowProgress = false;
    }

    public override void OnShow()
    {
        base.OnShow();

        // Recomputes elapsed time from the server clock, so the bar reflects the whole time since
        // mBeginTime and not only the frames Tick has added.
        if (mShowProgress)
        {
            mTickTime = UEGlobal.GetGame().GetServGMTTime() - mBeginTime;
        }
    }

    public void SetInfo(bool isSender, Int64 playerId, int hRpc = 0)
    {
        mIsSender = isSender;
        mPlayerId = playerId;
        mRpc = hRpc;
        mSuccess = false;
        // Only the recipient counts down from the start; the sender's countdown begins in
        // SendSuccess.
        mShowProgress = !isSender;

        mTickTime = 0;
        mBeginTime = UEGlobal.GetGame().GetServGMTTime();

        RefreshUI();
    }

    /// <summary>
    /// Switches the sender to the waiting state by setting the widgets directly rather than through
    /// RefreshUI. The bar starts full at 100%, and the countdown restarts from the current server
    /// time.
    /// </summary>
    public void SendSuccess()
    {
        mHaveSend = true;

        if (ProgressLabel != null)
        {
            ProgressLabel.gameObject.SetActive(true);
            ProgressLabel.text = "100%";
        }

        if (ProgressSp != null)
        {
            ProgressSp.gameObject.SetActive(true);
            ProgressSp.fillAmount = 1.0f;
        }

        if (SenderWaitNode != null)
        {
            SenderWaitNode.SetActive(true);
        }

        if (SenderEngagedBtn != null)
        {
            SenderEngagedBtn.Show(false);
        }

        mBeginTime = UEGlobal.GetGame().GetServGMTTime();
        mShowProgress = true;
        mTickTime = 0;
        UEUITools.PlayTween(this, 1);
    }

    public void EngageSuccess(Int64 spouseId)
    {
        // The shown name switches to spouseId, which RefreshUI reads for NameLabel.
        mPlayerId = spouseId;
        mSuccess = true;

        RefreshUI();

        if (EffectNode != null)
        {
            UEGlobal.AddUIEffect(EffectPath, EffectNode.transform);
        }
        UEUITools.PlayTween(this, 2);
        // Stops Tick from advancing the bar or closing the dialog once the engagement has
        // succeeded.
        mShowProgress = false;
    }

    private void RefreshUI()
    {
        if (NameLabel != null)
        {
            NameLabel.text = UEGlobal.GetPlayerName(mPlayerId);
        }

        if (SuccessNode != null)
        {
            SuccessNode.SetActive(mSuccess);
        }

        // Success hides both role layouts and the countdown widgets, leaving the name and
        // SuccessNode visible.
        if (mSuccess == true)
        {
            if (SenderNode != null)
            {
                SenderNode.SetActive(false);
            }
            if (RecipientNode != null)
            {
                RecipientNode.SetActive(false);
            }
            if (ProgressSp != null)
            {
                ProgressSp.gameObject.SetActive(false);
            }
            if (ProgressLabel != null)
            {
                ProgressLabel.gameObject.SetActive(false);
            }
        }
        else
        {
            if (SenderNode != null)
            {
                SenderNode.SetActive(mIsSender);
            }
            if (RecipientNode != null)
            {
                RecipientNode.SetActive(!mIsSender);
            }

            // The recipient always sees the countdown widgets; the sender sees them only after
            // sending, and an unsent sender sees just the engage button.
            if (mIsSender == false || mHaveSend == true)
            {
                if (ProgressLabel != null)
                {
                    ProgressLabel.gameObject.SetActive(true);
                }
                if (ProgressSp != null)
                {
                    ProgressSp.gameObject.SetActive(true);
                }
                if (SenderWaitNode != null)
                {
                    SenderWaitNode.SetActive(true);
                }
                if (SenderEngagedBtn != null)
                {
                    SenderEngagedBtn.Show(false);
                }
            }
            else
            {
                if (ProgressLabel != null)
                {
                    ProgressLabel.gameObject.SetActive(false);
                }
                if (ProgressSp != null)
                {
                    ProgressSp.gameObject.SetActive(false);
                }
                if (SenderWaitNode != null)
                {
                    SenderWaitNode.SetActive(false);
                }
                if (SenderEngagedBtn != null)
                {
                    SenderEngagedBtn.Show(true);
                }
            }
        }
    }

    protected override void Tick()
    {
        base.Tick();

        if (mShowProgress)
        {
            mTickTime += Time.deltaTime;

            // With mTimeOut 30, the dialog closes on the first Tick after mTickTime passes 30.
            // Only the recipient gets a timeout notice before the close.
            if (mTickTime > mTimeOut)
            {
                if (mIsSender == false)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("ENGAGE_ERRO_TIMEOUT_RECIVER"), DlgTipMan.MessageType.ERROR);
                }
                //超时关闭
                Close();
            }
            else
            {
                // Remaining fraction of the countdown. With mTimeOut 30 and mTickTime 12 this is
                // 0.6, giving a bar 60% full and the label "60%"; the int cast drops any fraction.
                float value = 1.0f - (float)mTickTime / mTimeOut;
                if (ProgressSp != null)
                {
                    ProgressSp.fillAmount = value;
                }
                if (ProgressLabel != null)
                {
                    ProgressLabel.text = ((int)(value * 100)) + "%";
                }
            }
        }
    }

    void OnEngagedClick()
    {
        UEHostMarry m = UEGlobal.GetHostMerry();
        // The operation check runs only when the marry manager exists. A null manager passes this
        // gate but then fails the check below, so nothing is sent.
        if (m != null && m.CanDoMarryOp(true) == false)
        {
            return;
        }

        m = UEGlobal.GetHostMerry();
        // mHaveSend stops a repeat request after SendSuccess, and CanEngaged decides whether
        // mPlayerId can be proposed to.
        if (mHaveSend == false && m != null && m.CanEngaged(mPlayerId, true))
        {
            UEC2SCmd.Engaged(mPlayerId);

            UEGlobal.ShowNotify(UEGlobal.GetString("ENGAGE_SEND"), DlgTipMan.MessageType.ERROR);
        }
    }

    void OnRefuseClick()
    {
        UEHostMarry m = UEGlobal.GetHostMerry();
        if (m != null && m.CanDoMarryOp(true) == false)
        {
            return;
        }
        // Refuse sends 1 and agree sends 0, both with the rpc handle from SetInfo. Each closes the
        // dialog right after sending, without waiting for a reply.
        UEC2SDlv.EngagedRqst(1, mRpc);
        Close();
    }

    void OnAgreeClick()
    {
        UEHostMarry m = UEGlobal.GetHostMerry();
        if (m != null && m.CanDoMarryOp(true) == false)
        {
            return;
        }
        UEC2SDlv.EngagedRqst(0, mRpc);
        Close();
    }

    void OnHoverClick()
    {
        MARRIED_CONFIG config = UEDataUtil.GetMarryConfig();
        if (config != null)
        {
            // Shows the tooltip for the engagement item id from the marry config; nothing is shown
            // if the config is missing.
            UIUtility.ShowIvtrItemHover((uint)config.engage_item_id, DlgEquipHover.From.Other);
        }
    }
}
