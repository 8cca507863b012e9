/*
 * Container panel with a tab bar that keeps at most one child dialog open, one per ChildPanelEnum
 * value. Selecting a tab closes any other open child and, if the chosen slot is empty, opens that
 * child through the UI manager. Closing this panel closes every open child first. OperateCall lets
 * an outside caller pick a tab by passing its index as text.
 */
using System;

public class DlgEquipStrengthen : DlgPanel
{
    // main tab view 
    public DlgSimpleTabView TabView;

    /// <summary>
    /// Indexed by ChildPanelEnum; a null slot means that child is not open.
    /// </summary>
    private DlgPanel[] mChildDlgs;

    /// <summary>
    /// The values serve as both tab indexes and array slots, and count sizes mChildDlgs, so a new
    /// tab must go before count.
    /// </summary>
    public enum ChildPanelEnum
    {
        reinfore = 0,

        upgrade = 1,

        recast = 2,

        Advance = 3,

        count,
    }

    public override void OnPostInit()
    {
        base.OnPostInit();
        mChildDlgs = new DlgPanel[(int)ChildPanelEnum.count];
        if (TabView != null)
        {
            TabView.Init(new DlgGridViewBase.DelegateCellEvent(TabCellCreate), new DlgGridViewBase.DelegateCellEvent(TabCellSelect));
            TabView.UpdateView(0);
        }
    }

    /// <summary>
    /// Tab labels come from the string table by index; an index outside the enum leaves the label
    /// unchanged.
    /// </summary>
    private void TabCellCreate(DlgGridCell cell, int index)
    {
        UILabel tabText = cell.GetCellComponent<UILabel>(0);
        if (tabText != null)
        {
            switch ((ChildPanelEnum)index)
            {
                case ChildPanelEnum.reinfore:
                    tabText.text = UEGlobal.GetString("REINFORCE_TAB1");
                    break;
                case ChildPanelEnum.upgrade:
                    tabText.text = UEGlobal.GetString("REINFORCE_TAB2");
                    break;
                case ChildPanelEnum.recast:
                    tabText.text = UEGlobal.GetString("REINFORCE_TAB3");
                    break;
                case ChildPanelEnum.Advance:
                    tabText.text = UEGlobal.GetString("REINFORCE_TAB4");
                    break;
            }
        }
    }

    private void TabCellSelect(DlgGridCell cell, int index)
    {
        ShowChild((ChildPanelEnum)index);
    }

    /// <summary>
    /// Returns early if called before OnPostInit has allocated the array. Example: switching from
    /// tab 0 to tab 2 closes and clears slot 0, leaves slots 1 and 3 null, and opens DlgEquipRecast
    /// into slot 2. Reselecting tab 2 then opens nothing, because the slot is already filled.
    /// </summary>
    private void ShowChild(ChildPanelEnum type)
    {
        if (mChildDlgs == null)
        {
            return;
        }
        for (int i = 0; i < mChildDlgs.Length; i++)
        {
            // Other children are closed and their slots cleared, so they are opened again on
            // return.
            if (i != (int)type && mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
                mChildDlgs[i] = null;
            }
            // A child is opened when its tab is selected and its slot is empty.
            if (i == (int)type && mChildDlgs[i] == null)
            {
                switch (type)
                {
                    case ChildPanelEnum.reinfore:
                        mChildDlgs[i] = UEGlobal.GetUIMan().OpenDialog<DlgEquipReinforce>(false);
                        break;
                    case ChildPanelEnum.upgrade:
                        mChildDlgs[i] = UEGlobal.GetUIMan().OpenDialog<DlgEquipUpgrade>(false);
                        break;
                    case ChildPanelEnum.recast:
                        mChildDlgs[i] = UEGlobal.GetUIMan().OpenDialog<DlgEquipRecast>(false);
                        break;
                    case ChildPanelEnum.Advance:
                        mChildDlgs[i] = UEGlobal.GetUIMan().OpenDialog<DlgEquipAdvance>(false);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Children are closed before the base close, but their slots are not cleared.
    /// </summary>
    public override void Close()
    {
        if (mChildDlgs != null)
        {
            for (int i = 0; i < mChildDlgs.Length; i++)
            {
                if (mChildDlgs[i] != null)
                {
                    mChildDlgs[i].Close();
                }
            }
        }
        base.Close();
    }

    /// <summary>
    /// Non-numeric text is ignored; for example, "2" selects the recast tab through the tab view.
    /// </summary>
    public override void OperateCall(string str)
    {
        base.OperateCall(str);
        int selectTab = 0;
        if (Int32.TryParse(str, out selectTab) && TabView != null)
        {
            TabView.SelectCell(selectTab, true);
        }
    }
}
