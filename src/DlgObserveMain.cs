/*
 * The tabbed container for observing another player. OnPostInit shows the fatigue value, records
 * the observed id, builds one tab named from "EQUIP_TAB1", and selects tab 0. Selecting a tab
 * closes the other children and opens DlgObserve for the equipment tab, storing it in _childDlgs.
 * OnClose releases the observe data and closes every open child.
 */
using System;
using UnityEngine;


class DlgObserveMain : DlgPanel
{
    public enum ChildPanelEnum
    {
        equip = 0
    }

    /// <summary>
    /// Sizes both the tab name array and _childDlgs. Each tab index must also be a valid
    /// ChildPanelEnum value.
    /// </summary>
    public const int TAB_COUNT = 1;

    public DlgTabView _gridViewTab;
    public UILabel _fatigue;

    private int _curTabIndex { get; set; }
    DlgPanel[] _childDlgs;

    public long mElsePlayerID = 0;

    public override void OnPostInit()
    {
        base.OnPostInit();
        setFatigue();
        mElsePlayerID = UEObserveMan.Get().ObservePlayerId;

        String[] tabNames = new String[TAB_COUNT];
        for (int i = 0; i < tabNames.Length; i++)
        {
            tabNames[i] = UEGlobal.GetString("EQUIP_TAB" + (i + 1));
        }

        this._childDlgs = new DlgPanel[TAB_COUNT];

        this._gridViewTab.Init(tabNames, OnSelectTab);
        this._gridViewTab.UpdateView(0);
    }

    public override void OnShow()
    {
        base.OnShow();
    }

    public override void OperateCall(string str)
    {
        base.OperateCall(str);
        // The string must be an integer; int.Parse throws on anything else. Values outside 0 to
        // TAB_COUNT-1 are ignored.
        int nChildPanelType = int.Parse(str);

        if (nChildPanelType < 0 || nChildPanelType >= TAB_COUNT)
        {
            return;
        }

        if (this._gridViewTab != null)
        {
            this._gridViewTab.SelectCell(nChildPanelType);
        }
    }

    protected override void Tick()
    {
        base.Tick();
    }

    public void OnSelectTab(DlgGridCell item, int index)
    {
        // Guards against selection before OnPostInit has created the child array.
        if (this._childDlgs == null)
            return;

        this.ShowChild((ChildPanelEnum)index);
    }

    void ShowChild(ChildPanelEnum childType)
    {
        int type = (int)childType;

        for (int i = 0; i < TAB_COUNT; i++)
        {
            if (i != type && this._childDlgs[i] != null)
            {
                this._childDlgs[i].Close();
            }
        }

        if (type == (int)ChildPanelEnum.equip)
        {
            this._childDlgs[type] = UEGlobal.GetUIMan().OpenDialog<DlgObserve>();
        }
    }

    public DlgPanel OpenChild(ChildPanelEnum childType)
    {
        this._gridViewTab.UpdateView((int)childType);

        // Returns whatever is stored for that tab, which stays null until ShowChild has opened it.
        return this._childDlgs[(int)childType];
    }

    public override void OnClose()
    {
        UEObserveMan.Get().Release();

        for (int i = 0; i < TAB_COUNT; i++)
        {
            if (this._childDlgs[i] != null)
            {
                this._childDlgs[i].Close();
            }
        }

        base.OnClose();
    }

    public void setFatigue()
    {
        // Fatigue is cast to int, so any fractional part is dropped before display.
        this._fatigue.text = ((int)UEObserveMan.Get().fatigue).ToString();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        _childDlgs = null;
    }
}
