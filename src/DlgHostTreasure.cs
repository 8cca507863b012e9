/*
 * Shows the host player's currency bar: cash, bound cash, money, vitality against its level cap,
 * and contribution reputation, with add buttons that open the matching dialogs. OnInit builds a
 * millisecond counter and refreshes once. Tick feeds frame time into the counter and refreshes all
 * labels once it passes half of FRESH_DELTA_TIME. DisplayVital plays a tween group once when
 * vitality reaches the cap and resets it when vitality drops below, with isOncePlay tracking which
 * state it is in.
 */
using UnityEngine;

public class DlgHostTreasure : DlgChild
{
    /// <summary>
    /// Tick refreshes once the counter passes half this value, so roughly every 500 ms.
    /// </summary>
    public const uint	FRESH_DELTA_TIME	= 1000;

	public DlgButton ButtonCashAdd;
	public DlgButton ButtonBindCashAdd;
	public DlgButton ButtonMoneyAdd;
	public DlgButton ButtonVitalAdd;
	
    public UILabel LabelCash;
    public UILabel LabelBindCash;
    public UILabel LabelMoney;
    public UILabel LabelVital;

    public UILabel ReputaionLabel;
    public DlgButton ReputaionBtn;


    public GameObject FullStrength;

    private UECounter mCntFreshInfo;
    /// <summary>
    /// Tween group played when vitality is full.
    /// </summary>
    private const int VitalGroupId = 4;

    /// <summary>
    /// Tween group played each time the panel is shown.
    /// </summary>
    public int GoldFlashTweenID = -2;

    private bool isOncePlay = true;

    public override void OnInit()
    {
        base.OnInit();

        mCntFreshInfo = new UECounter();
        mCntFreshInfo.period = FRESH_DELTA_TIME;
        mCntFreshInfo.Reset(false);
		
		// Resets the full-vitality tween to its start, and isOncePlay lets the first full state
		// play it.
		UEUITools.ResetTween(base.gameObject, VitalGroupId, true, true);
        isOncePlay = true;

		if (ButtonCashAdd != null)
		{
			ButtonCashAdd.SetOnClickCallback(CashAddOnClick);
		}
		if (ButtonBindCashAdd != null)
		{
			ButtonBindCashAdd.SetOnClickCallback(BindCashAddOnClick);
		}
        if (ButtonMoneyAdd != null)
        {
		    ButtonMoneyAdd.SetOnClickCallback(MoneyAddOnClick);
        }
		if (ButtonVitalAdd != null)
		{
			ButtonVitalAdd.SetOnClickCallback(VitalAddOnClick);
		}
        if (ReputaionBtn != null)
        {
            ReputaionBtn.SetOnClickCallback(ReputaionBtnOnClick);
        }
		
        Refresh();
    }
	
    private void CashAddOnClick()
    {
        // The charge dialog opens only when the charge function switch is on.
        if(!UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_OPEN_CHARGE))
		{
			return;
		}

		DlgChargeMain charge_dlg = UEGlobal.GetUIMan().OpenDialog<DlgChargeMain>();
		if(charge_dlg != null)
		{
			charge_dlg.ClickTab(DlgChargeMain.ChargeTab.CHARGE);
		}
    }
	
	private void BindCashAddOnClick()
	{
		UEGlobal.GetUIMan().OpenDialog<DlgCashHelp>();
	}

    private void MoneyAddOnClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgMidas>();
    }
    private void VitalAddOnClick()
    {
		UEGlobal.GetUIMan().OpenDialog<DlgStrengthPoint>();
    }

    public override void OnShow()
    {
        base.OnShow();
        UEUITools.PlayTween((MonoBehaviour)this, GoldFlashTweenID, true);
    }

    void ReputaionBtnOnClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgLeagueHelp>();
    }

    protected override void Tick()
    {
        base.Tick();
        if (mCntFreshInfo != null)
        {
            // For example, a deltaTime of 0.016 adds 16 ms, so the counter passes 500 after 32
            // such frames (512).
            int deltaMS = (int)(Time.deltaTime * 1000f);
            mCntFreshInfo.IncCounter((uint)deltaMS);
            if (mCntFreshInfo.counter > FRESH_DELTA_TIME / 2)
            {
                Refresh();
                // Resets after each refresh so the next window starts from zero.
                mCntFreshInfo.Reset(false);
            }
        }
    }
	

    private void Refresh()
    {
        DisplayCash();
		DisplayBindCash();
        DisplayMoney();
        DisplayVital();
        DisplayLeagueRepu();
    }

    void DisplayLeagueRepu()
    {
        if (ReputaionLabel != null)
        {
            if (UEGlobal.GetHostPlayer() != null)
            {
                ReputaionLabel.text = UEGlobal.GetHostPlayer().GetReputaionByIndex(UEHostDef.ReputationIndex.PLAYER_REPU_CONTRIBUTION).ToString();
            }
        }
    }

    private void DisplayCash()
    {
        if (LabelCash != null && UEGlobal.GetHostTreasure() != null)
        {
            LabelCash.text = UEGlobal.GetHostTreasure().GetCashStr();
        }
    }
	
	private void DisplayBindCash()
	{
		if (LabelBindCash != null && UEGlobal.GetHostTreasure() != null)
		{
			LabelBindCash.text = UEGlobal.GetHostTreasure().GetBindCashStr();
		}
	}
    
    private void DisplayMoney()
    {
        if (LabelMoney != null && UEGlobal.GetHostTreasure() != null)
        {
            LabelMoney.text = UEGlobal.GetHostTreasure().GetMoneyStr();
        }
    }
    private void DisplayVital()
    {
        if (LabelVital != null && UEGlobal.GetHostTreasure() != null)
        {
            UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
            LEVEL_VITAL_MAX_CONFIG vital_max = UEDataUtil.GetVitalMaxConfig();
            if (hostPlayer != null && vital_max != null)
            {
                // The cap is indexed by level minus one, so level 1 uses max_vital[0]; a level
                // outside the table gives a cap of 0, so any vitality counts as full.
                int iMaxVital = (hostPlayer.Level - 1 >= 0 && hostPlayer.Level - 1 < vital_max.max_vital.Length) ? vital_max.max_vital[hostPlayer.Level - 1] : 0;

                // For example, CurVital 35 with a cap of 120 shows "35/120".
                LabelVital.text = string.Format("{0}/{1}", UEGlobal.GetHostTreasure().CurVital, iMaxVital.ToString());

                if (FullStrength != null)
                {
                    // With a cap of 120, a CurVital of 120 or more shows FullStrength, and
                    // isOncePlay makes the tween play only on the change into this state.
                    if ((int)UEGlobal.GetHostTreasure().CurVital >= iMaxVital)
                    {
                        if (isOncePlay)
                        {
                            isOncePlay = false;
                            UEUITools.ResetTween(base.gameObject, VitalGroupId, true, true);
                            UEUITools.PlayTween((MonoBehaviour)this, VitalGroupId, true);
                        }

                        FullStrength.SetActive(true);
                    }
                    else
                    {
                        // Dropping below the cap resets the tween and re-arms it for the next time
                        // vitality is full.
                        if (!isOncePlay)
                        {
                            UEUITools.ResetTween(base.gameObject, VitalGroupId, true, true);
                            isOncePlay = true;
                        }

                        FullStrength.SetActive(false);
                    }
                }
            }
            else
            {
                // The placeholder appears when the host player or the cap config is missing.
                LabelVital.text = "-/-";
            }
        }
        
    }
}
