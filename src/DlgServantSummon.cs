/*
 * Panel listing the player's activated servants, which the player taps to summon into the
 * DlgServantSummonSlot child. It also offers five sort tabs. OnInit builds the tab names, sorts
 * the host servant list and calls UpdateView. UpdateView refreshes the scroll view, the slot
 * child, the sort label and the selected tab from the host servant state. A summon tap sends a
 * request only once the servant cool time has run out, then animates TweenCell, a copy of the
 * cell, from the list to the free slot. StartToChange runs a fade and a move, and OnChangeStoped
 * hides the copy when the fade ends.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using DataElement = DataMan.DataElement;
using DataTable = DataMan.DataTable;

public class DlgServantSummon : DlgPanel
{
    public DlgScrollView AllItemsView;
    public DlgButton FightBtn;
    public DlgContainer SortViewRoot;
    public DlgTabView SortView;
    public UILabel SortTypeLabel;
    public DlgServantCell TweenCell;
    /// <summary>
    /// Passed as totalTime to the alpha change, whose finish hides TweenCell.
    /// </summary>
    public float TweenAlphaTime = 0.2f;
    /// <summary>
    /// Passed as totalTime to the position change; it runs independently of the fade.
    /// </summary>
    public float TweenPosTime = 1.0f;


    private string[] mTabNames;
    /// <summary>
    /// Snapshot taken in UpdateView that OnCreateItemCell indexes by cell index, so its Count must
    /// be the count given to AllItemsView.Init.
    /// </summary>
    private List<UEHostServant.ServantItem> mServantItems;

	public override void OnInit()
    {
        base.OnInit();

        if (FightBtn != null)
        {
            FightBtn.SetOnClickCallback(FightBtnOnClick);
        }

        // Tab i (0 to 4) shows string SERVANT_SORT_TAB(i+1) and stands for the sort type whose
        // numeric value is i + 1.
        mTabNames = new string[5];

        for (int i = 0; i < mTabNames.Length; i++)
        {
            mTabNames[i] = UEGlobal.GetString("SERVANT_SORT_TAB" + (i + 1));
        }

        if (SortView != null)
        {
            SortView.Init(mTabNames, OnSelectTabSort);
            SortView.UpdateView(-1);
        }

        if (SortViewRoot != null)
        {
            SortViewRoot.Hide();
        }

        UEHostServant hostServant = UEGlobal.GetHostServant();

        if (hostServant == null)
        {
            return;
        }

        hostServant.SortItemList(GetCurSortType(), false);
        UpdateView();

        if (TweenCell != null)
        {
            TweenCell.Hide();
        }
    }

    public void UpdateView()
    {
        UEHostServant hostServant = UEGlobal.GetHostServant();

        if (hostServant == null)
        {
            return;
        }

        // Re-read on every refresh so the cell callbacks below see the current list.
        mServantItems = hostServant.GetActivedServants();

        if (mServantItems != null && AllItemsView != null)
        {
            AllItemsView.Init(mServantItems.Count, OnCreateItemCell, OnSelectItemCell);
            AllItemsView.UpdateView(-1);
        }

        DlgServantSummonSlot summonSlot = this.GetDialog<DlgServantSummonSlot>();

        if (summonSlot != null)
        {
            summonSlot.UpdateView();
        }

        if (SortTypeLabel != null)
        {
            // GetHashCode is used as the sort type's numeric value. A type with value 1 maps to
            // tab index 0. The bounds check leaves the label unchanged for values outside 1 to 5.
            int index = GetCurSortType().GetHashCode() - 1;

            if (mTabNames != null && index >= 0 && index < mTabNames.Length)
            {
                SortTypeLabel.text = mTabNames[index];
            }
        }

        if (SortView != null)
        {
            SortView.SelectCell(GetCurSortType().GetHashCode() - 1, false);
        }
    }

    /// <summary>
    /// Falls back to SORT_BY_STAR when there is no host servant or the stored type is 0 or
    /// SORT_NULL, so callers always get a type to index with.
    /// </summary>
    private UEServantDef.SORT_TYPE GetCurSortType()
    {
        UEHostServant hostServant = UEGlobal.GetHostServant();

        if (hostServant == null)
        {
            return UEServantDef.SORT_TYPE.SORT_BY_STAR;
        }

        if (hostServant.CurSortType == 0 || hostServant.CurSortType == UEServantDef.SORT_TYPE.SORT_NULL)
        {
            return UEServantDef.SORT_TYPE.SORT_BY_STAR;
        }

        return hostServant.CurSortType;
    }

    private void OnSelectTabSort(DlgGridCell cell, int index)
    {
        UEHostServant hostServant = UEGlobal.GetHostServant();

        if (hostServant == null)
        {
            return;
        }

        // Inverse of the mapping in UpdateView: tab index 0 becomes type value 1.
        UEServantDef.SORT_TYPE type = (UEServantDef.SORT_TYPE)(index + 1);

        // A tab choice is handed to AutoSummonServant with the chosen type. UpdateView then
        // redraws from the host state.
        hostServant.AutoSummonServant(type);

        UpdateView();
    }

    private void OnCreateItemCell(DlgGridCell cell, int index)
    {
        DlgServantCollectionCell servantCell = cell as DlgServantCollectionCell;

        if (servantCell != null)
        {
            servantCell.Init(mServantItems[index], false);
            servantCell.ShowCanSummon();
        }
    }

    private void OnSelectItemCell(DlgGridCell cell, int index)
    {
        UEHostServant hostServant = UEGlobal.GetHostServant();

        if (hostServant == null)
        {
            return;
        }

        DlgServantCollectionCell selectCell = cell as DlgServantCollectionCell;

        if (selectCell != null && selectCell.Item != null && selectCell.Item.BaseConf != null && selectCell.CanSummon())
        {
            UEHostCoolTime coolTime = UEGlobal.GetCoolTimeMan();

            if (coolTime == null)
            {
                return;
            }

            UEHostCoolTime.CoolTime time = coolTime.GetCoolTime(UEHostCoolTime.CoolTimeType.CT_SERVANT);

            // A missing cool time, or one still running, drops the tap silently: no request and no
            // animation.
            if (time == null || time.CurTime > 0)
            {
                return;
            }

            hostServant.RequestSummonServant(selectCell.Item.BaseConf.id);

            // The flight target is the slot index returned by GetFreeSummonSlot, read right after
            // the request is sent.
            PlayTweenCell(index, hostServant.GetFreeSummonSlot(), true);
            
        }
    }

    private void FightBtnOnClick()
    {
        if (AllItemsView != null)
        {
            SortViewRoot.ToggleShow();

            // The open tween plays only when the toggle has just made the sort view visible.
            if (SortViewRoot.IsShow())
            {
                UEUITools.PlayTween(SortViewRoot.gameObject, 1, true);
            }
        }
    }

    public void PlayTweenCell(int fromIndex, int toIndex, bool isSummon)
    {
        // Only one flight at a time: while TweenCell is showing, new requests are ignored until
        // OnChangeStoped hides it.
        if (TweenCell != null && TweenCell.IsShow())
        {
            return;
        }

        DlgServantSummonSlot summonSlot = this.GetDialog<DlgServantSummonSlot>();
        DlgServantCell fromCell;
        DlgServantCell toCell;

        if (AllItemsView == null || summonSlot == null || summonSlot.ServantFightView == null)
        {
            return;
        }

        // When isSummon is true, the copy flies from list cell fromIndex to slot toIndex. When it
        // is false, it flies from slot fromIndex to list cell toIndex.
        if (isSummon)
        {
            fromCell = AllItemsView.GetCell(fromIndex) as DlgServantCell;
            toCell = summonSlot.ServantFightView.GetCell(toIndex) as DlgServantCell;
        }
        else
        {
            toCell = AllItemsView.GetCell(toIndex) as DlgServantCell;
            fromCell = summonSlot.ServantFightView.GetCell(fromIndex) as DlgServantCell;
        }

        if (fromCell == null || toCell == null)
        {
            return;
        }

        if (TweenCell != null)
        {
            TweenCell.Init(fromCell.Item, false);
            TweenCell.Show();

            // The copy takes the source cell's item, and the centre positions are used as world
            // positions because the position change runs with isLocal false.
            StartToChange(TweenCell.transform, fromCell.GetCenterPos(), toCell.GetCenterPos());
        }
    }

    public void StartToChange(Transform trans, Vector3 from, Vector3 to)
    {
        // Changers are reused on the same object and reset before each run, so a new flight
        // restarts rather than stacking.
        UIChangeAlpha tweenAlpha = UEMonoTools.GetOrAddComponent<UIChangeAlpha>(trans.gameObject);
        
        tweenAlpha.Reset();
        tweenAlpha.target = trans;
        tweenAlpha.totalTime = TweenAlphaTime;
        tweenAlpha.delay = 0;
        tweenAlpha.changeDirection = UIChangeBase.ChangeDirection.Reverse;
        tweenAlpha.eventReceiver = gameObject;
        // Only the alpha change reports back, by method name, so the end of the fade, not of the
        // move, hides TweenCell.
        tweenAlpha.callWhenFinished = "OnChangeStoped";
        tweenAlpha.StartToChange();

        UIChangePosition tweenPosition = UEMonoTools.GetOrAddComponent<UIChangePosition>(trans.gameObject);

        tweenPosition.Reset();
        tweenPosition.isLocal = false;
        tweenPosition.fromPostion = from;
        tweenPosition.toPostion = to;
        tweenPosition.target = trans;
        tweenPosition.totalTime = TweenPosTime;
        tweenPosition.delay = 0;
        tweenPosition.changeDirection = UIChangeBase.ChangeDirection.Forward;
        tweenPosition.StartToChange();
    }

    /// <summary>
    /// Linear search of the scroll view's cells for a collection cell whose item ID matches.
    /// Returns null when none matches or the view is missing.
    /// </summary>
    public override DlgCellBase GetCellByID(uint id)
    {
        if (AllItemsView != null)
        {
            List<DlgGridCell> allCell = AllItemsView.GetCellList();

            for (int i = 0; i < allCell.Count; i++)
            {
                if (allCell[i] != null)
                {
                    DlgServantCollectionCell cell = allCell[i] as DlgServantCollectionCell;
                    
                    if (cell != null && cell.Item != null && cell.Item.GetID() == id)
                    {
                        return cell;
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Called by name through callWhenFinished when the fade started in StartToChange ends.
    /// </summary>
    private void OnChangeStoped()
    {
        if (TweenCell != null)
        {
            TweenCell.Hide();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        mServantItems = null;
    }

}
