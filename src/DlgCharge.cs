/*
 * Recharge shop panel. OnInit reports the opening, fills the product grid, starts a one-second
 * counter and turns off multi-touch on the 2D UI camera; OnClose turns multi-touch back on and
 * releases every cell. Tick refreshes all cells once per second. Selecting a cell buys its item,
 * unless it is a lifetime card the player already owns.
 */
using ProtoTable;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


public class DlgCharge : DlgPanel
{

    public DlgSimpleGridView _gridView;
    public DlgButton _helpBtn;
		
	public DlgButton JapanlinkBtn;//for Japan only
		
    /// <summary>
    /// Its one-second period is set in OnInit, and Tick drives it with real frame time.
    /// </summary>
    UECounter _counter = new UECounter();

    public override void OnInit()
    {
        base.OnInit();

        //初始化充值页面
        UEC2SCmd.ReportClientInfo(ClinetRepoprtType.Charge);

        if (this._gridView != null)
        {
            this._gridView.Init(OnCreateCell, OnSelectCell);
            this._gridView.UpdateView();
        }
        if (this._helpBtn != null)
        {
            this._helpBtn.SetOnClickCallback(OnClickHelpBtn);
        }
        _counter.period = 1000; // 1000ms
        _counter.Reset();
        // Multi-touch stays off for as long as the panel is open and is turned back on in OnClose.
        if (DlgRoot.Instance.Camera2D != null)
        {
            UICamera camera = DlgRoot.Instance.Camera2D.GetComponent<UICamera>();
            if (camera != null)
            {
                camera.allowMultiTouch = false;
            }
        }
		    if (this.JapanlinkBtn != null)
        {
			       this.JapanlinkBtn.Show(false);
		    }
    }
    
    void OnClickHelpBtn()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgChargeHelp>();
    }

    public void OnCreateCell(DlgGridCell item, int index)
    {
        DlgChargeCell cItem = item as DlgChargeCell;
        if (cItem != null)
        {
            cItem.ChargeInit();
        }
    }

    public void OnSelectCell(DlgGridCell item, int index)
    {
        if (item == null)
        {
            return;
        }

        var cItem = item as DlgChargeCell;
        if (cItem == null)
        {
            return;
        }
        if(cItem._itemData == null)
        {
            return;
        }

        // A lifetime card the player already owns is refused with a notice instead of bought;
        // every other product goes straight to BuyItem.
        UEWelfareActivity activity = cItem.GetActivity();

        if (activity != null
            && activity.GetCardType() == UEWelfare.WelfareCardType.LifeTimeCard
            && UEGlobal.GetWelfareMan() != null
            && UEGlobal.GetWelfareMan().HasWelfareCard(UEWelfare.WelfareCardType.LifeTimeCard))
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("LIFTTIMECARD_BUY_ERR"), DlgTipMan.MessageType.ERROR, false);
        }
        else
        {
            // In the Japan district this check only adds a report before the purchase.
            if(UEDistrictConf.IsJapanBreakPoint())
            {
               UEJapanUtil.ReportOpenChargeDlg();
            }
            UEGlobal.BuyItem(cItem._itemData.itemID);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("Shop", "open shop");
        // Sends an analytics event each time the panel is shown.
        SDKMan.GetInstance().AnalyticsTask("Shop", dic);
    }

    public override void OnClose()
    {
        base.OnClose();

        if (DlgRoot.Instance.Camera2D != null)
        {
            UICamera camera = DlgRoot.Instance.Camera2D.GetComponent<UICamera>();
            if (camera != null)
            {
                camera.allowMultiTouch = true;
            }
        }

        if (this._gridView != null)
        {
            // Each cell is released when the panel closes.
            var cnt = this._gridView.GetCellCount();
            for (int i = 0; i < cnt; ++i)
            {
                DlgChargeCell item = this._gridView.GetCell(i) as DlgChargeCell;
                if (item != null)
                {
                    item.Release();
                }
            }
        }
    }

    protected override void Tick()
    {
        base.Tick();
        if (this._gridView == null)
        {
            return;
        }
        // The frame delta is converted to whole milliseconds. At 60 fps each frame adds 16, so the
        // cells refresh about every 63 frames.
        if (_counter.IncCounter((uint)(Time.deltaTime * 1000.0f)))
        {
            _counter.Reset();
            var cnt = this._gridView.GetCellCount();
            for (int i = 0; i < cnt; ++i)
            {
                DlgChargeCell item = this._gridView.GetCell(i) as DlgChargeCell;
                if (item != null)
                {
                    item.Refresh();
                }
            }
        }
    }
    
    private void OnJapanLinkBtnClick()
	  {
    }
};
