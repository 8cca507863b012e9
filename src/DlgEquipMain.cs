/*
 * Hosts the equipment screen's tab bar and opens one child dialog per tab. OnPostInit fills the
 * five tab labels, creates the _childDlgs array and binds OnSelectTab. It also opens a recast
 * confirmation for any equipment whose recast is unfinished. Selecting a tab closes every other
 * stored child and opens the matching dialog into its own slot, so at most one child is kept open
 * per switch. Tick keeps the money label current and swaps the money and help buttons by tab, and
 * Close closes the stored children along with the panel.
 */
using System.Collections.Generic;

public class DlgEquipMain : DlgPanel
{
    /// <summary>
    /// Values double as tab positions and as indices into _childDlgs; count sizes the array and
    /// bounds every loop, so a new tab needs a value before count.
    /// </summary>
    public enum ChildPanelEnum
    {
        equip,
        reinfore,
        forge,
        gem,
        equipSoul,
        count,
    }

    public DlgTabView _gridViewTab;
    public UILabel LabelMoney;
    public DlgButton ButtonMoneyAdd;
    public DlgButton HelpBtn;

    /// <summary>
    /// Slot i holds the dialog last opened for tab i, or null; it is created in OnPostInit and set
    /// to null in OnDestroy.
    /// </summary>
    DlgPanel[] _childDlgs;

    private int _curTabIndex { get; set; }

    public override void OnPostInit()
    {
        base.OnPostInit();
        if (ButtonMoneyAdd != null)
        {
            ButtonMoneyAdd.SetOnClickCallback(MoneyAddOnClick);
        }
        // The array length matches the five enum values before count, and labels are looked up as
        // EQUIP_TAB1 to EQUIP_TAB5.
        string[] tabName = new string[5];

		for (int i = 0; i < tabName.Length; i++)
		{
            tabName[i] = UEGlobal.GetString("EQUIP_TAB" + (i+1));
		}

        // This must exist before the tab view is initialised and updated, because OnSelectTab
        // returns early while the array is null.
        _childDlgs = new DlgPanel[(int)ChildPanelEnum.count];
        _gridViewTab.Init(tabName, OnSelectTab);
        _gridViewTab.UpdateView(0);
        if (HelpBtn != null)
        {
            HelpBtn.SetOnClickCallback(HelpBtnHandler);
        }
        // Both the bag and the worn equipment are scanned, and each scan can open its own
        // confirmation dialog.
        CheckEquipReCast(IVTR_TYPE.IVTR_EQUIP_PACK);
        CheckEquipReCast(IVTR_TYPE.IVTR_EQUIPMENT);
    }

    /// <summary>
    /// Scans the inventory's slot list and stops at the first equipment whose recast is unfinished,
    /// handing the dialog this inventory type and the item's list position as the slot.
    /// </summary>
    void CheckEquipReCast(IVTR_TYPE ivtrType)
    {
        UEInventory inv = UEGlobal.GetHostPack(ivtrType);
        if (inv != null)
        {
            List<UEIvtrItem> items = inv.GetAllSlotItems();
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i] != null && items[i].ClassID == IVTR_ITEMCLASS.ICID_EQUIP)
                {
                    UEIvtrEquip equip = items[i] as UEIvtrEquip;
                    if (equip.IsReCastComplete() == false)
                    {
                        var dlg = UEGlobal.GetUIMan().OpenDialog<DlgEquipRecastConfirm>(false);
                        if (dlg != null)
                            dlg.SetRecastItem(ivtrType, i);
                        break;
                    }
                }
            }
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        DisplayMoney();
    }

    /// <summary>
    /// The string is parsed as a tab index; a non-numeric string makes int.Parse throw, and values
    /// outside 0 to count-1 are ignored.
    /// </summary>
    public override void OperateCall(string str)
    {
        base.OperateCall(str);
        int index = int.Parse(str);
        if (index < 0 || index >= (int)ChildPanelEnum.count)
        {
            return;
        }

        if (_gridViewTab != null) _gridViewTab.SelectCell(index,true);
    }

    protected override void Tick()
    {
        base.Tick();
        DisplayMoney();

        if (this._gridViewTab != null)
        {
            // The money-add button shows on every tab except equip at position 0, and the help
            // button shows only on that tab.
            if (ButtonMoneyAdd != null) ButtonMoneyAdd.Show(this._gridViewTab.CurSelectlIndex != 0);
            if (HelpBtn != null) HelpBtn.Show(this._gridViewTab.CurSelectlIndex == 0);
        }
    }

    public void DisplayMoney()
    {
        if (LabelMoney != null && UEGlobal.GetHostTreasure() != null)
        {
            LabelMoney.text = UEGlobal.GetHostTreasure().GetMoneyStr();
        }
    }

    void MoneyAddOnClick()
    {
        var dlg = UEGlobal.GetUIMan().OpenDialog<DlgMidas>(false);
    }

    /// <summary>
    /// For example, choosing gem (index 3) closes the stored dialogs at 0, 1, 2 and 4, then opens
    /// DlgGemMain into slot 3.
    /// </summary>
    void OnSelectTab(DlgGridCell item, int index)
    {
        if (_childDlgs == null)
            return;
        for(int i=0;i<(int)ChildPanelEnum.count;++i)
        {
            if (i != index && _childDlgs[i] != null)
            {
                _childDlgs[i].Close();
            }
        }
        if (index == (int)ChildPanelEnum.equip)
        {
            _childDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgEquip>(false);
        }
        else if (index == (int)ChildPanelEnum.reinfore)
        {
            _childDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgEquipStrengthen>(false);
        }
        else if (index == (int)ChildPanelEnum.gem)
        {
            _childDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgGemMain>(false);
        }
        else if (index == (int)ChildPanelEnum.forge)
        {
            _childDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgEquipForge>(false);
        }
        else if (index == (int)ChildPanelEnum.equipSoul)
        {
            _childDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgEquipSoul>(false);
        }

    }

    public void ShowChild(ChildPanelEnum childType)
    {
        if (_gridViewTab != null)
        {
            _gridViewTab.SelectCell((int)childType, true);
        }
    }

    /// <summary>
    /// Returns whatever is stored for that tab after selecting it, which is null if no dialog has
    /// been opened into that slot.
    /// </summary>
    public DlgPanel OpenChild(ChildPanelEnum childType)
    {
        _gridViewTab.SelectCell((int)childType, true);
        return _childDlgs[(int)childType];
    }

    /// <summary>
    /// Closes the panel first, then each child still stored, so switching away from the screen
    /// leaves no child dialog open.
    /// </summary>
    public override void Close()
    {
        base.Close();
        for (int i = 0; i < (int)ChildPanelEnum.count; ++i )
        {
            if (_childDlgs[i] != null)
            {
                _childDlgs[i].Close();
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
        UEGlobal.GetUIMan().OpenDialog<DlgEquipHelp>(false);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        _childDlgs = null;
    }
}
