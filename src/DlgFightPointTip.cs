/*
 * Panel listing fight-power categories in a fixed three-cell grid. OnInit copies the fight-power
 * manager's difference list into a local list, and each cell is filled from the entry at its
 * index. Selecting a cell checks that type's limit ID, then opens the dialog and tab used to raise
 * that type.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

internal class DlgFightPointTip : DlgPanel
{
    public DlgGridView _girdView;
    List<KeyValuePair<UEFightPowerMan.FPType, float>> mfighlist;
    public const int SHOW_THREE_PANEL = 3;

    public override void OnInit()
    {
        base.OnInit();
        if (UEGlobal.GetFightPowerMan() != null && UEGlobal.GetFightPowerMan().mFightPowerDifferList != null)
        {
            // ToList builds a new list, so later changes to the manager's collection do not alter
            // what this panel shows.
            mfighlist = UEGlobal.GetFightPowerMan().mFightPowerDifferList.ToList();
        }

        if (_girdView != null)
        {
            // There are always three cells; when the list has fewer entries, OnCreateGirdView
            // leaves the extra cells unfilled.
            _girdView.Init(SHOW_THREE_PANEL, OnCreateGirdView, OnSelectGirdView);
            _girdView.UpdateView();
        }

    }

    void OnCreateGirdView(DlgGridCell cell, int index)
    {
        DlgFightPointCell fightPointCell = cell as DlgFightPointCell;
        if (fightPointCell != null && mfighlist != null && index < mfighlist.Count)
        {
            fightPointCell.Init(mfighlist[index].Key, mfighlist[index].Value);
        }
    }

    void OnSelectGirdView(DlgGridCell cell, int index)
    {
        UEFightPowerMan mFightPower = UEGlobal.GetFightPowerMan();
        if (mFightPower == null)
        {
            return;
        }

        // Ignores selection of the unfilled cells past the end of the list.
        if (mfighlist == null || index >= mfighlist.Count)
        {
            return;
        }

        int limitId = mFightPower.GetDialogLimitID(mfighlist[index].Key);

        // A locked feature shows its limit's own error tip and opens nothing.
        if (UEGlobal.IsLimited(limitId))
        {
            UEGlobal.ShowNotify(UEGlobal.GetLimitedErrorTip(limitId), DlgTipMan.MessageType.ERROR);
            return;
        }

        // Type → dialog and tab: EQUIP opens DlgEquipMain tab 1 and GEM opens tab 3. SERVANT,
        // MOUNT and WING open DlgMinionMain tabs 0, 1 and 2. SKILL opens DlgSkillMain without a
        // tab change.
        switch (mfighlist[index].Key)
        {
            case UEFightPowerMan.FPType.EQUIP:
                DlgEquipMain equipDialog = UEGlobal.GetUIMan().OpenDialog<DlgEquipMain>();
                if (equipDialog != null)
                {
                    equipDialog._gridViewTab.UpdateView(1);
                }
                break;
            case UEFightPowerMan.FPType.GEM:
                {
                    DlgEquipMain gemDialog = UEGlobal.GetUIMan().OpenDialog<DlgEquipMain>();
                    if (gemDialog != null)
                    {
                        gemDialog._gridViewTab.UpdateView(3);
                    }
                }
                break;
            case UEFightPowerMan.FPType.MOUNT:
                {
                    DlgMinionMain mountDialog = UEGlobal.GetUIMan().OpenDialog<DlgMinionMain>();
                    if (mountDialog != null)
                    {
                        mountDialog._gridViewTab.UpdateView(1);
                    }
                }
                break;
            case UEFightPowerMan.FPType.SERVANT:
                {
                    DlgMinionMain servantDialog = UEGlobal.GetUIMan().OpenDialog<DlgMinionMain>();
                    if (servantDialog != null)
                    {
                        servantDialog._gridViewTab.UpdateView(0);
                    }
                }
                break;
            case UEFightPowerMan.FPType.SKILL:
                UEGlobal.GetUIMan().OpenDialog<DlgSkillMain>();
                break;
            case UEFightPowerMan.FPType.WING:
                {
                    DlgMinionMain mounDialog = UEGlobal.GetUIMan().OpenDialog<DlgMinionMain>();
                    if (mounDialog != null)
                    {
                        mounDialog._gridViewTab.UpdateView(2);
                    }
                }
                break;
        }

    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        mfighlist = null;
    }

}
