/*
 * Hosts a four-tab container in which each tab opens a separate child dialog, and shows the host's
 * money with a button that opens the top-up dialog. OnPostInit builds the tab labels from
 * localized keys, starts on the first tab and wires the gold button. OnSelectTab closes the other
 * children and opens the one for the chosen tab. Back, close and tab switches first ask an open
 * wing refinement dialog whether unsaved results need handling, and stop if so; the Force methods
 * skip that check.
 */
using UnityEngine;

public class DlgMinionMain : DlgPanel
{
    /// <summary>
    /// Sizes childs and the label array and bounds the index that OperateCall accepts.
    /// </summary>
    public const int TAB_COUNT = 4;

    /// <summary>
    /// Panel opened for each tab index, kept so that a tab switch can close the others.
    /// </summary>
    DlgPanel[] childs;

    public DlgTabView _gridViewTab;

    public UILabel GoldLabel;
    public DlgButton GoldButton;

    // Use this for initialization
    public override void OnPostInit()
    {
        base.OnPostInit();
        childs = new DlgPanel[TAB_COUNT];

        string[] stings = new string[TAB_COUNT];

        for(int i = 0; i < stings.Length; i++)
        {
            // Keys are one-based: tab 0 reads MINION_TAB1 and tab 3 reads MINION_TAB4.
            stings[i] = UEGlobal.GetString("MINION_TAB" + (i+1));
        }

        _gridViewTab.Init(stings, OnSelectTab);
        _gridViewTab.UpdateView(0);
        GoldButton.SetOnClickCallback(MoneyAddOnClick);
        RefreshGold();
    }

    void MoneyAddOnClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgMidas>(false);
    }

    /// <summary>
    /// When the refinement dialog reports work to save, the switch is cancelled: the wing tab at
    /// index 2 is reselected and the method returns before closing any child.
    /// </summary>
    public void OnSelectTab(DlgGridCell item, int index)
    {
        DlgWingRefinement refinement = UIManager.Instance.GetDialog<DlgWingRefinement>();

        if (refinement != null && refinement.CheckNeedToSave(DlgWingRefinement.NextOperationAfterGiveUpSaveResult.MinionTab, null, null))
        {
            if (_gridViewTab != null)
                _gridViewTab.SelectCell(2, false);
            return;
        }

        // Closes each other tab's panel first; the selected slot is then overwritten by the newly
        // opened dialog.
        for (int i = 0; i < childs.Length; i++)
        {
            if (index != i )
                if (  childs[i] != null)
                    childs[i].Close();
        }
        switch (index)
        {
            case 0://仆从
                childs[index] = UEGlobal.GetUIMan().OpenDialog<DlgServantPropertyMain>(false);
                break;
            case 1://坐骑
                childs[index] = UEGlobal.GetUIMan().OpenDialog<DlgMountSecondPage>(false);
                break;
            case 2://羽翼
                childs[index] = UEGlobal.GetUIMan().OpenDialog<DlgWingMain>(false);
                break;
            case 3://魂器
                childs[index] = UEGlobal.GetUIMan().OpenDialog<DlgHorcruxMain>(false);
                // Opening index 3 also clears its new-item red point when the red point manager
                // exists.
                if (UEGlobal.GetRedPointMan()!= null)
                    UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.Horcrux, false);
                break;
        }
    }

    /// <summary>
    /// Stops if the refinement dialog asks to save first; otherwise runs the base back action and
    /// then CloseOther.
    /// </summary>
    protected override void BackButtonOnClick()
    {
        DlgWingRefinement refinement = UIManager.Instance.GetDialog<DlgWingRefinement>();

        if (refinement != null && refinement.CheckNeedToSave(DlgWingRefinement.NextOperationAfterGiveUpSaveResult.MinionBack, null, null))
        {
            return;
        }

        base.BackButtonOnClick();
        CloseOther();
    }

    /// <summary>
    /// Does what BackButtonOnClick does, without asking the refinement dialog.
    /// </summary>
    public void ForceClickBakcButton()
    {
        base.BackButtonOnClick();
        CloseOther();
    }

    protected override void CloseButtonOnClick()
    {
        DlgWingRefinement refinement = UIManager.Instance.GetDialog<DlgWingRefinement>();

        if (refinement != null && refinement.CheckNeedToSave(DlgWingRefinement.NextOperationAfterGiveUpSaveResult.MinionClose, null, null))
        {
            return;
        }
        base.CloseButtonOnClick();
    }

    public void ForceClickCloseButton()
    {
        base.CloseButtonOnClick();
    }

    /// <summary>
    /// Closes a fixed list of dialogs by type, including sub dialogs that are not tracked in
    /// childs.
    /// </summary>
    void CloseOther()
    {
        UEGlobal.GetUIMan().CloseDialog<DlgMountSecondPage>();
        UEGlobal.GetUIMan().CloseDialog<DlgServantMain>();
        UEGlobal.GetUIMan().CloseDialog<DlgMount>();
        UEGlobal.GetUIMan().CloseDialog<DlgServantInfo>();
        UEGlobal.GetUIMan().CloseDialog<DlgServantPropertyMain>();
        UEGlobal.GetUIMan().CloseDialog<DlgServantCollection>();
        UEGlobal.GetUIMan().CloseDialog<DlgServantExpStone>();
        UEGlobal.GetUIMan().CloseDialog<DlgHorcrux>();
        UEGlobal.GetUIMan().CloseDialog<DlgHorcruxLattice>();
        UEGlobal.GetUIMan().CloseDialog<DlgHorcruxMain>();
        UEGlobal.GetUIMan().CloseDialog<DlgWingMain>();
        UEGlobal.GetUIMan().CloseDialog<DlgWingRefinement>();
        UEGlobal.GetUIMan().CloseDialog<DlgWing>();
        UEGlobal.GetUIMan().CloseDialog<DlgServantEquip>();
    }

    /// <summary>
    /// Takes a tab index as text; non-numeric or out-of-range input such as "4" or "-1" is ignored,
    /// while "2" selects the wing tab.
    /// </summary>
    public override void OperateCall(string str)
    {
        base.OperateCall(str);

        int index;

        if (!int.TryParse(str, out index))
            return;

        if (index < 0 || index >= TAB_COUNT)
            return;
        if (_gridViewTab != null)
            _gridViewTab.UpdateView(index);
    }

    protected override void Tick()
    {
        base.Tick();
        // Refreshed on every tick so the label follows money changes made while the panel is open.
        RefreshGold();
    }

    public void RefreshGold()
    {
        UEHostTreasure treasure = UEGlobal.GetHostTreasure();

        if (GoldLabel != null && treasure != null)
        {
            GoldLabel.text = treasure.GetMoneyStr();
        }
    }
    /// <summary>
    /// Tab accessors return the cell at fixed indices 0 to 3, matching the switch in OnSelectTab,
    /// or null when there is no tab view.
    /// </summary>
    public DlgButton GetServantTab()
    {
        if (_gridViewTab != null)
            return _gridViewTab.GetCell(0);
        return null;
    }
    public DlgButton GetMountTab()
    {
        if (_gridViewTab != null)
            return _gridViewTab.GetCell(1);
        return null;
    }
    public DlgButton GetWingTab()
    {
        if (_gridViewTab != null)
            return _gridViewTab.GetCell(2);
        return null;
    }
    public DlgButton GetHorcruxTab()
    {
        if (_gridViewTab != null)
            return _gridViewTab.GetCell(3);
        return null;
    }
}
