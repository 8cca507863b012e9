/*
 * Main shopping cart panel. A tab view has one tab per ChildPanelEnum value below COUNT; choosing
 * a tab closes the other children and opens the matching child dialog, which is kept in
 * _childDlgs. A counter advanced in Tick refreshes the cash and home voucher labels about once per
 * FRESH_PERIOD. OperateCall, ShowChild and OpenChild all switch tabs by selecting a cell in the
 * tab view.
 */
using GNET;
using System.Text;
using UnityEngine;

public class DlgShoppingCartMain : DlgPanel
{
    public enum ChildPanelEnum
    {
        SHOPPINGCART,   //购物车
        /// <summary>
        /// Number of tabs; sizes both the tab name array and _childDlgs.
        /// </summary>
        COUNT,          //数值
    };

    public DlgTabView _gridViewTab;

    public UILabel LabelMoney;//元宝
    public DlgButton ButtonMoneyAdd;//添加元宝 兑换元宝
    public DlgButton HelpBtn;
    public DlgButton BackBtn;
    /// <summary>
    /// Link id handed to the link operation manager when the voucher button is clicked.
    /// </summary>
    public int linkId = 187;

    public UILabel homeCash_Label;//家园代金券
    public DlgButton homeCash_Button;//点击购买家园代金券的按钮

    private int _curTabIndex { get; set; }

    DlgPanel[] _childDlgs = null;

    UECounter mCounter;
    /// <summary>
    /// Counter period in milliseconds; Tick feeds it elapsed frame time converted to milliseconds.
    /// </summary>
    private const int FRESH_PERIOD = 1000;

    public override void OnPostInit()
    {
        base.OnPostInit();
        mCounter = new UECounter();
        mCounter.period = FRESH_PERIOD;
        mCounter.Reset(false);
        if (ButtonMoneyAdd != null)
        {
            ButtonMoneyAdd.SetOnClickCallback(MoneyAddOnClick);
        }

        if (homeCash_Button != null)
        {
            homeCash_Button.SetOnClickCallback(OnHomeCashButtionClick);
        }

        // Tab names are read by index, so the first tab uses SHOPPINGCART_MAIN_TAB_0.
        string[] names = new string[(int)ChildPanelEnum.COUNT];
        for (int i = 0; i < names.Length; ++i)
        {
            names[i] = UEGlobal.GetString("SHOPPINGCART_MAIN_TAB_" + i);
        }

        // Allocated before the tab view is initialized, since OnSelectTab writes opened children
        // into this array.
        _childDlgs = new DlgPanel[(int)ChildPanelEnum.COUNT];

        if (_gridViewTab != null)
        {
            _gridViewTab.Init(names, OnSelectTab);
            _gridViewTab.UpdateView(0);
        }

        if (HelpBtn != null)
        {
            HelpBtn.SetOnClickCallback(HelpBtnHandler);
        }
        if (BackBtn != null)
        {
            BackBtn.SetOnClickCallback(BackBtnOnClick);
        }
        UpdateHomeCashInfo();
    }

    public override void OperateCall(string str)
    {
        base.OperateCall(str);
        // Non-numeric text makes int.Parse throw; an index outside the tab range is ignored.
        int index = int.Parse(str);
        if (index < 0 || index >= (int)ChildPanelEnum.COUNT)
        {
            return;
        }

        if (_gridViewTab != null)
        {
            _gridViewTab.SelectCell(index);
        }
    }

    void BackBtnOnClick()
    {
        Close();
    }

    void MoneyAddOnClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgMidas>();
    }

    private void OnHomeCashButtionClick()
    {
        if (UEGlobal.GetLinkOperateMan() != null)
        {
            UEGlobal.GetLinkOperateMan().LinkOperate(linkId, string.Empty);
        }
    }

    private void UpdateHomeCashInfo()
    {
        if (LabelMoney != null && UEGlobal.GetHostTreasure() != null)
        {
            LabelMoney.text = UEGlobal.GetHostTreasure().Cash.ToString();
        }

        if (homeCash_Label != null && UEGlobal.GetHostPackSet() != null)
        {
            //查找玩家所有家园代金券数量
            int itemnum = UEGlobal.GetHostPackSet().GetItemNum(2523u, true);
            homeCash_Label.text = itemnum.ToString();
        }
    }

    protected override void Tick()
    {
        base.Tick();

        // deltaTime is in seconds and is truncated to whole milliseconds (0.0166 s adds 16). Once
        // about 1000 ms have accumulated, the labels update and the counter restarts.
        if (mCounter != null && mCounter.IncCounter((uint)(Time.deltaTime * 1000)))
        {
            UpdateHomeCashInfo();
            mCounter.Reset();
        }
    }

    /// <summary>
    /// Closes every child except the selected one. Only SHOPPINGCART opens a dialog; any other
    /// index just closes the rest.
    /// </summary>
    void OnSelectTab(DlgGridCell item, int index)
    {
        if (_childDlgs == null)
            return;

        for (int j = 0; j < (int)ChildPanelEnum.COUNT; ++j)
        {
            if (j != index && _childDlgs[j] != null)
            {
                _childDlgs[j].Close();
            }
        }

        ChildPanelEnum eIndex = (ChildPanelEnum)(index);
        switch (eIndex)
        {
            case ChildPanelEnum.SHOPPINGCART:
                //家园购物车
                _childDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgHomeShoppingCart>();
                break;
            default:
                break;
        }
    }

    public void ShowChild(ChildPanelEnum childType)
    {
        if (_gridViewTab != null)
        {
            _gridViewTab.SelectCell((int)childType);
        }
    }

    public DlgPanel OpenChild(ChildPanelEnum childType)
    {
        // Unlike ShowChild, it does not check _gridViewTab. It returns whatever _childDlgs holds
        // for that slot after the selection.
        _gridViewTab.SelectCell((int)childType);
        return _childDlgs[(int)childType];
    }

    /// <summary>
    /// Closes the panel itself, then each child that was opened.
    /// </summary>
    public override void Close()
    {
        base.Close();
        for (int j = 0; j < (int)ChildPanelEnum.COUNT; ++j)
        {
            if (_childDlgs[j] != null)
            {
                _childDlgs[j].Close();
            }
        }
    }

    public DlgGridCell GetTabCell(ChildPanelEnum type)
    {
        if (_gridViewTab != null)
        {
            return _gridViewTab.GetCell((int)type);
        }

        return null;
    }

    void HelpBtnHandler()
    {
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        _childDlgs = null;
    }
}
