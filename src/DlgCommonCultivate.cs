/*
 * Lists the cultivation entries of one storage in a scrolling grid and passes the selected entry
 * to a separate info dialog. Init gets the entry list from the global cultivate manager and wires
 * the grid's create and select callbacks. Selecting a cell stores the entry in
 * mCurSelectCultivateInfo and pushes it to DlgCommonCultivateInfo. The Re methods take upgrade,
 * break, unlock and activate results with a storage id and cultivate id. Each first refreshes the
 * affected grid cell, then updates the info or child dialogs only when both ids match the selected
 * entry, so they expect a selection to exist.
 */
using UnityEngine;

public class DlgCommonCultivate : DlgPanel
{
    public DlgScrollView CultivatePackageView;
    private UECommonCultivateMan mCommonCultivateMan = null;
    private UECommonCultivate mCommonCultivate = null;
    private UECommonCultivateDef.CultivateStorageType mStorage;
    /// <summary>
    /// Grid cell indices map one-to-one onto this list, so replacing it means re-initialising the
    /// grid with the new count, as UnlockRe does.
    /// </summary>
    private System.Collections.Generic.List<UECultivateInfo> mCultivateInfos;
    private UECultivateInfo mCurSelectCultivateInfo;
    /// <summary>
    /// Kept so UnlockRe can re-query the same filtered list after an unlock.
    /// </summary>
    private int mDisplayType;

    public override void OnInit()
    {
        base.OnInit();
        if (CultivatePackageView != null)
        {
            // Starts as an empty grid with no callbacks until Init supplies data.
            this.CultivatePackageView.Init(0, null, null);
            this.CultivatePackageView.UpdateView(-1);
        }
    }

    public void Init(UECommonCultivateDef.CultivateStorageType storage, int displayType = 0)
    {
        mStorage = storage;
        mDisplayType = displayType;
        mCommonCultivateMan = UEGlobal.GetCommonCultivateMan();
        // If the manager or this storage's data is unavailable, the grid stays empty and
        // mCultivateInfos stays null, which RefreshPackageCell and OperateCall check for.
        if (mCommonCultivateMan == null)
        {
            return;
        }
        mCommonCultivate = mCommonCultivateMan.GetCommonCultivate(storage);
        if (mCommonCultivate == null)
        {
            return;
        }
        mCultivateInfos = mCommonCultivate.GetCultivateInfos(displayType);
        if (CultivatePackageView != null)
        {
            // The count comes from the list, so every index handed to the two callbacks is a valid
            // position in mCultivateInfos.
            this.CultivatePackageView.Init(mCultivateInfos.Count, new DlgGridViewBase.DelegateCellEvent(OnCreateCultivatePackageCell), new DlgGridViewBase.DelegateCellEvent(OnSelectCultivatePackageCell));
            this.CultivatePackageView.UpdateView(0);
        }
    }

    private void OnCreateCultivatePackageCell(DlgGridCell cell, int index)
    {
        DlgCommonCultivateCell Cell = cell as DlgCommonCultivateCell;
        if (Cell != null)
        {
            Cell.Init(mCultivateInfos[index]);
        }
    }

    private void OnSelectCultivatePackageCell(DlgGridCell cell, int index)
    {
        // This is the only place the selection is set; the Re handlers below read it directly.
        mCurSelectCultivateInfo = mCultivateInfos[index];
        this.RefreshInfoView();
    }

    private void RefreshInfoView()
    {
        DlgCommonCultivateInfo InfoDlg = this.GetDialog<DlgCommonCultivateInfo>();
        if (InfoDlg != null)
        {
            InfoDlg.SetInfo(mCurSelectCultivateInfo);
        }
    }

    public void UpgradeRe(uint stroage, uint cultivateId, int index)
    {
        this.RefreshPackageCell(cultivateId);
        // Converts the selected entry's storage to the numeric id the result carries. A result for
        // entry 7 while entry 3 is selected only refreshes cell 7 and stops here.
        uint Stroage = UEGlobal.GetCommonCultivateMan().GetCommonCultivateStorageId(mCurSelectCultivateInfo.Storage);
        if (Stroage != stroage)
        {
            return;
        }
        if (mCurSelectCultivateInfo.CultivateId != cultivateId)
        {
            return;
        }

        // An entry in the break state only needs its info panel redrawn; otherwise the upgrade
        // child dialog handles the result.
        if (mCurSelectCultivateInfo.StateType == UECultivateInfo.CultivateState.Break)
        {
            this.RefreshCellInfo(stroage, cultivateId);
        }
        else
        {
            DlgCommonCultivateUpgradeChild Child = UEGlobal.GetUIMan().GetDialog<DlgCommonCultivateUpgradeChild>();
            if (Child != null)
            {
                Child.CultivateUpgradeRe(stroage, cultivateId, index);
            }
        }
    }

