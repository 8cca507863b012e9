/*
 * Runs a skill window whose tab strip switches between four child dialogs: DlgSkillActive,
 * DlgSkillPassive, DlgSkillPerfusionTab and DlgChangeProfession. OnPostInit opens the active-skill
 * child, hides the other three, wires the header buttons and selects tab 0. OnSelectTab is the tab
 * strip's callback: it hides the children that don't belong to the chosen tab, sets which header
 * buttons are visible, and opens the chosen child. Tick keeps the money and league contribution
 * labels current. OnHide and OnClose pass the hide or close on to all four children, and
 * OperateCall selects a tab from a numeric string.
 */
using UnityEngine;
using System.Collections.Generic;
using GamePlayCommonStruct;


public class DlgSkillMain : DlgPanel
{
    public DlgSimpleTabView _gridViewTab;

    public UILabel _moneyLabel;
    public DlgButton _goldButton;

    public DlgButton HelpBtn;

    public const int ADVENTURE_LEVEL_DIVIDE = 3;
    public UILabel _leagueContributeNum;
    public DlgButton LeagueContributeBtn;

    public DlgButton ChangeBranchBtn;

    public DlgButton ChangeProfessionHelpBtn;


    /// <summary>
    /// Last money value written to _moneyLabel. It starts at -1, so the first Tick that finds both
    /// the host player and the treasure sees a difference and fills the label, unless money is
    /// itself -1.
    /// </summary>
    long mPreMoney = -1;

    public override void OnPostInit()
    {
        base.OnPostInit();


        // open panel.
        UEGlobal.GetUIMan().OpenDialog<DlgSkillActive>(false);
        // Only the active-skill child stays open at start, which matches tab 0, the cell selected
        // below.
        UEGlobal.GetUIMan().HideDialog<DlgSkillPassive>();
        UEGlobal.GetUIMan().HideDialog<DlgChangeProfession>();
        UEGlobal.GetUIMan().HideDialog<DlgSkillPerfusionTab>();

        if (_goldButton != null)
        {
            _goldButton.SetOnClickCallback(OnGoldBtnClick);
        }

        // all the tab cells.
        _gridViewTab.Init(OnSelectTab);
        List<DlgGridCell> cells = _gridViewTab.GetCellList();

        // init first cell....
        _gridViewTab.SelectCell(0, true);

        // Every header button is optional: each one is wired only if it is assigned, and the same
        // null checks guard every Show call in OnSelectTab.
        if (HelpBtn != null)
        {
            HelpBtn.SetOnClickCallback(HelpBtnHandler);
        }

        if (LeagueContributeBtn != null)
        {
            LeagueContributeBtn.SetOnClickCallback(LeagueContributeBtnOnClick);
        }

        if(ChangeBranchBtn != null)
        {
            ChangeBranchBtn.SetOnClickCallback(ChangeBranchBtnOnClick);
        }

        if (ChangeProfessionHelpBtn != null)
        {
            ChangeProfessionHelpBtn.SetOnClickCallback(ChangeProfessionHelpBtnOnClick);
        }
    }

    /// <summary>
    /// Only indices 0 to 3 are handled; any other index leaves both the children and the buttons
    /// unchanged. Each branch hides the three children it doesn't use before opening its own, so
    /// only one child dialog is open at a time.
    /// </summary>
    void OnSelectTab(DlgGridCell item, int index)
    {
        DlgTabCell tabCell = item as DlgTabCell;
        if (index == 0)
        {
            UEGlobal.GetUIMan().HideDialog<DlgSkillPerfusionTab>();

            UEGlobal.GetUIMan().HideDialog<DlgChangeProfession>();
            UEGlobal.GetUIMan().HideDialog<DlgSkillPassive>();

            if (LeagueContributeBtn != null)
            {
                LeagueContributeBtn.Show(false);
            }

            if (_goldButton != null)
            {
                _goldButton.Show(true);
            }

            if (ChangeBranchBtn != null)
            {
                // The branch-change button can appear only on the active tab, and only while
                // UEGlobal.CanChangeBranch() returns true.
                ChangeBranchBtn.Show(UEGlobal.CanChangeBranch());
            }

            if (ChangeProfessionHelpBtn != null)
            {
                ChangeProfessionHelpBtn.Show(false);
            }

            UEGlobal.GetUIMan().OpenDialog<DlgSkillActive>(false);
        }
        else if (index == 1)
        {
            UEGlobal.GetUIMan().HideDialog<DlgSkillActive>();
            UEGlobal.GetUIMan().HideDialog<DlgSkillPerfusionTab>();

            UEGlobal.GetUIMan().HideDialog<DlgChangeProfession>();

            if (LeagueContributeBtn != null)
            {
                // The league contribution button is shown on tabs 1 and 2 and hidden on tabs 0 and
                // 3.
                LeagueContributeBtn.Show(true);
            }

            if (_goldButton != null)
            {
                _goldButton.Show(true);
            }

            if (ChangeBranchBtn != null)
            {
                ChangeBranchBtn.Show(false);
            }

            if (ChangeProfessionHelpBtn != null)
            {
                ChangeProfessionHelpBtn.Show(false);
            }

            UEGlobal.GetUIMan().OpenDialog<DlgSkillPassive>(false);
        }
        else if (index == 2)
        {
            UEGlobal.GetUIMan().HideDialog<DlgSkillActive>();
            UEGlobal.GetUIMan().HideDialog<DlgSkillPassive>();

            UEGlobal.GetUIMan().HideDialog<DlgChangeProfession>();

            if (LeagueContributeBtn != null)
            {
                LeagueContributeBtn.Show(true);
            }

            if (_goldButton != null)
            {
                _goldButton.Show(true);
            }

            if (ChangeBranchBtn != null)
            {
                ChangeBranchBtn.Show(false);
            }

            if (ChangeProfessionHelpBtn != null)
            {
                ChangeProfessionHelpBtn.Show(false);
            }

            UEGlobal.GetUIMan().OpenDialog<DlgSkillPerfusionTab>(false);
        }
        else if(index == 3)
        {
            UEGlobal.GetUIMan().HideDialog<DlgSkillActive>();
            UEGlobal.GetUIMan().HideDialog<DlgSkillPassive>();
            UEGlobal.GetUIMan().HideDialog<DlgSkillPerfusionTab>();

            if (LeagueContributeBtn != null)
            {
                LeagueContributeBtn.Show(false);
            }

            if(_goldButton != null)
            {
                // The gold button is hidden only on tab 3, where the profession help button is
                // shown instead.
                _goldButton.Show(false);
            }

            if (ChangeBranchBtn != null)
            {
                ChangeBranchBtn.Show(false);
            }

            if (ChangeProfessionHelpBtn != null)
            {
                ChangeProfessionHelpBtn.Show(true);
            }

            UEGlobal.GetUIMan().OpenDialog<DlgChangeProfession>(false);
        }
    }

