/*
 * Hosts the charge window as a row of five tabs, each of which opens a separate child dialog.
 * OnPostInit refuses to open on the central server or inside the chaos maze map. Otherwise it
 * builds the tab labels, hides tabs whose feature switch is off and requests spread info.
 * Selecting a tab calls OnSelectTab, which closes the other children and opens the chosen one.
 * ClickTab and OperateCall are outside entry points for selecting a tab, and Close tears down
 * every child.
 */
using UnityEngine;

public class DlgChargeMain : DlgPanel
{
	public DlgTabView _gridViewTab;
    public GameObject TreasureNode;

    private DlgPanel[] mChildDlgs;

	/// <summary>
	/// The order matches the tab cells and the CHARGE_TAB1 to CHARGE_TAB5 string keys. COUNT sizes
	/// both the name array and the child array.
	/// </summary>
	public enum ChargeTab
	{
        WELFARE = 0,
        WELFARE_RECHARE,
        VIP,
        CHARGE,
        GENERALIZE,
		COUNT
	};

	public override void OnPostInit()
	{
		base.OnPostInit();
		
		// Opening is refused with an error notice, and the window closes at once, before any tab
		// is built.
		if (UEGlobal.IsServerCentral())
        {
			UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_FORBID"), DlgTipMan.MessageType.ERROR, false);
            Close();
			return;
		}

        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR, false);
            Close();
            return;
        }
 

		string[] cellNames = new string[(int)ChargeTab.COUNT];
        for (int index = 0; index < cellNames.Length; index++)
		{
			// Keys are one-based: tab 0 reads CHARGE_TAB1 and tab 4 reads CHARGE_TAB5.
			cellNames[index] = UEGlobal.GetString("CHARGE_TAB" + (index + 1));
		}
        // The child array exists before the tab view is initialised. OnSelectTab returns early
        // whenever it is null.
        mChildDlgs = new DlgPanel[(int)ChargeTab.COUNT];
		_gridViewTab.Init(cellNames, OnSelectTab);
		_gridViewTab.UpdateView();

        // Tabs are hidden by feature switch. WELFARE and WELFARE_RECHARE are never hidden here.
        ShowTab(ChargeTab.VIP, UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_OPEN_VIP));
        ShowTab(ChargeTab.CHARGE, UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_OPEN_CHARGE));
        ShowTab(ChargeTab.GENERALIZE, UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_OPEN_SPREAD));
		UeHostSpread spread = UEGlobal.GetSpreadInfo();
		if (spread != null)
        {
			spread.RequestInfo();
		}

    }

    private void ShowTab(ChargeTab tab, bool isShow)
    {
        if (_gridViewTab != null)
        {
            DlgGridCell cell = _gridViewTab.GetCell((int)tab);
            if (cell != null)
            {
                cell.Show(isShow);
            }
        }
    }

	private void OnSelectTab(DlgGridCell item, int index)
    {
        if(mChildDlgs == null) 
        {
            return;
        }
		// At most one child dialog stays open: every other slot is closed before the selected one
		// is opened.
		for (int index2 = 0; index2 < (int)ChargeTab.COUNT; index2++)
		{
            if (index2 != index && mChildDlgs[index2] != null)
            {
                mChildDlgs[index2].Close();
            }
		}

		// Both welfare tabs open DlgWelfare and differ only in the show type passed to InitData.
		if (index == (int)ChargeTab.WELFARE)    //福利
        {
            DlgWelfare welfare = UEGlobal.GetUIMan().OpenDialog<DlgWelfare>(false);
            mChildDlgs[index] = welfare;
            if (welfare != null)
            {
                welfare.InitData(UEWelfare.WelfareShowType.WELFARE_NORMAL);
            }
        }
        else if (index == (int)ChargeTab.WELFARE_RECHARE)    //充值福利
        {
            DlgWelfare welfare = UEGlobal.GetUIMan().OpenDialog<DlgWelfare>(false);
            mChildDlgs[index] = welfare;
            if (welfare != null)
            {
                welfare.InitData(UEWelfare.WelfareShowType.WELFARE_RECHARGE);
            }
        }
        else if (index == (int)ChargeTab.VIP)    //VIP
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgChargeVIP>(false);
        }
        else if (index == (int)ChargeTab.CHARGE)    //充值
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgCharge>(false);
		}
        else if (index == (int)ChargeTab.GENERALIZE)    // 代言
        {
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgGeneralizeMain>(false);
		}

        if (TreasureNode != null)
        {
			// The treasure node is hidden only while the generalize tab is selected.
			TreasureNode.SetActive((int)ChargeTab.GENERALIZE != index);
		}
    }

    public void ClickTab(ChargeTab tabIndex, UEWelfareBase welfare = null)
    {
        // A tab whose feature switch is off is not selected from here, even when requested.
        if (tabIndex == ChargeTab.VIP && !UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_OPEN_VIP))
        {
            return;
        }
        if (tabIndex == ChargeTab.CHARGE && !UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_OPEN_CHARGE))
        {
            return;
        }
        if (tabIndex == ChargeTab.GENERALIZE && !UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_OPEN_SPREAD))
        {
            return;
        }
        // For the two welfare tabs, the passed welfare's show type picks the tab. Example:
        // ClickTab(WELFARE, w), where w shows WELFARE_RECHARGE, selects tab 1. Without a welfare
        // the requested tab is kept.
        if (tabIndex == 0 || tabIndex == ChargeTab.WELFARE_RECHARE)
        {
            if (welfare != null)
            {
                UEWelfare.WelfareShowType showType = welfare.GetWelfareShowType();
                if (showType == UEWelfare.WelfareShowType.WELFARE_NORMAL)
                {
                    tabIndex = ChargeTab.WELFARE;
                }
                else if (showType == UEWelfare.WelfareShowType.WELFARE_RECHARGE)
                {
                    tabIndex = ChargeTab.WELFARE_RECHARE;
                }
            }
        }
		if (_gridViewTab != null)
        {
            _gridViewTab.SelectCell((int)tabIndex);
		}
	}

    public DlgGridCell GetCell(ChargeTab tabIndex)
    {
        if (_gridViewTab != null)
        {
            return _gridViewTab.GetCell((int)tabIndex);
        }
        return null;
    }

    public override void Close()
    {
        // Closes this window first, then every child dialog still referenced in the array.
        base.Close();
        if (mChildDlgs == null)
        {
            return;
        }
        for (int index = 0; index < (int)ChargeTab.COUNT; index++)
        {
            if (mChildDlgs[index] != null)
            {
                mChildDlgs[index].Close();
            }
        }
    }

    public override void OperateCall(string str)
	{
		base.OperateCall(str);

		int operateTab = 0;
		// The string is read as a tab index, and non-numeric or out-of-range values are ignored.
		// Unlike ClickTab, no feature switch is checked here.
		if (int.TryParse(str, out operateTab))
        {
            if (_gridViewTab != null && operateTab >= 0 && operateTab < _gridViewTab.GetCellCount())
            {
                _gridViewTab.SelectCell(operateTab);
            }
		}
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        mChildDlgs = null;
    }
}