    public void BreakRe(bool isSuccess, uint stroage, uint cultivateId)
    {
        // On success the notice is shown whatever is selected, and RefreshCellInfo filters by
        // selection itself. On failure the info and break-child dialogs are told only when the
        // selected entry matches.
        this.RefreshPackageCell(cultivateId);
        if (isSuccess)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("COMMON_CULTIVATE_BREAK_SUCCESS"), DlgTipMan.MessageType.SPECIAL);
            this.RefreshCellInfo(stroage, cultivateId);
        }
        else
        {
            uint Stroage = UEGlobal.GetCommonCultivateMan().GetCommonCultivateStorageId(mCurSelectCultivateInfo.Storage);
            if (Stroage != stroage)
            {
                return;
            }
            if (mCurSelectCultivateInfo.CultivateId != cultivateId)
            {
                return;
            }

            UEGlobal.ShowNotify(UEGlobal.GetString("COMMON_CULTIVATE_BREAK_FAIL"), DlgTipMan.MessageType.SUCCES);

            DlgCommonCultivateInfo InfoDlg = UEGlobal.GetUIMan().GetDialog<DlgCommonCultivateInfo>();
            if (InfoDlg != null)
            {
                InfoDlg.BreakRe(isSuccess);
            }
            DlgCommonCultivateBreakChild Child = UEGlobal.GetUIMan().GetDialog<DlgCommonCultivateBreakChild>();
            if (Child != null)
            {
                Child.BreakRe(isSuccess);
            }
        }
    }

    public void UnlockRe(uint stroage, uint cultivateId)
    {
        // With sorting open, an unlock can change the entry order. The list is re-fetched, the
        // grid rebuilt, and the unlocked entry located by id. If it is not found, Index stays 0
        // and the first cell is selected.
        if (mCommonCultivate.IsOpenSort)
        {
            this.mCultivateInfos = this.mCommonCultivate.GetCultivateInfos(this.mDisplayType);
            int Index = 0;
            for (int i = 0; i < mCultivateInfos.Count; ++i)
            {
                if (mCultivateInfos[i].CultivateId == cultivateId)
                {
                    Index = i;
                    break;
                }
            }
            if (this.CultivatePackageView != null)
            {
                this.CultivatePackageView.Init(mCultivateInfos.Count, new DlgGridViewBase.DelegateCellEvent(this.OnCreateCultivatePackageCell), new DlgGridViewBase.DelegateCellEvent(OnSelectCultivatePackageCell));
                this.CultivatePackageView.UpdateView(-1);
                this.CultivatePackageView.SelectAndScrollToCell(Index, false, true);
            }
        }
        else
        {
            this.RefreshPackageCell(cultivateId);
            this.RefreshCellInfo(stroage, cultivateId);
        }
    }

    public void ActiveRe(uint stroage, uint cultivateId, bool isActive)
    {
        this.RefreshPackageCell(cultivateId);
        uint Stroage = UEGlobal.GetCommonCultivateMan().GetCommonCultivateStorageId(mCurSelectCultivateInfo.Storage);
        if (Stroage != stroage)
        {
            return;
        }
        // Activation can change what every cell of this storage shows, so all cells are refreshed,
        // not only the matching one.
        for (int i = 0; i < CultivatePackageView.GetCellCount(); ++i)
        {
            DlgCommonCultivateCell CultivateCell = CultivatePackageView.GetCell(i) as DlgCommonCultivateCell;
            if (CultivateCell != null)
            {
                CultivateCell.RefreshHorState();
            }
        }
        if (mCurSelectCultivateInfo.CultivateId != cultivateId)
        {
            return;
        }


        DlgCommonCultivateInfo InfoDlg = this.GetDialog<DlgCommonCultivateInfo>();
        if (InfoDlg != null)
        {
            InfoDlg.RefreshActiveBtnState();
        }
    }

    /// <summary>
    /// Redraws the info panel and returns true only when both ids match the selection; returns
    /// false otherwise.
    /// </summary>
    public bool RefreshCellInfo(uint stroage, uint cultivateId)
    {
        uint Stroage = UEGlobal.GetCommonCultivateMan().GetCommonCultivateStorageId(mCurSelectCultivateInfo.Storage);
        if (Stroage != stroage)
        {
            return false;
        }
        if (mCurSelectCultivateInfo.CultivateId != cultivateId)
        {
            return false;
        }
        this.RefreshInfoView();
        return true;
    }

    public void RefreshPackageCell(uint cultivateId)
    {
        if (this.mCultivateInfos == null)
        {
            return;
        }
        if (this.CultivatePackageView == null)
        {
            return;
        }
        // Scans the whole list and refreshes every index carrying this id. An index without a
        // created cell is skipped by the null check.
        for (int i = 0; i < this.mCultivateInfos.Count; ++i)
        {
            if (this.mCultivateInfos[i].CultivateId == cultivateId)
            {
                DlgCommonCultivateCell Cell = this.CultivatePackageView.GetCell(i) as DlgCommonCultivateCell;
                if (Cell != null)
                {
                    Cell.RefreshHorState();
                }
            }
        }
    }

    public override void OperateCall(string str)
    {
        base.OperateCall(str);
        // str must be a decimal integer; int.Parse throws FormatException or OverflowException
        // otherwise. Only the first matching entry is selected, and no match does nothing.
        int CultivateId = int.Parse(str);
        if (this.mCultivateInfos == null)
        {
            return;
        }
        for (int i = 0; i < this.mCultivateInfos.Count; ++i)
        {
            if (this.mCultivateInfos[i].CultivateId == CultivateId)
            {
                this.SelectCell(i);
                return;
            }
        }
    }

    private void SelectCell(int index)
    {
        if (CultivatePackageView != null)
        {
            CultivatePackageView.SelectCell(index, true);
        }
    }
}
