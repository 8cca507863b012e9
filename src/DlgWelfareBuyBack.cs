/*
 * Panel for the buy-back welfare activity, built on the multi-award panel. It casts the base's
 * mWelfare to the buy-back type, enables or disables the buy-all and clear-all buttons by whether
 * any award can be shown, and sends pay or clear commands to the server after a confirmation box.
 * The effort reputation count is set on init and refreshed about once a second from Tick.
 */
using System;
using System.Text;
using UnityEngine;
/// <summary>
/// 这里购买返还的逻辑控制类。处理一些临时额外的请求
/// </summary>
public class DlgWelfareBuyBack : DlgWelfareMultiAward
{
    public DlgButton ClearAllBtn;
    public DlgButton BuyAllBtn;
    UEWelfareActivityBuyBack mBuyBackActivity;
    public DlgButton EffortBtn;
    public UILabel EffortNum;
    /// <summary>
    /// Counts milliseconds of frame time toward peroid; when it fills, Tick refreshes EffortNum.
    /// </summary>
    UECounter refreshCounter = new UECounter();
    uint peroid = 1000;

	public override void OnInit ()
	{
        base.OnInit();
        if (BuyAllBtn != null)
        {
            BuyAllBtn.SetOnClickCallback(BuyAllBtnOnClick);
        }
        if (ClearAllBtn != null)
        {
            ClearAllBtn.SetOnClickCallback(ClearAllBtnOnClick);
        }
        if (EffortBtn != null)
        {
            EffortBtn.SetOnClickCallback(EffortBtnOnClick);
        }
        // The counter is unpaused, given a 1000 ms period and reset to zero, so the first refresh
        // comes about one second after init.
        refreshCounter.pause = false;
        refreshCounter.period = peroid;
        refreshCounter.Reset(false);
        if (EffortNum != null)
        {
            EffortNum.text = UEGlobal.GetHostPlayer().GetReputaionByIndex(UEHostDef.ReputationIndex.PLAYER_REPU_EFFORT_ALL).ToString();
        }
	}

    protected override void OnInitActivity()
    {
        base.OnInitActivity();
        SetBtnsState();
    }

    protected override void ChangeWelfareType()
    {
        // The as-cast leaves mBuyBackActivity null for any other activity type; SetBtnsState and
        // both server-command handlers then do nothing.
        mBuyBackActivity = mWelfare as UEWelfareActivityBuyBack;
    }

    protected override void  OnActivityInfoChanged()
    {
        base.OnActivityInfoChanged();
        SetBtnsState();
    }

    void SetBtnsState()
    {
        if (mBuyBackActivity != null)
        {
            // Both buttons follow one rule: they are enabled only while the activity has an award
            // that can be shown.
            if (BuyAllBtn != null)
                BuyAllBtn.SetEnable(mBuyBackActivity.HasCanShowAward(), true);
            if (ClearAllBtn != null)
                ClearAllBtn.SetEnable(mBuyBackActivity.HasCanShowAward(), true);
        }
    }
    void EffortBtnOnClick()
    {
        UIManager.Instance.OpenDialog<DlgBuyBackHelp>(false);
    }

	void BuyAllBtnOnClick()
	{
        UEHostTreasure hostTreasure = UEGlobal.GetHostTreasure();
        if (mBuyBackActivity != null)
        {
            float Rate = UEDataUtil.GetSpecialIDConfig().cash_effortvalue_ratio;
            int NeedPoint = mBuyBackActivity.GetBuyAllCost();
            int NowPoint = UEGlobal.GetHostPlayer().GetReputaionByIndex(UEHostDef.ReputationIndex.PLAYER_REPU_EFFORT_ALL);
            // Cash covers only the missing effort points, at Rate points per unit of cash, rounded
            // up. Need 500 and have 320 at rate 10 gives ceil(180 / 10) = 18; having at least the
            // needed points gives 0.
            int CashNeed = NowPoint >= NeedPoint ? 0 : (int)Math.Ceiling(((float)NeedPoint - (float)NowPoint) / (float)Rate);
            string content = null;
            // The message chosen depends on whether cash is needed; the cash amount is fixed when
            // the box opens, not when OK is pressed.
            if (CashNeed <= 0)
            {
                content = string.Format(UEGlobal.GetString("CASH_PAY_CONFIRM_WELFARE_BUY_BACK_ALL2"), NeedPoint);
            }
            else
            {
                content = string.Format(UEGlobal.GetString("CASH_PAY_CONFIRM_WELFARE_BUY_BACK_ALL3"), NeedPoint, CashNeed);
            }
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, content, string.Empty, delegate(DlgMsgBox.MB_BUTTON whickBtn, System.Object info1, System.Object info2, System.Object info3)
            {
                if (whickBtn == DlgMsgBox.MB_BUTTON.OK)
                {
                    long cashResult = 0;
                    // With enough points the pay command is sent at once; otherwise CheckCash must
                    // succeed first.
                    if (CashNeed <= 0)
                    {
                        UEC2SCmd.PayBuyBackActivity(0);
                    }
                    else if (hostTreasure.CheckCash(CashNeed, ref cashResult, false, true))
                    {
                        UEC2SCmd.PayBuyBackActivity(0);
                    }
                }
            });
        }
	}
    /// <summary>
    /// 传服务器 清除所有购买返还
    /// </summary>
	void ClearAllBtnOnClick()
	{
        if (mBuyBackActivity != null)
        {
            // The clear command is sent only after the player confirms with OK.
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, UEGlobal.GetString("WELFARE_BUY_BACK_CLEAR"), string.Empty, delegate(DlgMsgBox.MB_BUTTON whickBtn, System.Object info1, System.Object info2, System.Object info3)
            {
                if (whickBtn == DlgMsgBox.MB_BUTTON.OK)
                {
                    UEC2SCmd.ClearBuyBackActivity();
                }
            });
        }
	}

    protected override void Tick()
    {
        base.Tick();
        if (refreshCounter != null)
        {
            int deltaCounter = (int) (Time.deltaTime * 1000);
            // IncCounter's result is taken as the sign that the period has passed, and the counter
            // is then reset for the next second.
            if (refreshCounter.IncCounter( (uint) deltaCounter))
            {
                if (EffortNum != null)
                {
                    EffortNum.text = UEGlobal.GetHostPlayer().GetReputaionByIndex(UEHostDef.ReputationIndex.PLAYER_REPU_EFFORT_ALL).ToString();
                }
                refreshCounter.Reset(false);
            }
        }
    }
 
}
