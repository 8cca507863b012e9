/*
 * Shared scroll-cell logic for one tier (batch award) of a welfare activity, which may be paired
 * with an extra award from a lifetime-card activity. Init copies the tier's name, icon, condition
 * text, prices and VIP data into whichever widgets are assigned and picks the visible state
 * object. It then calls OnInitAward so subclasses can fill in the award items. mState and
 * mExtraAwardState keep the last shown states, so a later Init can detect a change and play a
 * tween. The click handlers read the same states to choose between buying, following a link and
 * sending a claim request.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class DlgWelfareBatchAwardCellBase : DlgScrollCell
{
    public UILabel Name;
    public UILabel[] AwardNames;
    public UISprite Icon;
    public GameObject[] AwardStates;
    public int[] AwardStatesTween;
    public DlgButton GetPrizeBtn;
    public DlgButton GetLifetimeCardPrizeBtn;
    public DlgButton GoToBtn;
    public GameObject MonthCardRoot;

    public GameObject VipRoot;
    public UILabel VipLabel;
    public UILabel NeedDesc;
    public UILabel BtnLabel;

    //购买类
    public UILabel LeftNumLabel;
    public UILabel OriPriceLabel;
    public UILabel PriceLabel;
    public UISprite CashIcon;
    public GameObject[] VipStates;
    public UILabel ChargeName;

    /// <summary>
    /// Set by ShowAwardStatesProxy and passed by subclasses to award items as accepted marks.
    /// </summary>
    protected bool NormalAwardAcceptedFlags;
    protected bool ExtraAwardAcceptedFlags;
    //当活动允许领取多个奖励时，可配成true
    public bool AllowGetMultiPrize;
    /// <summary>
    /// Last state shown by Init; None also means nothing has been shown yet, which stops the first
    /// Init from counting as a change.
    /// </summary>
    protected UEWelfare.BatchAwardState mState = UEWelfare.BatchAwardState.None;
    protected UEWelfare.BatchAwardState mExtraAwardState = UEWelfare.BatchAwardState.None;
    /// <summary>
    /// When false, the state tween plays on every Init, not only when the state changes.
    /// </summary>
    public bool PlayOnlyStateChanged = true;

    protected UEWelfare.BatchAward mBatchAward;
    protected UEWelfareBase mWelfare;
    protected UEWelfareActivity mLifetimeCardActivity;
    protected UEWelfare.BatchAward mExtraAward;

    public override void OnInit()
    {
        base.OnInit();
        if (GoToBtn != null)
        {
            GoToBtn.SetOnClickCallback(GoToBtnOnClick);
        }

        if (GetPrizeBtn != null)
        {
            GetPrizeBtn.SetOnClickCallback(GetPrizeBtnOnClick);
        }

        if (GetLifetimeCardPrizeBtn != null)
        {
            GetLifetimeCardPrizeBtn.SetOnClickCallback(GetVIPPrizeBtnOnClick);
        }
    }

    private void GoToBtnOnClick()
    {
        // Going to the purchase is blocked on the central server and while IsHostInChaosMazeMap is
        // true, and each case shows its own notice.
        if (UEGlobal.IsServerCentral())
	    {
		    UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"));
            return;
	    }
        if (UEPlayerUtil.IsHostInChaosMazeMap())
	    {
		    UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"));
            return;
	    }

		// Acts only in the None state. VIP and open-server conditions buy the tier with cash at
		// its price, buy-back activities pay with reputation, and all other activities follow the
		// charge link.
		if(UEWelfare.BatchAwardState.None == mState)
		{
			if( null!= mWelfare && null!= mBatchAward)
			{
				if(mWelfare.GetCondition()==UEWelfare.WelfareCondition.COND_VIP || mWelfare.GetCondition()==UEWelfare.WelfareCondition.COND_OPEN_SERVER )
				{
					DlgWelfareCashBuy.BuyWelfareByCash(mWelfare as UEWelfareActivity, mBatchAward.GetPrice() );
				}else if(mWelfare.IsBuyBackActivity())
				{
					PayBuyBackActivity();
				}else
				{
					mWelfare.DoLink(mBatchAward.GetChargeID());
				}
			}
		}
    }

    private void GetVIPPrizeBtnOnClick()
    {
        RequestGetVIPPrize();
    }

    private void RequestGetVIPPrize()
    {
        // Only an unclaimed extra award can be requested; a player without the lifetime card gets
        // the pop dialog instead of a request.
        if( UEWelfare.BatchAwardState.Ungeted==mExtraAwardState  )
        {
            if( null != mExtraAward && mLifetimeCardActivity!=null  )
            {
                if( UEGlobal.GetWelfareMan().HasWelfareCard(UEWelfare.WelfareCardType.LifeTimeCard))
                {
                    // The extra award is claimed at this cell's Index in the lifetime-card
                    // activity, the same index used for the normal award.
                    UEC2SCmd.CmdAcceptActivityAward(mLifetimeCardActivity.GetID(),new int[]{Index});
                }else
                {
                    UEGlobal.GetUIMan().OpenDialog<DlgWelfareSignInAccumulatePop>();
                }
            }
        }
    }

    private void PayBuyBackActivity()
    {
        if (UEGlobal.GetHostTreasure() != null)
        {
            // lTemp only receives CheckCash's output and is not read here.
            long lTemp = 0;
            long price = mBatchAward.GetPrice();
            
            int currentRepu = UEGlobal.GetHostPlayer().GetReputaionByIndex(UEHostDef.ReputationIndex.PLAYER_REPU_EFFORT_ALL);

            float effortToCashRation = UEDataUtil.GetSpecialIDConfig().cash_effortvalue_ratio;
            // Cash needed to cover the missing reputation, rounded up: price 100, reputation 40
            // and ratio 2 give ceil(60 / 2) = 30; it is zero when reputation covers the price.
            int iNeedCash = currentRepu >= price ? 0 : (int)Math.Ceiling((price - currentRepu) / effortToCashRation);
            // With enough reputation the dialog only confirms the payment; otherwise it names the
            // cash shortfall, and CheckCash runs only after OK is pressed.
            if (currentRepu >= price)
            {
                string msg = string.Format(UEGlobal.GetString("REPU_PAY_CONFIRM_WELFARE_BUY_BACK"), price);
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL,
                    msg,
                    string.Empty,
                    (whickBtn, info1, info2, info3) =>
                    {
                        if (whickBtn == DlgMsgBox.MB_BUTTON.OK)
                        {
                            UEC2SCmd.PayBuyBackActivity((uint)info1);
                        }
                    },
                    mBatchAward.GetBuyBackID());
            }
            else
            {
                string msg = string.Format(UEGlobal.GetString("REPU_PAY_CONFIRM_WELFARE_BUY_BACK2"), price, iNeedCash);
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL,
                    msg,
                    string.Empty,
                    (whickBtn, info1, info2, info3) =>
                    {
                        if (whickBtn == DlgMsgBox.MB_BUTTON.OK
                        && UEGlobal.GetHostTreasure().CheckCash(iNeedCash, ref lTemp, false, true))
                        {
                            UEC2SCmd.PayBuyBackActivity((uint)info1);
                        }
                    },
                    mBatchAward.GetBuyBackID());
            }
        }
    }

    private void GetPrizeBtnOnClick()
    {
        RequestGetPrize();
    }

    public void RequestGetPrize()
    {
        // An unpaired tier claims only its own Index, or every unclaimed index in one request when
        // AllowGetMultiPrize is set.
        if (UEWelfare.BatchAwardState.Ungeted == mState && mLifetimeCardActivity == null )
        {
            if (mBatchAward != null && mWelfare != null)
            {
                // When the district config enables it, claiming index 0 of activity ID 6 also
                // opens the SDK comment dialog.
                if( UEDistrictConf.IsDiaLogComment())
                {
                    if (mWelfare.GetID() == 6 && Index == 0)
                    {
                        SDKMan.GetInstance().DiaLogComment();
                    }
                }
                if (AllowGetMultiPrize)
                {
                    UEC2SCmd.CmdAcceptActivityAward(mWelfare.GetID(), mWelfare.GetUngetedAwardsIndex());
                }
                else
                {
                    UEC2SCmd.CmdAcceptActivityAward(mWelfare.GetID(), new int[] { Index });
                }
            }
        }else if( UEWelfare.BatchAwardState.Ungeted == mState && null!= mLifetimeCardActivity 
            && mBatchAward != null && mWelfare!=null && mExtraAward!=null )
        {
            // A paired tier always claims the normal award; a lifetime-card holder also claims the
            // extra award at the same index in a second request.
            if(UEGlobal.GetWelfareMan().HasWelfareCard(UEWelfare.WelfareCardType.LifeTimeCard)==false)
                {
                    UEC2SCmd.CmdAcceptActivityAward(mWelfare.GetID(), new int[]{Index});
                }else
                {
                    UEC2SCmd.CmdAcceptActivityAward(mWelfare.GetID(), new int[]{Index});
                    UEC2SCmd.CmdAcceptActivityAward( mLifetimeCardActivity.GetID(),new int[]{Index});
                }
        }
    }

    public void Init(UEWelfare.BatchAward batchAward, UEWelfare.BatchAward extraAward=null)
    {
        // Reset before the null checks, so a cell given no award keeps no lifetime-card activity
        // or accepted flags from an earlier award.
        mBatchAward = batchAward;
        mExtraAward = extraAward;
        mLifetimeCardActivity = null;
        NormalAwardAcceptedFlags = false;
        ExtraAwardAcceptedFlags = false;
        if (mBatchAward == null)
        {
            return;
        }

        mWelfare = mBatchAward.GetActivity();
        if( null!= extraAward)
        {
            // If the extra award's activity is not a UEWelfareActivity, this stays null and the
            // claim and label code treat the tier as unpaired.
            mLifetimeCardActivity=mExtraAward.GetActivity() as UEWelfareActivity;
        }

        if (mWelfare == null)
        {
            return;
        }

        SetName(mBatchAward.GetName());
        SetChargeName();
        if (Icon != null)
        {
            UEUITools.SetSpriteName(Icon, mBatchAward.GetIcon());
        }

        if (BtnLabel != null)
        {
            BtnLabel.text = mWelfare.GetCondBtnText();
        }

        if (NeedDesc != null)
        {
            if (mWelfare.GetCondition() == UEWelfare.WelfareCondition.COND_BLACK_CAT)
            {
                NeedDesc.text = string.Empty;
            }
            else if(mWelfare.IsContinueCharge() )
            {
                // For continuous-charge activities, only the next tier shows its requirement and
                // the go-to button: with award index 2 and the current award unfinished, only the
                // cell with mIndex 3 does.
                if( !mWelfare.HasFinishCurAward() && mIndex == mWelfare.GetAwardIndex()+1)
                {
                    NeedDesc.text = string.Format(mWelfare.GetCondParam2Desc(), mBatchAward.GetCondNeedValue());
                    if(null!=GoToBtn)
                    {
                        GoToBtn.Show(true);
                    }
                }else
                {
                    NeedDesc.text = string.Empty;
                    if(null!=GoToBtn)
                    {
                        GoToBtn.Show(false);
                    }
                }
            }else
            {
                // Other conditions put the tier's needed value into the activity's
                // remaining-condition text.
                NeedDesc.text = string.Format(mWelfare.GetCondLeftDesc(), mBatchAward.GetCondNeedValue());
            }
        }

        UEWelfare.BatchAwardState awardState = mBatchAward.GetState();
        UEWelfare.BatchAwardState extraAwardState = UEWelfare.BatchAwardState.None;
        // An unpaired tier uses its state's enum value as the AwardStates index; a paired tier
        // goes through the proxy, which also sets the accepted flags.
        if ( null==mExtraAward )
        {
            ShowAwardStates((int)awardState);
        }else
        {
            extraAwardState=mExtraAward.GetState();
            ShowAwardStatesProxy(awardState,extraAwardState);
        }

        // The comparison runs before mState is overwritten; a previous state of None never counts
        // as a change.
        if (mState != UEWelfare.BatchAwardState.None && mState != awardState)
        {
            OnStateChanged(awardState);
            PlayStateTween(awardState);
        }
        else if (!PlayOnlyStateChanged)
        {
            PlayStateTween(awardState);
        }

        mState = awardState;
        mExtraAwardState = extraAwardState;

        if (VipRoot != null)
        {
            // The VIP widgets show only when the tier's double VIP level is above zero.
            VipRoot.SetActive(mBatchAward.GetDoubleVipLevel() > 0);
        }

        if (VipLabel != null)
        {
            string str = string.Format(UEGlobal.GetString("WELFARE_DOUBLE_VIP"), mBatchAward.GetDoubleVipLevel());
            // Every "2x" is swapped for "Double" before FormatVipText and swapped back afterwards,
            // so FormatVipText never receives the "2x" text.
            if (str.StartsWith("2x"))
            {
                Regex re = new Regex("2x");
                string strTemp = re.Replace(str, "Double");
                strTemp = UIUtility.FormatVipText(strTemp);
                Regex re2 = new Regex("Double");
                strTemp = re2.Replace(strTemp, "2x");
                VipLabel.text = strTemp;
            }
            else
            {
                VipLabel.text = UIUtility.FormatVipText(str);
            }
        }

        if (mWelfare.IsBuyBackActivity())
        {
            ShowBuyBackLeftTimes();
        }
        else if (UEGlobal.GetVipInfo() != null)
        {
            // The difference is the tier's VIP level minus the player's VIP level.
            ShowVipStates(mBatchAward.GetCurVip() - UEGlobal.GetVipInfo().VipLevel);
        }

        if (OriPriceLabel != null)
        {
            OriPriceLabel.text = mBatchAward.GetOriPrice().ToString();
        }

        if (PriceLabel != null)
        {
            PriceLabel.text = mBatchAward.GetPrice().ToString();
        }

        if (CashIcon != null)
        {
            if (mWelfare.IsBuyBackActivity())
            {
                REPUTATION_CONFIG reputationConfig =UEDataUtil.GetReputationConfig();
                // The buy-back icon comes from reputation entry 52, which is read only when the
                // table has more than 52 entries.
                if(null!=reputationConfig && reputationConfig.reputation_data.Length>52)
                {
                    REPUTATION_CONFIG.ReputaionData repData =reputationConfig.reputation_data[52] ;
                    if (CashIcon != null)
                    {
                        UEUITools.SetSpriteName(CashIcon, UIUtility.GetIconName(repData.repu_icon));
                    }
                }
            }
            else
            {
                UEWelfareActivity welfare = mWelfare as UEWelfareActivity;
                string icon = welfare.GetCostIcon();
                if (string.IsNullOrEmpty(icon))
                {
                    // Fallback sprite used when the activity gives no cost icon.
                    icon = "common_ico_diamond_gold";
                }
                UEUITools.SetSpriteName(CashIcon, icon);
            }
        }

        OnInitAward();
    }

    public void ShowAwardStates(int stateIndex)
    {
        if (AwardStates != null)
        {
            // Hides every object except the target, then shows the target only if it is in range
            // and assigned; an out-of-range index leaves all of them hidden.
            for (int i = 0; i < AwardStates.Length; i++)
            {
                if (AwardStates[i] != null && stateIndex != i)
                {
                    AwardStates[i].SetActive(false);
                }
            }

            if (stateIndex >= 0 && stateIndex < AwardStates.Length && AwardStates[stateIndex] != null)
            {
                AwardStates[stateIndex].SetActive(true);
            }
        }
    }

    //显示组合礼包状态
    private void ShowAwardStatesProxy( UEWelfare.BatchAwardState awardState, UEWelfare.BatchAwardState extraAwardState )
    {
        // States map to indices: None to 0, Ungeted to 1, normal claimed with extra unclaimed to
        // 3, and both claimed to 2. Any other pair keeps -1, so the shown objects stay as they
        // were and the flags keep the false values set by Init.
        int  stateIndex=-1;
        if( UEWelfare.BatchAwardState.None==awardState )
        {
            NormalAwardAcceptedFlags=false;
            ExtraAwardAcceptedFlags=false;
            stateIndex=0;
        }else if(UEWelfare.BatchAwardState.Ungeted == awardState )
        {
            NormalAwardAcceptedFlags=false;
            ExtraAwardAcceptedFlags=false;
            stateIndex=1;
        }else if(UEWelfare.BatchAwardState.Geted==awardState && UEWelfare.BatchAwardState.Ungeted==extraAwardState )
        {
            NormalAwardAcceptedFlags=true;
            ExtraAwardAcceptedFlags=false;
            stateIndex=3;
        }else if( UEWelfare.BatchAwardState.Geted==awardState && UEWelfare.BatchAwardState.Geted==extraAwardState)
        {
            NormalAwardAcceptedFlags=true;
            ExtraAwardAcceptedFlags=true;
            stateIndex=2;
        }

        if(stateIndex>=0)
        {
            ShowAwardStates(stateIndex);
        }
    }

    public void ShowVipStates(int vipDiff)
    {
        // Example: tier VIP 5 and player VIP 3 give vipDiff 2, which selects state 2 and the
        // greater-than text with the remaining number. A negative difference selects state 0 with
        // no text.
        int stateIndex = 0;
        string leftNumStr = string.Empty;
        if (vipDiff < 0)
        {
            stateIndex = 0;
            leftNumStr = string.Empty;
        }
        else if (vipDiff == 0)
        {
            stateIndex = 1;
            leftNumStr = string.Format(UEGlobal.GetString("WELFARE_EQUAL_TO_CUR_VIP_LEFT_NUMBER"), mBatchAward.GetNumber());
        }
        else if (vipDiff > 0)
        {
            stateIndex = 2;
            leftNumStr = string.Format(UEGlobal.GetString("WELFARE_GREATER_THAN_CUR_VIP_LEFT_NUMBER"), mBatchAward.GetNumber());
        }

        if (LeftNumLabel != null)
        {
            LeftNumLabel.text = leftNumStr;
        }

        if (VipStates != null)
        {
            for (int i = 0; i < VipStates.Length; i++)
            {
                if (VipStates[i] != null && stateIndex != i)
                {
                    VipStates[i].SetActive(false);
                }
            }

            if (stateIndex >= 0 && stateIndex < VipStates.Length && VipStates[stateIndex] != null)
            {
                VipStates[stateIndex].SetActive(true);
            }
        }
    }

    protected virtual void OnStateChanged(UEWelfare.BatchAwardState newState)
    {
    }

    protected virtual void PlayStateTween(UEWelfare.BatchAwardState state)
    {
        if (AwardStatesTween != null)
        {
            int stateInt = (int)state;
            // A zero entry means that state has no tween, and states past the end of the array
            // play nothing.
            if (stateInt >= 0 && stateInt < AwardStatesTween.Length && AwardStatesTween[stateInt] != 0)
            {
                UEUITools.PlayTween(this, AwardStatesTween[stateInt], true);
            }
        }
    }

    protected virtual void OnInitAward()
    {
       
    }

    protected void InitAwardCell(DlgAwardCell awardCell, UEWelfare.Award award)
    {
        if (awardCell != null && award != null)
        {
            awardCell.InitAward(award.GetAwardType(), award.awardAmount, (uint)award.awardID);
        }
    }

    public UEWelfare.BatchAward GetBatchAward()
    {
        return mBatchAward;
    }

    /// <summary>
    /// Blanks the main name label and every assigned AwardNames label.
    /// </summary>
    public void ClearName()
    {
        SetName(string.Empty);
    }

    private void SetName(string name)
    {
        if (Name != null)
        {
            Name.text = name;
        }

        if (AwardNames != null)
        {
            for (int i = 0; i < AwardNames.Length; i++)
            {
                if( AwardNames[i]!=null)
                {
                    AwardNames[i].text = name;
                }
            }
        }
    }

    private void ShowBuyBackLeftTimes()
    {
        if (LeftNumLabel != null)
        {
            LeftNumLabel.text = string.Format(UEGlobal.GetString("WELFARE_BUY_BACK_LEFT_NUMBER"), mBatchAward.GetNumber());
        }
    }

    private void SetChargeName()
    {
        if (ChargeName != null)
        {
            // Uses the charge item's description when the tier has a charge ID that the config
            // knows; otherwise it uses the tier's name.
            UEChargeConf chargeConf = UEGlobal.GetXmlConfigMan().GetConfig<UEChargeConf>(UEXmlConfigMan.ConfigType.Charge);
            UEChargeConf.ItemConf conf = null;
            if (!string.IsNullOrEmpty(mBatchAward.GetChargeID()))
            {
                conf = chargeConf.GetChargeItemData(mBatchAward.GetChargeID());
            }

            if (conf != null)
            {
                ChargeName.text = conf.itemDes;
            }
            else
            {
                ChargeName.text = mBatchAward.GetName();
            }
        }
    }
}
