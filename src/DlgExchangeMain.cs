/*
 * A tab panel hosting two exchange dialogs. OnPostInit builds the tab labels and selects tab 0;
 * OnSelectTab closes the other child and opens DlgExchange or DlgExchangeRandom. Child references
 * are kept in mChildDlgs so Close can close them too. ClickTab and OperateCall select tabs by
 * index.
 */
using UnityEngine;


public class DlgExchangeMain : DlgPanel
{
    /// <summary>
    /// Values equal the tab cell indices, so casting to int addresses the grid directly.
    /// </summary>
    public enum ExchangeTab
    {
        EXCHANGE_NORMAL,
        EXCHANGE_RANDOM,
    }
    /// <summary>
    /// Must equal the number of ExchangeTab values; it sizes both the label array and mChildDlgs.
    /// </summary>
    public const int TAB_COUNT = 2;

    // Tab
    public DlgTabView _gridViewTab;

    //交易内容窗口
    private DlgPanel[] mChildDlgs;

    /// <summary>
    /// 初始化
    /// </summary>
    public override void OnPostInit()
    {
        base.OnPostInit();

        string[] szGridViewTab = new string[TAB_COUNT];
        for (int i = 0; i < szGridViewTab.Length; ++i)
        {
            // Tab i reads key "EXCHANGE_TAB" plus i + 1, e.g. i = 0 reads "EXCHANGE_TAB1".
            szGridViewTab[i] = UEGlobal.GetString("EXCHANGE_TAB" + (i + 1));
        }

        // Created before the tab view is set up, since OnSelectTab returns early while the array
        // is null.
        mChildDlgs = new DlgPanel[TAB_COUNT];
        _gridViewTab.Init(szGridViewTab, OnSelectTab);
        _gridViewTab.UpdateView(0);
    }

    /// <summary>
    /// 显示Tab
    /// </summary>
    void ShowTab(ExchangeTab tab, bool isShow)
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
    


    /// <summary>
    /// 响应Tab选择
    /// </summary>
    private void OnSelectTab(DlgGridCell item, int index)
    {
        if (mChildDlgs == null)
            return;

        for (int i = 0; i < TAB_COUNT; ++i)
        {
            if (i != index && mChildDlgs[i] != null)
                mChildDlgs[i].Close();
        }

        // Only indices 0 and 1 open a dialog; the returned child is stored so it can be closed
        // later.
        if (index == 0)
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgExchange>();
        else if (index == 1)
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgExchangeRandom>();

    }

    /// <summary>
    /// 点击Tab
    /// </summary>
    public void ClickTab(ExchangeTab tabIndex)
    {
        if (_gridViewTab != null)
        {
            _gridViewTab.SelectCell((int)tabIndex);
        }
    }

    /// <summary>
    /// 获取对应的子Tab项
    /// </summary>
    public DlgGridCell GetCell(ExchangeTab tabIndex)
    {
        if (_gridViewTab != null)
        {
            return _gridViewTab.GetCell((int)tabIndex);
        }
        return null;
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public override void Close()
    {
        // Children are closed after the panel itself closes.
        base.Close();

        if (mChildDlgs == null)
            return;

        for (int i = 0; i < TAB_COUNT; ++i)
        {
            if (mChildDlgs[i] != null)
                mChildDlgs[i].Close();
        }
    }

    public override void OperateCall(string str)
    {
        base.OperateCall(str);
        // str must be a decimal tab index; int.Parse throws on other text, and out-of-range
        // indices are ignored.
        int index = int.Parse(str);
        if (index < 0 || index >= DlgExchangeMain.TAB_COUNT)
            return;

        if (_gridViewTab != null)
        {
            _gridViewTab.SelectCell(index);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        mChildDlgs = null;
    }
}