    protected override void Tick()
    {
        base.Tick();

        // If either the host player or the treasure is missing, neither label is touched during
        // this tick.
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        UEHostTreasure treasure = UEGlobal.GetHostTreasure();

        if (player != null && treasure != null)
        {
            // The money text is rebuilt only when the amount changes. The contribution label at
            // the next step is rewritten on every tick regardless.
            if (mPreMoney != treasure.Money)
            {
                mPreMoney = treasure.Money;
                if (_moneyLabel != null) _moneyLabel.text = treasure.GetMoneyStr();
            }

            if (_leagueContributeNum != null) _leagueContributeNum.text = UEGlobal.GetHostUsingContribute().ToString();
        }
    }

    /// <summary>
    /// Each tab getter returns null when no tab strip is assigned. Otherwise it reads the cell at
    /// the index given by casting the matching ESkillMainTab value to int.
    /// </summary>
    public DlgGridCell GetActiveSkillTab()
    {
        if (_gridViewTab != null)
        {
            return _gridViewTab.GetCell((int)ESkillMainTab.ACTIVE);
        }
        return null;
    }

    public DlgGridCell GetPassiveSkillTab()
    {
        if (_gridViewTab != null)
        {
            return _gridViewTab.GetCell((int)ESkillMainTab.PASSIVE);
        }
        return null;
    }

    public DlgGridCell GetBloodSkillTab()
    {
        if (_gridViewTab != null)
        {
            return _gridViewTab.GetCell((int)ESkillMainTab.BLOOD);
        }
        return null;
    }


    public DlgGridCell GetChangeProfTab()
    {
        if (_gridViewTab != null)
        {
            return _gridViewTab.GetCell((int)ESkillMainTab.CHANGE_PROF);
        }
        return null;
    }

    /// <summary>
    /// Closes this skill window, and through OnClose its children, before opening DlgMidas.
    /// </summary>
    public void OnGoldBtnClick()
    {
        Close();

        // goto midas touch..
        UEGlobal.GetUIMan().OpenDialog<DlgMidas>(false);
    }

    /// <summary>
    /// Hiding the parent also hides all four children, so no child stays on screen after its tab
    /// strip is gone.
    /// </summary>
    public override void OnHide()
    {
        base.OnHide();

        UEGlobal.GetUIMan().HideDialog<DlgSkillActive>();
        UEGlobal.GetUIMan().HideDialog<DlgSkillPassive>();
        UEGlobal.GetUIMan().HideDialog<DlgSkillPerfusionTab>();
        UEGlobal.GetUIMan().HideDialog<DlgChangeProfession>();
    }

    /// <summary>
    /// Closing the parent closes all four children, mirroring OnHide.
    /// </summary>
    public override void OnClose()
    {
        base.OnClose();

        UEGlobal.GetUIMan().CloseDialog<DlgSkillActive>();
        UEGlobal.GetUIMan().CloseDialog<DlgSkillPassive>();
        UEGlobal.GetUIMan().CloseDialog<DlgSkillPerfusionTab>();
        UEGlobal.GetUIMan().CloseDialog<DlgChangeProfession>();
    }

	private void HelpBtnHandler()
	{
        UEGlobal.GetUIMan().OpenDialog<DlgSkillHelp>(false);
	}

    void LeagueContributeBtnOnClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgLeagueHelp>(false);
    }

    void ChangeBranchBtnOnClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgSwitchProf>(false);
    }

    private void ChangeProfessionHelpBtnOnClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgChangeProfessionHelp>(false);
    }

    /// <summary>
    /// Treats str as a tab index. A null or empty string, or a missing tab strip, does nothing.
    /// Text that doesn't parse leaves index at 0, because int.TryParse sets its out value to 0 on
    /// failure. For example, "2" selects the perfusion tab and "abc" selects tab 0.
    /// </summary>
    public override void OperateCall(string str)
    {
        base.OperateCall(str);

        if (string.IsNullOrEmpty(str) || _gridViewTab == null)
        {
            return;
        }

        int index = 0;
        int.TryParse(str, out index);

        _gridViewTab.SelectCell(index, true);
    }
}
