/*
 * Quick-travel button widget. Every 200 ms Tick shows or hides the button based on whether quick
 * travel is possible, then refreshes the item-or-cash display and the held/required item label. A
 * click spends items when enough are held. Otherwise, when the district allows cash and CheckCash
 * passes, it asks for confirmation and then travels using cash.
 */
using UnityEngine;

public class DlgQuickGoto : DlgChild
{
    public DlgButton  QuickGotoBtn;
    public UILabel    QuickGotoItemNum;
    public GameObject ItemObj;
    public GameObject CashObj;
    public string     EffectName;
    public Transform  EffectNode;

    private UECounter mSlowTickCounter;
    /// <summary>
    /// The counter period is in milliseconds; Tick converts deltaTime to milliseconds.
    /// </summary>
    const int SLOW_TICK_FRAME_INTERNAL = 200; //ms

    public override void OnInit()
    {
        base.OnInit();

        mSlowTickCounter = new UECounter();
        mSlowTickCounter.period = SLOW_TICK_FRAME_INTERNAL;

        if (QuickGotoBtn != null)
        {
            QuickGotoBtn.SetOnClickCallback(QuickGotoBtnOnClick);
        }

        Refresh();
    }

    private void QuickGotoBtnOnClick()
    {
        var quickGoto = UEGlobal.GetQuickGoto();
        if (quickGoto == null)
            return;

        // With enough items, QuickGoto(true) is called directly. The cash path passes false only
        // after the player confirms.
        if(quickGoto.GetQuickGotoItemNum() >= UEQuickGoto.EVERY_GOTO_ITEM_NUM)
        {
            quickGoto.QuickGoto(true);
        }
        else if(UEDistrictConf.IsQuickGoToUseCash() && UEGlobal.GetHostTreasure() != null && UEDataUtil.GetSpecialIDConfig() != null)
        {
            long remaining = 0;
            if(UEGlobal.GetHostTreasure().CheckCash(UEDataUtil.GetSpecialIDConfig().quick_goto_cash, ref remaining, true, true))
            {
                UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO,
                    string.Format(UEGlobal.GetString("QUICK_GOTO_COST_CASH"), UEDataUtil.GetSpecialIDConfig().quick_goto_cash),
                    string.Empty,
                    CallbackBuy);
            }
        }
    }

    private void CallbackBuy(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            var quickGoto = UEGlobal.GetQuickGoto();
            if (quickGoto == null)
                return;

            quickGoto.QuickGoto(false);
        }
    }

    private void Refresh()
    {
        var quickGoto = UEGlobal.GetQuickGoto();
        if (quickGoto == null)
            return; 

        // Refresh runs only while the button is shown; a hidden button keeps its old display.
        if(QuickGotoBtn != null && QuickGotoBtn.IsShow())
        {
            // The item icon is shown when cash is not allowed or enough items are held; otherwise
            // the cash icon is shown.
            ShowItem(!UEDistrictConf.IsQuickGoToUseCash() || quickGoto.GetQuickGotoItemNum() >= UEQuickGoto.EVERY_GOTO_ITEM_NUM);
            if (QuickGotoItemNum != null)
            {
                QuickGotoItemNum.text = quickGoto.GetQuickGotoItemNum() + "/" + UEQuickGoto.EVERY_GOTO_ITEM_NUM;
            }
        }
    }

    private void ShowItem(bool isShowItem)
    {
        if(ItemObj != null)
        {
            ItemObj.SetActive(isShowItem);
        }

        if(CashObj != null)
        {
            CashObj.SetActive(!isShowItem);
        }
    }

    public override void OnShow()
    {
        base.OnShow();

        Refresh();
    }

    protected override void Tick()
    {
        base.Tick();

        if (mSlowTickCounter != null)
        {
		    // Resetting the counter when full gives roughly one check every 200 ms, regardless of
		    // frame rate.
		    mSlowTickCounter.IncCounter((uint)(Time.deltaTime*1000));
            if (mSlowTickCounter.IsFull())
            {
                mSlowTickCounter.Reset(false);

    			// CheckShowBtn runs first, so Refresh sees the button's updated visibility within
    			// the same tick.
    			CheckShowBtn();
                Refresh();
		    }
		}
    }
    private void CheckShowBtn()
    {
        var quickGoto = UEGlobal.GetQuickGoto();
        if (quickGoto == null)
            return;

        if (QuickGotoBtn != null)
        {
            if (quickGoto.CheckCanQuickGoto())
            {
                // The effect is added only on the transition from hidden to shown, not on every
                // tick while visible.
                if(!QuickGotoBtn.IsShow())
                {
                    UEGlobal.GetUIMan().AddEffect(EffectName, EffectNode);
                }
                QuickGotoBtn.Show(true);
            }
            else
            {
                QuickGotoBtn.Show(false);
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }   
}
