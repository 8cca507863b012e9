/*
 * Child widget that shows the player's currency and has an add button that opens the charge
 * dialog. Refresh shows bound cash with the blue diamond sprite when BindCash is positive, and
 * cash with the gold sprite otherwise. It runs on show and then whenever the counter fed from Tick
 * reaches 500. mHostTreasure is fetched in OnInit and fetched again in Refresh while it is still
 * null.
 */
using UnityEngine;

using DataElement = DataMan.DataElement;
using DataTable = DataMan.DataTable;

public class DlgSimpleTreasure : DlgChild
{
    public UISprite CashSp;
    public UILabel CashLabel;
    public DlgButton AddBtn;

    UEHostTreasure mHostTreasure = null;

    private UECounter mCntFreshInfo;

    public override void OnInit()
    {
        base.OnInit();

        mCntFreshInfo = new UECounter();
        // Compared against frame time in whole milliseconds from Tick, so the display refreshes
        // about every half second.
        mCntFreshInfo.period = 500;
        mCntFreshInfo.Reset(false);

        if (AddBtn != null)
        {
            AddBtn.SetOnClickCallback(AddBtnOnClickHandler);
        }

        mHostTreasure = UEGlobal.GetHostTreasure();
    }

    public override void OnShow()
    {
        base.OnShow();
        Refresh();
    }

    protected override void Tick()
    {
        base.Tick();

        if (mCntFreshInfo != null)
        {
            // Frame time in whole milliseconds, truncated; for example, 0.0167 s becomes 16.
            int deltaTime = (int)(Time.deltaTime * 1000);

            if (mCntFreshInfo.IncCounter((uint)deltaTime))
            {
                Refresh();
                // Reset after each refresh so the next one waits another full period.
                mCntFreshInfo.Reset(false);
            }
        }
    }
    
    private void Refresh()
    {
        if (mHostTreasure == null)
        {
            mHostTreasure = UEGlobal.GetHostTreasure();
        }

        if (mHostTreasure != null)
        {
            if (mHostTreasure.BindCash > 0)
            {
                if (CashSp != null)
                {
                    UEUITools.SetSpriteName(CashSp, "common_ico_diamond_blue", UEUITools.SpriteSetType.None);
                }

                if (CashLabel != null)
                {
                    CashLabel.text = mHostTreasure.GetBindCashStr();
                }
            }
            else
            {
                if (CashSp != null)
                {
                    UEUITools.SetSpriteName(CashSp, "common_ico_diamond_gold", UEUITools.SpriteSetType.None);
                }

                if (CashLabel != null)
                {
                    CashLabel.text = mHostTreasure.GetCashStr();
                }
            }
        }        
    }

    private void AddBtnOnClickHandler()
    {
        // When the charge function is switched off, the click opens nothing.
        if (!UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_OPEN_CHARGE))
        {
            return;
        }

        DlgChargeMain dlgChargeMain = UEGlobal.GetUIMan().OpenDialog<DlgChargeMain>(false);
        if (dlgChargeMain != null)
        {
            // Opens the charge dialog directly on its CHARGE tab.
            dlgChargeMain.ClickTab(DlgChargeMain.ChargeTab.CHARGE, null);
        }

    }
}
